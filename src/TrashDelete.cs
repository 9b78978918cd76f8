using UnityEngine;

public class TrashDelete : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Deletes every row whose toggle is on; every child must carry a TrashElementManager.
    /// </summary>
    public void Delete()
    {
        foreach (Transform child in transform)
        {
            TrashElementManager tcm = child.gameObject.GetComponent<TrashElementManager>();
            if (tcm.toggle.isOn)
            {
                tcm.Delete();
            }
        }
    }
}
