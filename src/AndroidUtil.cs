/*
 * Bridges the Unity game to an Android Java helper. On Android, each static call looks up the
 * static util object of com.util.JniUtil and invokes a named Java method; on other platforms most
 * calls only log. Integer action codes select what jniCall does. The config getters fall back to
 * their default off Android or on any exception. ShowRate keeps counters in PlayerPrefs to decide
 * when to show a rating prompt. Video-ad results come back as a JSON string through
 * ReceiverResult, which resolves the single WatchingVedio stored by the last callPay and then
 * clears it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/**
 * 安卓通讯
 */
internal class AndroidUtil : MonoBehaviour
{
    /// <summary>
    /// Signature for _eventInterface listeners; ShowRate raises it with AdType.Active_showRate when
    /// the player taps Yes.
    /// </summary>
    public delegate void OnInterfaceEven(AdType type);

    /**
     * 暂停游戏
     */
    private static int STATE_PAUSE = 10;

    /**
     * 恢复游戏
     */
    private static int STATE_RESUME = 20;

    /**
     * 结束游戏
     */
    private static int STATE_FINISH = 30;


    //@API({"code":1100, "fun":"getInfo", "note":"分享"})
    public static int ACTION_SHARE = 1100;

    //@API({"code":1101, "fun":"分享成功"})
    public static int ACTION_SHARE_SUCCESS = 1101;

    //@API({"code":1102, "fun":"分享失败"})
    public static int ACTION_SHARE_FAIL = 1102;

    //@API({"code":1110, "fun":"反馈"})
    public static int ACTION_FEEDBACK = 1110;

    //@API({"code":1201, "fun":"getInfo", "note":"夸我"})
    public static int ACTION_RATE = 1201;

    //@API({"code":1202, "fun":"getInfo", "note":"系统默认打分"})
    public static int ACTION_RATE_SYS = 1202;

    //@API({"code":1301, "fun":"getInfo", "note":"退出"})
    public static int ACTION_EXIT = 1301;

    //@API({"code":1302, "fun":"getInfo", "note":"返回按键"})
    public static int ACTION_EXIT_BACK = 1302;

    //@API({"code":2106, "fun":"", "note":"插屏广告关闭"})
    public static int ACTION_AD_PAUSE_CLOSE = 2106;

    //@API({"code":2000, "fun":"watch", "note":"请求插屏广告"})
    public static int ACTION_AD_PAUSE = 2000;

    //@API({"code":2001, "fun":"watch", "note":"开屏广告"})
    public static int ACTION_AD_RESULT = 2001;

    //@API({"code":2002, "fun":"", "note":"跳转到扩展应用"})
    public static int ACTION_MORE = 2002;

    //@API({"code":2200, "fun":"watch_video", "note":"请求视频广告"})
    public static int ACTION_AD_WATCH = 2200;

    //@API({"code":1999, "fun":"watch_video", "note":"新的视频广告"})
    public static int ACTION_AD_WATCH_NEW = 1999;


    //@API({"code":2003, "fun":"", "note":"跳转到应用"})
    public static int ACTION_TO_APP = 2003;

    //@API({"code":2008, "fun":"", "note":"跳转到应用随机"})
    public static int ACTION_TO_APP_RANDOM = 2008;

    //@API({"code":2004, "fun":"", "note":"跳转到微信"})
    public static int ACTION_TO_WECHAT = 2004;

    //@API({"code":2005, "fun":"", "note":"跳转到微信通过AS"})
    public static int ACTION_TO_WECHAT_AUTO = 2005;

    //@API({"code":2006, "fun":"", "note":"关注微信"})
    public static int ACTION_ATTENTION_WECHAT = 2006;

    //@API({"code":2007, "fun":"", "note":"兑换码"})
    public static int ACTION_EXCHANGE_CODE = 2007;



    //@API({"code":3000, "fun":"", "note":"进入排行榜"})
    public static int ACTION_RANKS = 3000;

    //@API({"code":3001, "fun":"", "note":"登录排行榜"})
    public static int ACTION_RANKS_LOGIN = 3001;

    //@API({"code":3002, "fun":"", "note":"上传数据"})
    public static int ACTION_RANKS_SUBMIT = 3002;

    //@API({"code":2102, "fun":"", "note":"显示banner广告"})
    public static int ACTION_BANNER_SHOW = 2102;

    //@API({"code":2103, "fun":"", "note":"隐藏banner广告"})
    public static int ACTION_BANNER_HIDE = 2103;



