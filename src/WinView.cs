/*
 * Runs the win panel. The "win_star" event sets the star image and the shown coin reward from a
 * star count. Back or Escape loads the level named by Maxlevel and opens the main menu. Next loads
 * the following level, opens the play panel and sets state 2.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinView : MonoBehaviour
{
    public Text money;
    public GameObject star;

    public Button back;
    public Button nextlevel;
    /// <summary>
    /// 胜利界面事件监听
    /// </summary>
    private void Awake()
    {
        EventManager.getIns().addEventListener("win_star",star_);
    }
    /// <summary>
    /// 胜利界面按钮监听事件
    /// </summary>
    void Start()
    {
        back.onClick.AddListener(backmain);
        nextlevel.onClick.AddListener(next_);
    }
	private void Update()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backmain();
        }
    }

	private void backmain()
    {
        To.ins().Load_Level(Data.ins().Maxlevel.ToString());
        To.ins().OpenPanel(CD.MainView);
    }
    private void next_()
    {
        // The last level is 60. Example: winning level 60 loads Maxlevel and goes back to the main
        // menu.
        if (Data.ins().nowPlayLevel+1 <= 60)
        {
            // Example: nowPlayLevel 7 loads level "8". nowPlayLevel itself is not changed here.
            To.ins().Load_Level((Data.ins().nowPlayLevel + 1).ToString());

        }
        else
        {
            To.ins().Load_Level(Data.ins().Maxlevel.ToString());
            To.ins().OpenPanel(CD.MainView);
            return;
        }
        // This is reached only when a next level was loaded.
        To.ins().OpenPanel(CD.PlayView);
        Data.ins().StateChange(2);

    }
    /// <summary>
    /// 星星数量
    /// </summary>
    /// <param name="obj"></param>
    private void star_(object obj)
    {
        // The star count is converted with Convert.ToInt32. Counts 1, 2 and 3 show rewards of 10,
        // 20 and 30 with sprites loaded from "image/star1" to "image/star3"; the "as Sprite" cast
        // gives null if the load fails. Any other count leaves both the image and the text as they
        // were.
        switch (Convert.ToInt32(obj))
        {
            case 1:
                star.GetComponent<Image>().sprite = Resources.Load("image/star1", typeof(Sprite)) as Sprite;
                money.text = (10).ToString();
                break;
            case 2:
                star.GetComponent<Image>().sprite = Resources.Load("image/star2", typeof(Sprite)) as Sprite;
                money.text = (20).ToString();
                break;
            case 3:
                money.text = (30).ToString();
                star.GetComponent<Image>().sprite = Resources.Load("image/star3", typeof(Sprite)) as Sprite;
                break;
            default:
                break;
        }
    }

}
