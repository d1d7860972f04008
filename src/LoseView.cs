using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lose panel: retry the same level or go back to the main menu.
/// </summary>
public class LoseView : MonoBehaviour
{
    public Button back;
    public Button replay;
    // Start is called before the first frame update
    void Start()
    {
        back.onClick.AddListener(backmain);
        replay.onClick.AddListener(replay_);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backmain();
        }
    }
    private void replay_()
    {
            To.ins().Load_Level(Data.ins().nowPlayLevel.ToString());
            To.ins().OpenPanel(CD.PlayView);
            Data.ins().StateChange(2);//设置为游戏中状态

    }
    private void backmain()
    {
        // Going home reloads the highest level reached so the main menu starts from there.
        To.ins().Load_Level(Data.ins().Maxlevel.ToString());
        To.ins().OpenPanel(CD.MainView);
    }
}
