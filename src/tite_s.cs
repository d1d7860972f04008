using DG.Tweening;
using UnityEngine;

public class tite_s : MonoBehaviour
{
    public GameObject th;
    public static tite_s inss;
    public void open_() {
        th.SetActive(true);
        th.transform.localPosition = new Vector3(0, 0, 0);
    }
    public void clsoe_()
    {
        // Closes by moving the panel off screen rather than deactivating it; open_ moves it back.
        th.transform.position = new Vector3( 8000,0, 0) ;
    }
}
