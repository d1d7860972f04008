/*
 * Starts or stops the background AudioSource from Data.ins().bgm_on_off, at Start and on each
 * bgm_on_off event: 2 stops it, 1 plays it, and any other value leaves it as is.
 */
using UnityEngine;

public class bgm_c : MonoBehaviour
{
    public AudioSource aus;
    public AudioClip clip;
    private void Awake()
    {
        EventManager.getIns().addEventListener("bgm_on_off",bgm_on_off);
    }
    // Start is called before the first frame update
    void Start()
    {
        bgm_on_off(null);
    }

    private void bgm_on_off(object obj)
    {
        if (Data.ins().bgm_on_off == 2)
        {
            aus.Stop();

        }
        else if (Data.ins().bgm_on_off == 1)
        {
            aus.Play();
        }
    }
}
