/*
 * Plays sound effects and vibration in answer to events registered in Awake. Each sound handler
 * plays its clip once through source at full volume, but only when Data.sound_on_off is 1.
 * Vibration happens only when shake_on_off is 1.
 */
using System;
using UnityEngine;

internal class sound_c : MonoBehaviour
{
    public AudioClip win;
    public AudioClip po;
    public AudioClip die;
    public AudioClip gameover;
    public AudioClip stop;

    public AudioSource source;

    private void Awake()
    {
        EventManager.getIns().addEventListener("win_sound", win_sound);
        EventManager.getIns().addEventListener("die_sound", die_sound);
        EventManager.getIns().addEventListener("gameover_sound", gameover_sound);
        EventManager.getIns().addEventListener("stop_sound", stop_sound);
        EventManager.getIns().addEventListener("po_sound", po_sound);
        EventManager.getIns().addEventListener("shake", shake);

    }

	private void shake(object oko)
	{
        // A nonzero payload is the vibration length; 0 falls back to 500. Convert.ToInt32(null)
        // returns 0, so a null payload also gives 500. Example: 80 calls Vibrate(80).
        int shakeLength = Convert.ToInt32(oko);
        if (shakeLength != 0)
        {
            if (Data.ins().shake_on_off == 1)
                AndroidUtil.Vibrate(shakeLength);
        }
        if (shakeLength == 0)
		{
            if (Data.ins().shake_on_off == 1)
                AndroidUtil.Vibrate(500);
		}
    }
	private void win_sound(object obj)
    {
        if (Data.ins().sound_on_off== 1)
        source.PlayOneShot(win,1f);
    }
    private void po_sound(object obj)
    {
        if (Data.ins().sound_on_off == 1)
            source.PlayOneShot(po, 1f);
    }
    private void die_sound(object obj)
    {
        if (Data.ins().sound_on_off == 1)
            source.PlayOneShot(die, 1f);
    }
    private void gameover_sound(object obj)
    {
        if (Data.ins().sound_on_off == 1)
            source.PlayOneShot(gameover, 1f);
    }
    private void stop_sound(object obj)
    {
        if (Data.ins().sound_on_off == 1)
            source.PlayOneShot(stop, 1f);
    }

}
