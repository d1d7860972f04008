/*
 * Drives level loading and the scene's UI panels. Start restores the saved max level, loads that
 * level if it is 66 or below, and opens the main panel. Load_Level resets per-run data, cancels
 * any booster, replaces the GameScene children with the level prefab and counts the new level's
 * total through the Game_obj_num event. OpenPanel creates each panel on first use and caches it in
 * viewdic, so that exactly one panel is shown and the rest are moved aside and hidden. updataLevel
 * saves a level's stars in PlayerPrefs, keyed by the level number.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

class To : MonoBehaviour
{
    /// <summary>
    /// This is static, so a panel created once stays cached under its resource name until
    /// clerlevelpanel removes it.
    /// </summary>
    public static Dictionary<string, GameObject> viewdic = new Dictionary<string, GameObject>();
    static To _ins;
    
    public Canvas Canvas;


    public static To ins()
    {
        if (_ins == null)
        {
            _ins = new To();
        }
            
        return _ins;
    }
    
    /// <summary>
    /// GameObject.Find returns null if no active object named titepanel exists.
    /// </summary>
    public void opoentite() {
        GameObject.Find("titepanel").transform.localPosition = new Vector3(0, 0, 0);
    }
    void Start()
    {
        Debug.Log(Data.ins().skinnum);
        // Start reads Maxlevel straight from PlayerPrefs, replacing the value Data computed. Above
        // 66, no level is loaded.
        Data.ins().Maxlevel = PlayerPrefs.GetInt("Maxlevel");
        if (Data.ins().Maxlevel <= 66)
        {
            Load_Level(Data.ins().Maxlevel.ToString());
        }
        Debug.Log("当前最大关卡" + Data.ins().Maxlevel);
        OpenPanel(CD.MainView);
    }

    /// <summary>
    /// A stored 4, the value this method gives the next level, is always overwritten. Any other
    /// stored value is replaced only by a higher levelState, so stars never drop. Example: stored 2
    /// with levelState 1 keeps 2, while stored 4 with levelState 1 writes 1.
    /// </summary>
    public void updataLevel(int level,int levelState) {
        int state = PlayerPrefs.GetInt(level.ToString());
        if (PlayerPrefs.GetInt(level.ToString()) == 4)
        {
            Debug.Log(level + "关设为" + levelState);
            PlayerPrefs.SetInt(level.ToString(), levelState);
        }
        else if (state < levelState)
        {
            Debug.Log(level + "关设为" + levelState);
            PlayerPrefs.SetInt(level.ToString(), levelState);
        }
        // The next level is set to 4 only from 0 (never saved) or 5, so a next level that already
        // has stars keeps them.
        if (PlayerPrefs.GetInt((level + 1).ToString()) == 5|| PlayerPrefs.GetInt((level + 1).ToString()) == 0)
        {
            Debug.Log("下一关状态为4");
            PlayerPrefs.SetInt((level + 1).ToString(), 4);
        }
        EventManager.getIns().excute(EventConst.choose_view_updata, null);
        clerlevelpanel();
    }

    public void clerlevelpanel() {
        // Destroys the level panel, shown or hidden, so it is rebuilt with the updated stars the
        // next time it is opened.
        if (viewdic.ContainsKey(CD.LevelView))
        {
            Destroy(viewdic[CD.LevelView]);
        }
        viewdic.Remove(CD.LevelView);
    }
    /// <summary>
    /// Returns true when any raycaster of the current EventSystem reports a hit at that screen
    /// point.
    /// </summary>
    public bool IsPointerOverGameObject(Vector2 mousePosition)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = mousePosition;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        //射线检测，将检测到的结果放到raycastResults列表中
        EventSystem.current.RaycastAll(eventData, raycastResults);
        if (raycastResults.Count > 0)
        {
            return true;
        }

        return false;
    }
    public string IsPointerName(Vector2 mousePosition){
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = mousePosition;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        //射线检测，将检测到的结果放到raycastResults列表中
        EventSystem.current.RaycastAll(eventData, raycastResults);
        if (raycastResults.Count > 0)
        {
            // RaycastAll sorts its results nearest first, so this is the top-most object hit.
            return raycastResults[0].gameObject.name;
        }

        return null;
    }
    public void Load_Level(string levelnum)
    {
        try
        {
            // A banner failure is caught on its own, so the level still loads.
            if (gamer.ads_o_x)
            {
                AndroidUtil.callAndroid(AndroidUtil.ACTION_BANNER_SHOW);
                Debug.Log("底部广告");
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("底部广告失败");
        }
        try
        {
            Data.ins().StateChange(1);

            EventManager.getIns().excute(EventConst.nobooster, null);
            EventManager.getIns().excute(EventConst.Game_obj_num, null);
            int num = Data.ins().All_score;
            // Destroy is deferred to the end of the frame, so childCount stays the same during the
            // loop and every old child is reached.
            for (int i = 0; i < GameObject.Find("GameScene").transform.childCount; i++)
            {
                Destroy(GameObject.Find("GameScene").transform.GetChild(i).gameObject);
            }
            Instantiate(Resources.Load("Level/" + levelnum) as GameObject, GameObject.Find("GameScene").transform);
            GameObject.Find("wa").transform.position = new Vector3(0, 0, 0);
            GameObject.Find("wa").GetComponent<Renderer>().enabled = true;
            color_change(Data.ins().skinnum);
            GameObject.Find("Camera").transform.position = new Vector3(0, 0, 0);
            EventManager.getIns().excute(EventConst.Game_obj_num, null);
            // Because Destroy is deferred, the second count still includes the old level's
            // objects, and subtracting the first count leaves only the new level's. Example: 20
            // old and 30 new objects give a second count of 50, minus 20 is 30.
            Data.ins().All_score = Data.ins().All_score - num;
            Data.ins().nowPlayLevel = Convert.ToInt32(levelnum);
            Data.ins().energy = 0;
            EventManager.getIns().excute(EventConst.play_view_text, "zero");
        }
        catch (Exception e)
        {

        }
    }

    public void color_change(object obj) {
        // Skin numbers 1 to 6 pick a colour. Any other value leaves Color.clear.
        int colornum = Convert.ToInt32(obj);
        Color color = Color.clear;
        switch (colornum)
        {
            case 1:
                color = Color.black;
                break;
            case 2:
                color = Color.blue;
                break;
            case 3:
                color = Color.white;
                break;
            case 4:
                color = Color.yellow;
                break;
            case 5:
                color = Color.red;
                break;
            case 6:
                color = Color.green;
                break;
        }
        GameObject.Find("wa").GetComponent<Renderer>().material.color = color;
    }
    public void OpenPanel(string name)
    {
        // On the first open, the prefab is loaded from Resources under that name, parented to the
        // Canvas at two-thirds scale and centred. Then every cached panel goes through the same
        // show-or-hide pass used for a reopened panel.
        if (!viewdic.ContainsKey(name))
        {
            var panel = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name));
            viewdic.Add(name, panel);
            panel.transform.SetParent(GameObject.Find("Canvas").transform);
            panel.transform.localScale = new Vector3(0.6666666f, 0.6666666f, 1);
            panel.transform.position = GameObject.Find("Canvas").transform.position;
            foreach (KeyValuePair<string, GameObject> keyValue in viewdic)
            {
                if (keyValue.Key == name)
                { 
                keyValue.Value.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
                    keyValue.Value.SetActive(true);
                }
                else
                {
                    // A hidden panel is both moved 2000 units along local x and deactivated.
                    keyValue.Value.GetComponent<Transform>().localPosition = new Vector3(2000f, 0, 0);
                    keyValue.Value.SetActive(false);
                }
            }
        }
        else if (viewdic.ContainsKey(name))
        {
            foreach (KeyValuePair<string, GameObject> keyValue in viewdic)
            {
                if (keyValue.Key != name)
                {
                    keyValue.Value.GetComponent<Transform>().localPosition = new Vector3(2000, 0, 0);
                    keyValue.Value.SetActive(false);
                }
                else
                {
                    keyValue.Value.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
                    keyValue.Value.SetActive(true);
                }
            }
        }

    }
    

}