    /**
     * 请求视频广告间隔
     */
    public static int rate_interval = 3;

    /**
     * 请求视频广告临界值
     */
    public static int rate_index = 3;

    /**
     * 是否开启视频广告
     */
    public static string isOpenVideo = "isOpenVideo";

    /**
     * 调用安卓方法
     */
    public static void callAndroid(int actionCode)
    {
        // Logs on every platform, but the Java call is made only in an Android player, so in the
        // editor an action code has no effect beyond this log.
        Debug.Log("===callAndroid actionCode:" + actionCode);

        if (Application.platform == RuntimePlatform.Android)
        {
            // Each call builds a fresh AndroidJavaClass and fetches the static util field; no
            // handle is kept between calls.
            AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
            AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");
            jo.Call("jniCall", actionCode);
        }
    }

    /**
     * 转发显示原生广告需要传入y坐标
     */
    public static void showNativeView(float top)
    {
        Debug.Log("===showNativeView :" + top);
        // The y value is passed through unchanged, and the screen size is logged so it can be
        // compared with the display.
        Debug.Log(string.Format("Screen.width:{0},Screen.height:{1}", Screen.width, Screen.height));
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
            AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");
            jo.Call("showNativeView", top);
        }
    }

    /**
     * 展示插屏广告
     */
    public static void showPauseAd(bool isSupportNative, float top)
    {
        // isSupportNative and top go to Java as given; the pause and revive panels pass false and
        // 0.
        Debug.Log("插屏广告===showPauseAd:" + isSupportNative.ToString() + " top:" + top);

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
            AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");
            jo.Call("showPauseAd", isSupportNative, top);
        }
    }

    /**
     * 展示结算广告
     */
    public event OnInterfaceEven _eventInterface;
    /// <summary>
    /// Decides once per call whether to show the rating panel, and always advances the saved
    /// request count whatever the outcome. The panel appears only when the remote isShowRate flag
    /// is on, the count is above rate_index, its remainder by rate_interval equals rate_interval -
    /// 2, isShow is still 0, and fewer than six prompts have been counted. Example with the
    /// defaults 3 and 3: counts 4, 7, 10 match (4 % 3 == 1), so the 5th, 8th and 11th calls can
    /// prompt.
    /// </summary>
    public bool ShowRate(Transform comment)
    {
        bool isShowRate = false;
        // showRateCount counts prompts and rate_reqcount counts calls. isShow becomes nonzero once
        // the player has rated or the prompt limit was reached. Missing keys read as 0.
        int showRateCount = PlayerPrefs.GetInt("showRateCount", 0);
        int reqCount = PlayerPrefs.GetInt("rate_reqcount", 0);
        int isshow = PlayerPrefs.GetInt("isShow", 0);
        // Off Android these getters return their defaults (true, 3, 3), so the editor follows the
        // default schedule.
        bool isFlag = AndroidUtil.getBoolValue("isShowRate", true);
        if (isFlag)
        {
            int rateIndex = AndroidUtil.getIntValue("rate_index", 3);
            int rateInterval = AndroidUtil.getIntValue("rate_interval", 3);
            // reqCount is the value before this call's increment. rate_interval must be at least 2
            // for the target remainder to be reachable, since a non-negative count modulo the
            // interval is never negative.
            if (reqCount > rateIndex && reqCount % rateInterval == rateInterval - 2)
            {
                Debug.Log("广告页面是否显示：" + isshow);
                if (isshow == 0)
                {
                    showRateCount++;
                    PlayerPrefs.SetInt("showRateCount", showRateCount);
                    // On the sixth eligible call the count becomes 6, isShow is set to 1 and the
                    // prompt stops for good, so at most five prompts are shown.
                    if (showRateCount > 5)
                    {
                        PlayerPrefs.SetInt("isShow", ++isshow);
                        isShowRate = false;
                    }
                    else
                    {
                        isShowRate = true;
                        comment.gameObject.SetActive(true);
                        // Earlier showings' listeners are removed, so one tap acts once.
                        comment.Find("Comment/Yes").GetComponent<Button>().onClick.RemoveAllListeners();
                        comment.Find("Comment/No").GetComponent<Button>().onClick.RemoveAllListeners();
                        // Yes asks Java to open the rating flow, notifies _eventInterface
                        // listeners, hides the panel and marks isShow so no later call prompts
                        // again.
                        comment.Find("Comment/Yes").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            callAndroid(ACTION_RATE);
                            if (_eventInterface != null)
                            {
                                _eventInterface(AdType.Active_showRate);
                            }
                            comment.gameObject.SetActive(false);
                            PlayerPrefs.SetInt("isShow", ++isshow);
                        });
                        // No only hides the panel; isShow stays 0, so the prompt can return at the
                        // next matching count.
                        comment.Find("Comment/No").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            comment.gameObject.SetActive(false);
                        });
                    }
                }
                else
                {
                    isShowRate = false;
                }

            }
        }
        // Runs on every call, including when the flag is off or the prompt limit was reached.
        reqCount++;
        PlayerPrefs.SetInt("rate_reqcount", reqCount);
        Debug.Log("reqCount：" + reqCount);
        return isShowRate;
    }

    /// <summary>
    /// Runs ShowRate first, so each result screen advances the rating counter before the Java side
    /// is told what to show.
    /// </summary>
    public void showResultAd(Transform comment, bool isSupportNative, float top) {
        bool isShowRate = ShowRate(comment);

        Debug.Log("===showResultAd:" + isSupportNative.ToString() + " top:" + top + "  isShowRate:" + isShowRate);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
            AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");
            // While the rating panel is up, false and 0 are sent in place of the caller's values.
            if (isShowRate)
            {
                jo.Call("showResultAd", false, 0f);
            }
            else
            {
                jo.Call("showResultAd", isSupportNative, top);
            }
        }

    }

    /**
     * 关闭广告
     */
    public static void closeNativeView()
    {
        Debug.Log("===closeNativeView??");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
            AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");
            jo.Call("closeNativeView");
        }
    }

    /**
     * 获取配置信息
     */
    public static int getIntValue(string key, int defaultV)
    {
        // On Android the Java answer is returned as is, so defaultV applies only off Android or
        // when the JNI call throws.
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
                AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");
                return jo.Call<int>("getIntValue", key);
            }
        }
        catch (Exception e)
        {
        }
        return defaultV;
    }

    /// <summary>
    /// Same fallback rule as getIntValue: flag is returned off Android or on any exception.
    /// </summary>
    public static bool getBoolValue(string key, bool flag)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
                AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");
                return jo.Call<bool>("getBoolValue", key);
            }
        }
        catch (Exception e)
        {
        }
        return flag;
    }

    /// <summary>
    /// Same fallback rule: dv is returned off Android or on any exception.
    /// </summary>
    public static string getStringValue(string key, string dv)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
                AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");
                return jo.Call<string>("getStringValue", key);
            }
        }
        catch (Exception e)
        {
        }
        return dv;
    }

    /**
     * 震动接口
     */
    public static void Vibrate(int s)
    {
        // Unlike the other calls, this targets the current UnityPlayer activity rather than
        // JniUtil and passes s to its Vibrate method. Failures are logged and swallowed.
        try
        {
            Debug.Log("===Vibrate s:" + s);
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jcb = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("Vibrate", s);
                Debug.Log("震动成功");
            }
        }
        catch (Exception e)
        {
            Debug.Log("调用震动失败");
        }
    }


    /// <summary>
    /// Holds one pending video-ad callback; a new callPay replaces any earlier one that has not
    /// been resolved.
    /// </summary>
    private static WatchingVedio _mWatchi;


    public static void callPay(int actionCode, WatchingVedio watch)
    {
        // Stored before the request is made, because the result arrives later through
        // ReceiverResult.
        _mWatchi = watch;
        Debug.Log("===callAndroid actionCode:" + actionCode);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jcb = new AndroidJavaClass("com.util.JniUtil");
            AndroidJavaObject jo = jcb.GetStatic<AndroidJavaObject>("util");

            jo.Call("callPay", actionCode);
        }
        else
        {
            // Off Android a result is simulated at once. Flag 0 never matches the success string,
            // so the stored watcher's failure callback runs.
            new AndroidUtil().ReceiverResult("{\"code\":" + actionCode + ",\"flag\":0}");
        }
    }

    /// <summary>
    /// Success requires the JSON to equal {"code":2200,"flag":1} character for character; any other
    /// code, field order or spacing counts as failure.
    /// </summary>
    public void ReceiverResult(string json)
    {
        Debug.Log("===android call data:" + json);
        if (_mWatchi != null)
        {
            if ("{\"code\":2200,\"flag\":1}".Equals(json))
            {
                _mWatchi._mPlaySuccess();
            }
            else
            {
                _mWatchi._mPlayFailure();
            }
        }
        // Cleared after either outcome, so a repeated or late result finds no watcher and only
        // logs.
        _mWatchi = null;
    }



}
