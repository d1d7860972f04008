using DG.Tweening;
using UnityEngine;

public class tite_s : MonoBehaviour
{
    public GameObject th;
    public static tite_s inss;
    public void open_() {
        th.SetActive(true);
    }
    public void clsoe_()
    {
        // Closes by moving the panel off screen rather than deactivating it, so open_ alone does
        // not bring it back.
        th.transform.position = new Vector3( 8000,0, 0) ;
    }
}
