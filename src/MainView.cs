/*
 * Main menu: four buttons open the play, settings, level-select and skin panels through
 * To.ins().OpenPanel, and Escape sends the exit-back action code to Android.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainView : MonoBehaviour
{
    public Button start;
    public Button set;
    public Button level;
    public Button skin;
    //退出
    private bool IsTiming = false;//判断是存储时间的刷新
    private float CountDown;

    private void Update()
    {
        //安卓返回键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidUtil.callAndroid(AndroidUtil.ACTION_EXIT_BACK);
        }
    }

    /// <summary>
    /// Double-press exit. The first Escape stores Time.time, a second one within two seconds quits,
    /// and after two seconds the timer resets. A CountDown of 0 means no press is pending.
    /// </summary>
    private void EixtDetection()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (CountDown == 0)
            {
                CountDown = Time.time;
                IsTiming = true;//开始计时
                Debug.Log("再按一次退出");
            }
            else
            {
                Application.Quit();
            }
        }
        if (IsTiming && (Time.time - CountDown) > 2)
        {
            CountDown = 0;
            IsTiming = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        start.onClick.AddListener(start_fun);
        set.onClick.AddListener(set_fun);
        level.onClick.AddListener(level_fun);
        skin.onClick.AddListener(skin_fun);
    }

    private void start_fun()
    {
        To.ins().OpenPanel(CD.PlayView);
        Data.ins().StateChange(2);//设置为游戏中状态
    }

    private void set_fun()
    {
        EventManager.getIns().excute("setbtn_pos");
        To.ins().OpenPanel(CD.SettingView);
    }

    private void level_fun()
    {
        To.ins().OpenPanel(CD.LevelView);
    }
    private void skin_fun()
    {
        To.ins().OpenPanel(CD.SkinView);
    }

}
