/*
 * In-game HUD that shows the level number and score and runs a 3-2-1 countdown. play_view_text
 * resets score and energy when given "zero"; otherwise it adds one to each and fires a sound and a
 * shake of 30. Both text handlers are registered in Awake. The stop button and Escape pause the
 * game unless Data.ins().super is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayView : MonoBehaviour
{
    public Text score;
    public Text level;
    public Text timedown;
    public Button stop;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            stop_fun();
        }
    }
    private void Awake()
    {
        EventManager.getIns().addEventListener("play_level_text", play_level_text);
        EventManager.getIns().addEventListener("play_view_text", play_view_text);
    }
    void Start()
    {
        play_view_text("zero");
        stop.onClick.AddListener(stop_fun);
    }

    private void stop_fun()
    {
        if (!Data.ins().super)
        {
            To.ins().OpenPanel(CD.StopView);
            // State 3 marks the pause; the sound-stop and button-repositioning events follow it.
            Data.ins().state = 3;//设置暂停状态
            EventManager.getIns().excute("stop_sound");
            EventManager.getIns().excute("setbtn_pos");
            EventManager.getIns().excute("repos_stop_pos");
            try
            {
                // The interstitial is shown only when gamer.ins.getads_o_x() allows ads; an
                // exception is logged and the pause still stands.
                if (gamer.ins.getads_o_x())
                {
                    Debug.Log("插屏");
                    AndroidUtil.showPauseAd(false, 0);
                }

            }
            catch (System.Exception)
            {
                Debug.Log("调用插屏广告失败");
            }
        }

    }

    private void play_level_text(object o)
    {
        level.text = Data.ins().nowPlayLevel.ToString();
    }

    private void play_view_text(object o)
    {
        level.text = Data.ins().nowPlayLevel.ToString();
        // The as cast yields null for non-string arguments, so anything other than exactly "zero",
        // including null, counts as a point.
        if ((o as string) == "zero")
        {
            Data.ins().score = 0;
            Data.ins().energy = 0;
            level.text = Data.ins().nowPlayLevel.ToString();
        }
        else
        {
            Data.ins().score++;
            Data.ins().energy++;
            EventManager.getIns().excute("po_sound");
            EventManager.getIns().excute("shake", 30);
        }
        score.text = Data.ins().score.ToString();
    }

    /// <summary>
    /// Must be run with StartCoroutine. It shows 3, 2, 1 one second apart, clears the text and only
    /// then sets the playing state.
    /// </summary>
    public IEnumerator GameStart()
    {
        timedown.text = (3).ToString();
        yield return new WaitForSeconds(1);
        timedown.text = (2).ToString();
        yield return new WaitForSeconds(1);
        timedown.text = (1).ToString();
        yield return new WaitForSeconds(1);
        timedown.text = "";
        Data.ins().StateChange(2);//设置为游戏中状态

    }
}
