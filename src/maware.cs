using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spins its object 2 degrees about Z every frame, so speed depends on frame rate.
/// </summary>
public class maware : MonoBehaviour
{
    Transform inst;
    // Start is called before the first frame update
    void Start()
    {
        inst = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        inst.Rotate(new Vector3(0,0,2));
    }
}
