using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies selection actions to every trash row under this object; each child must carry a
/// TrashElementManager.
/// </summary>
public class TrashAllSelect : MonoBehaviour
{
    public Toggle toggle;
    public int lastSelect;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Select()
    {
        foreach (Transform child in transform)
        {
            // Copies the master toggle's state to every row.
            child.gameObject.GetComponent<TrashElementManager>().toggle.isOn
            = toggle.isOn;
        }
    }
    public void DeSelect()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.GetComponent<TrashElementManager>().imageEnabled = false;
        }
    }
    /// <summary>
    /// Sets the inclusive run between the last selected row and end, in either order: lastSelect 5
    /// and end 2 change indices 2 through 5.
    /// </summary>
    public void LineSelect(int end, bool value)
    {
        int st, en;
        if (lastSelect < end)
        {
            st = lastSelect;
            en = end;
        }
        else
        {
            st = end;
            en = lastSelect;
        }
        Debug.Log("LineSelect:" + st + "To" + en);
        int index = 0;
        foreach (Transform child in transform)
        {
            if (st <= index && index <= en)
            {
                Debug.Log("Change" + index);
                child.gameObject.GetComponent<TrashElementManager>().toggle.isOn =
value;
            }
            index++;
        }
    }
}
