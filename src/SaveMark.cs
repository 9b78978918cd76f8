using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While the mouse is over this object, shows both images each frame and colors the close image
/// with the BGColor entry.
/// </summary>
public class SaveMark : MonoBehaviour
{
    public Image unsaveImg;
    public Image closeImg;

    bool mouseOver;

    Toggle toggle;
    // Use this for initialization
    void Start()
    {
        toggle = GetComponent<Toggle>();
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing here hides the images again after the mouse leaves.
        if (mouseOver)
        {
            unsaveImg.enabled = true;
            closeImg.enabled = true;
            closeImg.color = DataManager.colorDict["BGColor"];
        }
    }
    void OnMouseEnter()
    {
        mouseOver = true;
    }
    void OnMouseExit()
    {
        mouseOver = false;
    }
}
