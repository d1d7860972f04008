/*
 * Builds the level-select grid under center and opens a level when the pointer is released over
 * its button. Each level's progress is an int in PlayerPrefs keyed by the level number as a
 * string. Values 1–3 mean cleared with that many stars, 4 means playable but unfinished, 5 means
 * locked, and 0 means no record. chooselevel_2 builds the grid at Start and rebuilds it on each
 * choose_view_updata event; the listener is registered in Awake and removed in OnDestroy. ClickLV
 * polls for a mouse release every frame, and only levels in states 1–4 can be entered.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelView : MonoBehaviour
{
    public Button back;
    public GameObject center;
    public Transform pos_one;
    public Transform pos_two;
    public Transform pos_three;
    /// <summary>
    /// The anchor chosen per level in chooselevel_2 from the three public positions.
    /// </summary>
    private Transform pos_zore;
    /// <summary>
    /// Upper bound of the grid loop in chooselevel_2; an Inspector value replaces this default.
    /// </summary>
    public int levelcount = 66;
    private void Awake()
    {
        EventManager.getIns().addEventListener("choose_view_updata", chooselevel_2);
    }
    // Start is called before the first frame update
    void Start()
    {
        // Passes null because the handler ignores its argument.
        chooselevel_2(null);
        back.onClick.AddListener(backView);
    }

    // Update is called once per frame
    void Update()
    {
        //安卓返回键
        ClickLV();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backView();
        }
    }

    /// <summary>
    /// Any mouse release counts, not only one over a button: the name of whatever is under the
    /// pointer is used as a PlayerPrefs key, and any exception is swallowed.
    /// </summary>
    private void ClickLV()
    {
        bool isOnChoose = Input.GetMouseButtonUp(0);
        if (isOnChoose) {
            try
            {
                string v_name;
                v_name = To.ins().IsPointerName(Input.mousePosition);
                // PlayerPrefs.GetInt returns 0 for an unknown key, so names that are not level
                // numbers fail this test, as do locked levels (5).
                if (PlayerPrefs.GetInt(v_name) <= 4 && PlayerPrefs.GetInt(v_name)>=1)
                {
                    // The panel is switched before the level loads, and only then is the state set
                    // to playing.
                    To.ins().OpenPanel(CD.PlayView);
                    To.ins().Load_Level(v_name);
                    Data.ins().StateChange(2);//设置为游戏中状态
                }
            }
            catch (System.Exception)
            {

            }
        }
    }

    private void backView()
    {
        To.ins().OpenPanel(CD.MainView);
    }

    /// <summary>
    /// Builds a fixed 60 buttons without positioning them or removing earlier children; the grid
    /// shown at Start and on refresh comes from chooselevel_2.
    /// </summary>
    private void chooselevel(object o)
    {
        for (int i = 1; i <= 60; i++)
        {
            // The second center.transform converts to true through UnityEngine.Object's implicit
            // bool operator, which selects the Instantiate(original, parent, worldPositionStays)
            // overload.
            GameObject go = Instantiate(Resources.Load("levelbtn") as GameObject, center.transform, center.transform);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.name = i.ToString();
            go.transform.Find("Text").gameObject.GetComponent<Text>().text = i.ToString();
            // Level 1 is forced to 4 when it has no record or is locked, so a fresh save always
            // has one playable level. The check repeats on each pass but writes only once.
            if (PlayerPrefs.GetInt("1") == 0 || PlayerPrefs.GetInt("1") == 5)
            {
                PlayerPrefs.SetInt("1", 4);//如果没有记录第1关状态则切换到未完成状态
                Debug.Log("初始化第一关状态" + PlayerPrefs.GetInt("1"));
            }
            // Any other level without a record is saved as locked, so state 0 never reaches the
            // switch.
            if (PlayerPrefs.GetInt(i.ToString()) == 0)
            {
                PlayerPrefs.SetInt(i.ToString(), 5);//如果没有记录就切换到被锁定
            }
            // States 1–3 get the cleared background and a star sprite. State 4 gets the grey
            // background with its star Image component removed. State 5 gets the grey background
            // and a lock. Other values keep the prefab's sprites.
            switch (PlayerPrefs.GetInt(i.ToString()))
            {
                case 1:
                    go.GetComponent<Image>().sprite = Resources.Load("image/lv", typeof(Sprite)) as Sprite;
                    go.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("image/star1", typeof(Sprite)) as Sprite;
                    break;
                case 2:
                    go.GetComponent<Image>().sprite = Resources.Load("image/lv", typeof(Sprite)) as Sprite;
                    go.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("image/star2", typeof(Sprite)) as Sprite;
                    break;
                case 3:
                    go.GetComponent<Image>().sprite = Resources.Load("image/lv", typeof(Sprite)) as Sprite;
                    go.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("image/star3", typeof(Sprite)) as Sprite;
                    break;
                case 4:
                    go.GetComponent<Image>().sprite = Resources.Load("image/hui", typeof(Sprite)) as Sprite;
                    Destroy(go.transform.Find("Image").GetComponent<UnityEngine.UI.Image>());
                    break;
                case 5:
                    go.GetComponent<Image>().sprite = Resources.Load("image/hui", typeof(Sprite)) as Sprite;
                    go.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("image/lock", typeof(Sprite)) as Sprite;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Lays the buttons out four per row. Column y runs 1–4 from the level number modulo 4, row x
    /// is (i - 1) / 4 truncated, and each button sits at its anchor plus (200·y, −200·x).
    /// </summary>
    private void chooselevel_2(object o)
    {
        for (int i = 1; i <= levelcount; i++)
        {
            // A refresh replaces the button that an earlier build made for this level.
            if (center.transform.Find(i.ToString()) != null)
            {
                Destroy(center.transform.Find(i.ToString()).gameObject);
            }
            GameObject go = Instantiate(Resources.Load("levelbtn") as GameObject, center.transform, center.transform);
            // Levels 1–32 use pos_one, 33–44 use pos_two and the rest use pos_three. The row index
            // keeps counting from level 1, so each later anchor must sit that many rows higher.
            // Example: level 33 gives x = 8 and y = 1, placing it at pos_two + (200, −1600).
            if (i <= 32)
            {
                pos_zore = pos_one;
            }
            else if (i >= 33 && i <= 44)
            {
                pos_zore = pos_two;
            }
            else
            {
                pos_zore = pos_three;
            }
            // The cast truncates: level 4 gives 0.75, so row 0; level 5 gives 1.0, so row 1.
            int x = (int)((i - 1) * 0.25f);
            int y = i % 4;
            // A multiple of four maps to the last column, so level 4 lands at (800, 0) from its
            // anchor.
            if (y == 0)
            {
                y = 4;
            }
            go.transform.localPosition = pos_zore.localPosition + new Vector3(200 * y, -200 * x);
            // After the last button, the scroll content is sized 900 wide and tall enough to reach
            // that button plus 150. Example: center at y 0 and a last button at y −2000 gives a
            // height of 2150.
            if (i == levelcount)
            {
                center.GetComponent<RectTransform>().sizeDelta = new Vector2(900,center.transform.localPosition.y - go.transform.localPosition.y + 150);
            }
            go.transform.localScale = new Vector3(1, 1, 1);
            go.name = i.ToString();
            go.transform.Find("Text").gameObject.GetComponent<Text>().text = i.ToString();
            if (PlayerPrefs.GetInt("1") == 0 || PlayerPrefs.GetInt("1") == 5)
            {
                PlayerPrefs.SetInt("1", 4);//如果没有记录第1关状态则切换到未完成状态
                Debug.Log("初始化第一关状态" + PlayerPrefs.GetInt("1"));
            }
            if (PlayerPrefs.GetInt(i.ToString()) == 0)
            {
                PlayerPrefs.SetInt(i.ToString(), 5);//如果没有记录就切换到被锁定
            }
            switch (PlayerPrefs.GetInt(i.ToString()))
            {
                case 1:
                    go.GetComponent<Image>().sprite = Resources.Load("image/lv", typeof(Sprite)) as Sprite;
                    go.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("image/star1", typeof(Sprite)) as Sprite;
                    break;
                case 2:
                    go.GetComponent<Image>().sprite = Resources.Load("image/lv", typeof(Sprite)) as Sprite;
                    go.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("image/star2", typeof(Sprite)) as Sprite;
                    break;
                case 3:
                    go.GetComponent<Image>().sprite = Resources.Load("image/lv", typeof(Sprite)) as Sprite;
                    go.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("image/star3", typeof(Sprite)) as Sprite;
                    break;
                case 4:
                    go.GetComponent<Image>().sprite = Resources.Load("image/hui", typeof(Sprite)) as Sprite;
                    Destroy(go.transform.Find("Image").GetComponent<UnityEngine.UI.Image>());
                    break;
                case 5:
                    go.GetComponent<Image>().sprite = Resources.Load("image/hui", typeof(Sprite)) as Sprite;
                    go.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("image/lock", typeof(Sprite)) as Sprite;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Removing the handler stops a destroyed view from receiving refresh events.
    /// </summary>
    private void OnDestroy()
    {
        EventManager.getIns().removeHandler("choose_view_updata", chooselevel_2);
    }

}
