/*
 * Revive panel shown when a run ends: the player can revive by watching a video ad, revive by
 * paying 50 coins, or give up. Both revive paths reopen PlayView, set the playing state, re-enable
 * the renderer of the object named wa and reapply the skin colour. Giving up sets state 3, opens
 * LoseView and grants 5 coins.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fuhuoView : MonoBehaviour
{
    public Button replay;//使用视频道具复活
    public Button die;   //不使用视频道具结束游戏
    public Button shiping;//播放广告

    // Start is called before the first frame update
    void Start()
    {
        replay.onClick.AddListener(replay_);
        die.onClick.AddListener(die_);
        shiping.onClick.AddListener(shipinfuhuo);
    }


    public void shipinfuhuo()
    {
        Debug.Log("actioncode------fuhuo1");
        try
        {
        Debug.Log("actioncode------fuhuo2");

            if (gamer.ins.getads_o_x())
            {
                // The request goes through callPay, which stores this WatchingVedio until
                // ReceiverResult resolves it; off Android a failure is reported at once.
                AndroidUtil.callPay(AndroidUtil.ACTION_AD_WATCH,new WatchingVedio(()=> {

                    Debug.Log("actioncode------fuhuo3————失败");
            }
                , 
                    ()=> {

                        Debug.Log("actioncode------fuhuo4————成功");
                        To.ins().OpenPanel(CD.PlayView);
                        Data.ins().StateChange(2);
                        GameObject.Find("wa").GetComponent<Renderer>().enabled = true;
                        To.ins().color_change(Data.ins().skinnum);

                    }));
            }
        }
        catch (Exception)
        {
            Debug.Log("复活视频失败");
        }
    }
    private void replay_()
    {
        // Needs both 50 coins and a revive left. With enough coins but no revives, neither branch
        // runs and the panel stays open.
        if (Data.ins().money >= 50 && Data.ins().fuhuocishu > 0)
        {
            Data.ins().fuhuocishu--;
            Data.ins().fuhuo_ = false;
            To.ins().OpenPanel(CD.PlayView);
            // money_up with −50 makes moneyView subtract the coins and save the new total.
            EventManager.getIns().excute("money_up", -50);
            Data.ins().StateChange(2);
            //退回（Restore）前景色
            GameObject.Find("wa").GetComponent<Renderer>().enabled = true;
            To.ins().color_change(Data.ins().skinnum);
        }
        else if (Data.ins().money < 50)
        {
            Debug.Log("金币不够");
            To.ins().opoentite();//金币不足重新换肤
            Debug.Log("提示弹框");
            // Too few coins ends the run the same way as the die button.
            die_();

        }
 
    }
    private void die_()
    {
        try
        {
            if (gamer.ads_o_x)
            {
                Debug.Log("插屏");
                AndroidUtil.showPauseAd(false, 0);
            }
        }
        catch (Exception)
        {

            Debug.Log("调用插屏广告失败");
        }


        Data.ins().StateChange(3);//退回当前状态
        To.ins().OpenPanel(CD.LoseView);//弹出输了的弹框
        GameObject.Find("wa").GetComponent<Renderer>().enabled = false;//关闭鲲鱼
        Debug.Log("调试");
      
        // The 5 coins are added and saved through moneyView.
        EventManager.getIns().excute("money_up", 5);
        EventManager.getIns().excute("shake");//震动
        EventManager.getIns().excute("gameover_sound");
    }

}
