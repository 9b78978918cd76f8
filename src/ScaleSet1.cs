using UnityEngine;

public class ScaleSet1 : MonoBehaviourCustom
{

    // Use this for initialization
    void Start()
    {
        // Forces unit local scale at start, whatever it was before.
        transform.localScale = new Vector3(1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
