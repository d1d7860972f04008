/*
 * Drives the settings panel. Three toggle buttons flip the sound, background-music and vibration
 * flags in Data between 1 and 2, save each flag to PlayerPrefs, and slide the button's first child
 * toward the left or right marker. Escape and the back button both open the main menu. repos snaps
 * the knobs to fixed local positions from the current flags; it runs in Start and whenever the
 * "setbtn_pos" event fires.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingView : MonoBehaviour
{
    public Button back;
    public Button soundchange;
    public Button bgmchange;
    public Button shakechange;

    public Transform left;
    public Transform right;
	/// <summary>
	/// Registering here rather than in Start means the "setbtn_pos" listener exists as soon as the
	/// panel is awake.
	/// </summary>
	private void Awake()
	{
        EventManager.getIns().addEventListener("setbtn_pos",repos);
	}
	// Start is called before the first frame update
	void Start()
    {
        // An exception from wiring the back button is swallowed, so Start still goes on to place
        // the knobs and wire the three toggles.
        try
        {
            back.onClick.AddListener(back_fun);
        }
        catch (Exception)
        {
        }
        // The argument is ignored; this call places every knob to match the stored flags before
        // the first frame.
        repos(null);
        soundchange.onClick.AddListener(soundchange_fun);
        bgmchange.onClick.AddListener(bgmchange_fun);
        shakechange.onClick.AddListener(shakechange_fun);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            back_fun();
        }
    }
    private void back_fun()
	{
        To.ins().OpenPanel(CD.MainView);
    }
    private void soundchange_fun()
    {
        // The knob is child 0 of the button and is tweened in world X over 0.1 s. Flag 1 moves it
        // right and stores 2, flag 2 moves it left and stores 1, and any other value changes
        // nothing.
        Transform Dtarget = soundchange.GetComponent<Transform>().GetChild(0).GetComponent<Transform>();
        if (Data.ins().sound_on_off == 1)
        {

            Dtarget.DOMoveX(right.position.x, 0.1f);
            PlayerPrefs.SetInt("sound", 2);
            Data.ins().sound_on_off = 2;

        }
        else if (Data.ins().sound_on_off == 2)
        {

            Dtarget.DOMoveX(left.position.x, 0.1f);
            PlayerPrefs.SetInt("sound", 1);
            Data.ins().sound_on_off = 1;
        }

    }
    private void bgmchange_fun()
    {
        Transform Dtarget = bgmchange.GetComponent<Transform>().GetChild(0).GetComponent<Transform>();
        if (Data.ins().bgm_on_off == 1)
        {

            Dtarget.DOMoveX(right.position.x, 0.1f);
            PlayerPrefs.SetInt("bgm", 2);
            Data.ins().bgm_on_off = 2;

        }
        else if (Data.ins().bgm_on_off == 2)
        {

            Dtarget.DOMoveX(left.position.x, 0.1f);
            PlayerPrefs.SetInt("bgm", 1);
            Data.ins().bgm_on_off = 1;
        }
        // The event fires after the flag is updated, so listeners read the new value. It fires
        // even when the flag was neither 1 nor 2.
        EventManager.getIns().excute("bgm_on_off", null);

    }
    private void shakechange_fun()
    {
        Transform Dtarget = shakechange.GetComponent<Transform>().GetChild(0).GetComponent<Transform>();
        if (Data.ins().shake_on_off == 1)
        {

            Dtarget.DOMoveX(right.position.x, 0.1f);
            PlayerPrefs.SetInt("shake", 2);
            Data.ins().shake_on_off = 2;

        }
        else if (Data.ins().shake_on_off == 2)
        {

            Dtarget.DOMoveX(left.position.x, 0.1f);
            PlayerPrefs.SetInt("shake", 1);
            Data.ins().shake_on_off = 1;
        }

    }
    /// <summary>
    /// 设置按钮位置重刷
    /// </summary>
    private void repos(object obj)
	{
        // Flag 2 puts the knob at local x 69.5 and flag 1 at x -69.5, both at y 3.1; any other
        // value leaves the knob where it is.
        if (Data.ins().sound_on_off == 2)
            soundchange.GetComponent<Transform>().GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(69.5f, 3.1f, 0f);
        else if (Data.ins().sound_on_off == 1)
            soundchange.GetComponent<Transform>().GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(-69.5f, 3.1f, 0f);

        if (Data.ins().bgm_on_off == 2)
            bgmchange.GetComponent<Transform>().GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(69.5f, 3.1f, 0f);
        else if (Data.ins().bgm_on_off == 1)
            bgmchange.GetComponent<Transform>().GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(-69.5f, 3.1f, 0f);

        if (Data.ins().shake_on_off == 2)
            shakechange.GetComponent<Transform>().GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(69.5f, 3.1f, 0f);
        else if (Data.ins().shake_on_off == 1)
            shakechange.GetComponent<Transform>().GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(-69.5f, 3.1f, 0f);

    }
}
