/*
 * Runs the skin shop. Skin 1 is always selectable, and skins 2 to 6 cost 200, 400, 600, 800 and
 * 1000 coins and must be bought before they can be selected. Ownership is kept in PlayerPrefs keys
 * "skin2" to "skin6" (0 means not owned, 1 means owned). Coins and the selected skin live in Data
 * and are mirrored to PlayerPrefs "money" and "skinnum". imm paints the selected button, skin__
 * sets the owned or not-owned icons, and instext clears the price labels of owned skins. Each
 * button handler ends with skin__ so the icons follow a purchase at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinView : MonoBehaviour
{
    public Button back;
    /// <summary>
    /// Icon for an owned skin; no_have is the icon for a skin not yet bought.
    /// </summary>
    public Sprite shiyong;
    /// <summary>
    /// Background of the selected skin button; nouse is the background of every other button.
    /// </summary>
    public Sprite use;
    public Sprite no_have;
    public Sprite nouse; 
    public Button skin1;
    public Image s1;
    public Button skin2;
    public Image s2;
    public Button skin3;
    public Image s3;
    public Button skin4;
    public Image s4;
    public Button skin5;
    public Image s5;
    public Button skin6;
    public Image s6;
    /// <summary>
    /// Price labels for skins 2 to 6, emptied once the skin is owned.
    /// </summary>
    public Text t2;
    public Text t3;
    public Text t4;
    public Text t5;
    public Text t6;



    /// <summary>
    /// Listeners are added once per instance; since back_fun destroys the panel, each new copy
    /// wires its own buttons.
    /// </summary>
    private void Awake()
    {
        skin1.onClick.AddListener(btn1);
        skin2.onClick.AddListener(btn2);
        skin3.onClick.AddListener(btn3);
        skin4.onClick.AddListener(btn4);
        skin5.onClick.AddListener(btn5);
        skin6.onClick.AddListener(btn6);
        back.onClick.AddListener(back_fun);
    }
    // Start is called before the first frame update
    void Start()
    {
        // Order matters: imm highlights the skin stored in Data, skin__ sets the icons, and
        // instext clears labels. A skinnum outside 1 to 6 matches no case in imm and leaves the
        // authored sprites.
        imm(Data.ins().skinnum);
        skin__();
        instext();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            back_fun();
        }
    }
    /// <summary>
    /// 皮肤状态更新
    /// </summary>
    void skin__()
    {
        // "money_up" fires first so the coin display refreshes. Because every button handler ends
        // here, it fires even after a plain selection.
        EventManager.getIns().excute("money_up", null);


        // GetInt returns 0 for a missing key, so on a fresh install every paid skin shows no_have.
        // Values other than 0 and 1 leave the icon unchanged.
        if (PlayerPrefs.GetInt("skin2") == 0)
        {
            s2.sprite = no_have;
        }
        else if (PlayerPrefs.GetInt("skin2") == 1)
        {
            s2.sprite = shiyong;

        }
        if (PlayerPrefs.GetInt("skin3") == 0)
        {
            s3.sprite = no_have;
        }
        else if (PlayerPrefs.GetInt("skin3") == 1)
        {
            s3.sprite = shiyong;

        }
        if (PlayerPrefs.GetInt("skin4") == 0)
        {
            s4.sprite = no_have;
        }
        else if (PlayerPrefs.GetInt("skin4") == 1)
        {
            s4.sprite = shiyong;

        }
        if (PlayerPrefs.GetInt("skin5") == 0)
        {
            s5.sprite = no_have;
        }
        else if (PlayerPrefs.GetInt("skin5") == 1)
        {
            s5.sprite = shiyong;

        }
        if (PlayerPrefs.GetInt("skin6") == 0)
        {
            s6.sprite = no_have;
        }
        else if (PlayerPrefs.GetInt("skin6") == 1)
        {
            s6.sprite = shiyong;
        }
    }
    //对皮肤按钮进行编写
    private void btn1()
    {
        // Skin 1 needs no ownership check. The handler stores the choice in Data and PlayerPrefs,
        // calls color_change with the id, then repaints.
        Data.ins().skinnum = 1;
        PlayerPrefs.SetInt("skinnum", 1);
        To.ins().color_change(1);
        imm(1);

        skin__();
    }
    private void btn2()
    {
        // An owned skin is selected. An unowned skin is only bought, not selected, so a second tap
        // is needed to select it. Example: with 250 coins, tapping buys the skin, leaves 50 coins,
        // sets "skin2" to 1 and clears t2. With 150 coins, only opoentite runs.
        if (PlayerPrefs.GetInt("skin2") == 1)
        {
            imm(2);
            Data.ins().skinnum = 2;
            PlayerPrefs.SetInt("skinnum", 2);
            To.ins().color_change(2);
        }
        else if (PlayerPrefs.GetInt("skin2") == 0)
        {
            if (Data.ins().money >= 200)
            {
                PlayerPrefs.SetInt("skin2", 1);
                Data.ins().money = Data.ins().money - 200;
                // Saving right after the subtraction keeps PlayerPrefs "money" equal to
                // Data.money.
                PlayerPrefs.SetInt("money", Data.ins().money);
                EventManager.getIns().excute("money_up", null);
                t2.text = "";
            }
            else
            {
                Debug.Log("金币不够");
                To.ins().opoentite();
            }
        }
        skin__();
    }
    private void btn3()
    {
        if (PlayerPrefs.GetInt("skin3") == 1)
        {
            imm(3);
            Data.ins().skinnum = 3;
            PlayerPrefs.SetInt("skinnum", 3);
            To.ins().color_change(3);
        }
        else if (PlayerPrefs.GetInt("skin3") == 0)
        {
            // Same buy-or-select pattern at 400 coins. This handler fires no "money_up" itself;
            // the skin__ call at the end does.
            if (Data.ins().money >= 400)
            {
                PlayerPrefs.SetInt("skin3", 1);
                Data.ins().money = Data.ins().money - 400;

                PlayerPrefs.SetInt("money", Data.ins().money);
                t3.text = "";
            }
            else
            {
                Debug.Log("金币不够");
                To.ins().opoentite();
            }
        }
        skin__();

    }
    private void btn4()
    {
        if (PlayerPrefs.GetInt("skin4") == 1)
        {
            imm(4);
            Data.ins().skinnum = 4;
            PlayerPrefs.SetInt("skinnum", 4);
            To.ins().color_change(4);
        }
        else if (PlayerPrefs.GetInt("skin4") == 0)
        {
            // Same pattern at 600 coins.
            if (Data.ins().money >= 600)
            {
                PlayerPrefs.SetInt("skin4", 1);
                Data.ins().money = Data.ins().money - 600;
                PlayerPrefs.SetInt("money", Data.ins().money);
                t4.text = "";
            }
            else
            {
                Debug.Log("金币不够");
                To.ins().opoentite();
            }
        }
        skin__();
    }
    private void btn5()
    {
        if (PlayerPrefs.GetInt("skin5") == 1)
        {
            imm(5);
            Data.ins().skinnum = 5;
            PlayerPrefs.SetInt("skinnum", 5);
            To.ins().color_change(5);
        }
        else if (PlayerPrefs.GetInt("skin5") == 0)
        {
            // Same pattern at 800 coins.
            if (Data.ins().money >= 800)
            {
                PlayerPrefs.SetInt("skin5", 1);
                Data.ins().money = Data.ins().money - 800;
                PlayerPrefs.SetInt("money", Data.ins().money);
                t5.text = "";
            }
            else
            {
                Debug.Log("金币不够");
                To.ins().opoentite();
            }
        }
        skin__();
    }
    private void btn6()
    {
        if (PlayerPrefs.GetInt("skin6") == 1)
        {
            imm(6);
            Data.ins().skinnum = 6;
            PlayerPrefs.SetInt("skinnum", 6);
            To.ins().color_change(6);
        }
        else if (PlayerPrefs.GetInt("skin6") == 0)
        {
            // Same pattern at 1000 coins.
            if (Data.ins().money >= 1000)
            {
                PlayerPrefs.SetInt("skin6", 1);
                Data.ins().money = Data.ins().money - 1000;
                PlayerPrefs.SetInt("money", Data.ins().money);
                t6.text = "";
            }
            else 
            {
                To.ins().opoentite();
                Debug.Log("金币不够");
            }
        }
        skin__();
    }
    /// <summary>
    /// Escape calls the same path as the back button. The shop is destroyed, so the next opening
    /// builds it anew.
    /// </summary>
    void back_fun()
    {
        To.ins().OpenPanel(CD.MainView);
        // Destroy takes effect at the end of the frame. Removing the entry means To.viewdic no
        // longer holds this panel under CD.SkinView.
        Destroy(gameObject);
        To.viewdic.Remove(CD.SkinView);
    }
    /// <summary>
    /// Only owned skins have their label cleared; unowned skins keep the price text set in the
    /// scene.
    /// </summary>
    void instext()
    {
        if (PlayerPrefs.GetInt("skin2") == 1)
        {
            t2.text = "";
        }
        if (PlayerPrefs.GetInt("skin3") == 1)
        {
            t3.text = "";
               
        }
        if (PlayerPrefs.GetInt("skin4") == 1)
        {
            t4.text = "";

        }
        if (PlayerPrefs.GetInt("skin5") == 1)
        {
            t5.text = "";

        }
        if (PlayerPrefs.GetInt("skin6") == 1)
        {
            t6.text = "";
        }
    }
    /// <summary>
    /// 立即刷新指定皮肤对应图片的Image
    /// </summary>
    /// <param name="i">i为需要更改的图片对应的id</param>
    void imm(int i)
    {
        // Example: imm(3) gives skin3 the use sprite and the other five buttons nouse. Any i
        // outside 1 to 6 changes nothing.
        switch (i)
        {
            case 1:
                skin1.GetComponent<Image>().sprite = use;
                    skin2.GetComponent<Image>().sprite = nouse;
                    skin3.GetComponent<Image>().sprite = nouse;
                    skin4.GetComponent<Image>().sprite = nouse;
                    skin5.GetComponent<Image>().sprite = nouse;
                    skin6.GetComponent<Image>().sprite = nouse;
                break;
            case 2:
                skin1.GetComponent<Image>().sprite = nouse;
                skin2.GetComponent<Image>().sprite = use;
                skin3.GetComponent<Image>().sprite = nouse;
                skin4.GetComponent<Image>().sprite = nouse;
                skin5.GetComponent<Image>().sprite = nouse;
                skin6.GetComponent<Image>().sprite = nouse;
                break;
            case 3:
                skin1.GetComponent<Image>().sprite = nouse;
                skin2.GetComponent<Image>().sprite = nouse;
                skin3.GetComponent<Image>().sprite = use;
                skin4.GetComponent<Image>().sprite = nouse;
                skin5.GetComponent<Image>().sprite = nouse;
                skin6.GetComponent<Image>().sprite = nouse;
                break;
            case 4:
                skin1.GetComponent<Image>().sprite = nouse;
                skin2.GetComponent<Image>().sprite = nouse;
                skin3.GetComponent<Image>().sprite = nouse;
                skin4.GetComponent<Image>().sprite = use;
                skin5.GetComponent<Image>().sprite = nouse;
                skin6.GetComponent<Image>().sprite = nouse;
                break;
            case 5:
                skin1.GetComponent<Image>().sprite = nouse;
                skin2.GetComponent<Image>().sprite = nouse;
                skin3.GetComponent<Image>().sprite = nouse;
                skin4.GetComponent<Image>().sprite = nouse;
                skin5.GetComponent<Image>().sprite = use;
                skin6.GetComponent<Image>().sprite = nouse;
                break;
            case 6:
                skin1.GetComponent<Image>().sprite = nouse;
                skin2.GetComponent<Image>().sprite = nouse;
                skin3.GetComponent<Image>().sprite = nouse;
                skin4.GetComponent<Image>().sprite = nouse;
                skin5.GetComponent<Image>().sprite = nouse;
                skin6.GetComponent<Image>().sprite = use;
                break;

        }
    }
}
