/*
 * Runs the pause panel. It shows Data's score, resumes play, returns to the menu, and repeats the
 * settings panel's three toggles. Resuming, by button or Escape, opens PlayView and sets
 * Data.state to 2. Going to the menu first loads the level named by Maxlevel, then opens MainView.
 * Awake registers "play_view_text" to refresh the score and "repos_stop_pos" to snap the knobs to
 * the stored flags, and Start calls both handlers once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class StopView : MonoBehaviour
{
    public Text score;
    public Button backplay;
    public Button backmain;
    public Button soundchange;
    public Button bgmchange;
    public Button shakechange;

    public Transform left;
    public Transform right;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backplay_fun();
        }
    }
	private void Awake()
	{
        // The toggles are wired in Awake and the navigation buttons in Start; both happen before
        // any click can arrive.
        soundchange.onClick.AddListener(soundchange_fun);
        bgmchange.onClick.AddListener(bgmchange_fun);
        shakechange.onClick.AddListener(shakechange_fun);
        EventManager.getIns().addEventListener("play_view_text",stop_view_text);
        EventManager.getIns().addEventListener("repos_stop_pos",repos_stop);
    }
	void Start()
    {
        stop_view_text(null);
        repos_stop(null);
        backplay.onClick.AddListener(backplay_fun);
        backmain.onClick.AddListener(backmain_fun);//返回主界面
    }
    private void backplay_fun()
    {
        To.ins().OpenPanel(CD.PlayView);
        // State 2 is the same value WinView passes to StateChange when it starts the next level.
        Data.ins().state = 2;
    }
    private void backmain_fun()
    {
        // The level name is Maxlevel as text; for example, Maxlevel 12 loads "12" before the menu
        // opens.
        To.ins().Load_Level(Data.ins().Maxlevel.ToString());
        To.ins().OpenPanel(CD.MainView);
    }
    private void stop_view_text(object o)
	{
        // This runs in Start and on every "play_view_text" event, so the score shown tracks
        // Data.score.
        score.text = Data.ins().score.ToString();

    }
    private void soundchange_fun()
    {
        // The knob is child 0, tweened in world X over 0.1 s. Flag 1 goes right and stores 2, flag
        // 2 goes left and stores 1, and other values change nothing.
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
        // The event fires after the flag changes, so listeners see the new bgm value.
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
    /// 暂停界面按钮位置
    /// </summary>
    /// <param name="obj"></param>
    private void repos_stop(object obj)
    {
        // Flag 2 puts the knob at local x 69.5 and flag 1 at x -69.5, both at y 3.1; other values
        // leave it in place.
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
