/*
 * Shows the coin count. money_up with null only redraws from Data, while a number reloads the
 * saved total, adds the number as a delta and saves the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class moneyView : MonoBehaviour
{
    public Text money;
    // Start is called before the first frame update
    void Start()
    {
        money_up(null);
        EventManager.getIns().addEventListener("money_up", money_up);//监听事件
    }

    private void money_up(object obj)
    {
        if (obj == null)
        {
            money.text = Data.ins().money.ToString();
            return;
        }
        // Reloading first means the delta is applied to the saved total, not to any unsaved
        // in-memory value.
        Data.ins().money = PlayerPrefs.GetInt("money", 0);
        int moneynum = System.Convert.ToInt32(obj);
        Data.ins().money += moneynum;
        money.text = Data.ins().money.ToString();
        PlayerPrefs.SetInt("money", Data.ins().money);
    }
}
