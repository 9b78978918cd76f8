/*
 * Sets the tab's close-area icons each frame. While hovered, it shows the close mark over an
 * enlarged Unsave backdrop. Otherwise a saved tab shows only the close mark, and an unsaved tab
 * shows only an inset Unsave dot. Colours come from DataManager.colorDict, and the saved flag
 * comes from the parent's TabDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabButtonCustom : MonoBehaviour
{
    Button button;
    RectTransform unsaveRT;
    Image unsaveImg;
    Image closeImg;
    bool onMouse = false;
    TabDataManager tabDataManager;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
        unsaveImg = transform.Find("Unsave").gameObject.GetComponent<Image>();
        unsaveRT = transform.Find("Unsave").gameObject.GetComponent<RectTransform>();
        closeImg = transform.Find("Unsave").Find("Close").gameObject.GetComponent<Image>();
        tabDataManager = transform.parent.GetComponent<TabDataManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (onMouse)
        {
            unsaveImg.enabled = true;
            // Offsets of -2 and 2 extend the Unsave rect 2 units past its parent on every side;
            // the unsaved branch uses 1 and -1 to inset it by 1.
            unsaveRT.offsetMin = new Vector2(-2, -2);
            unsaveRT.offsetMax = new Vector2(2, 2);
            closeImg.enabled = true;
            unsaveImg.color = DataManager.colorDict["iconColor"];
            closeImg.color = DataManager.colorDict["baseColor"];
        }
        else
        {
            try
            {
                unsaveImg.color = DataManager.colorDict["iconColor"];
                closeImg.color = DataManager.colorDict["iconColor"];
            }
            catch { }
            if (tabDataManager.saved)
            {
                unsaveImg.enabled = false;
                closeImg.enabled = true;
            }
            else
            {
                unsaveImg.enabled = true;
                unsaveRT.offsetMin = new Vector2(1, 1);
                unsaveRT.offsetMax = new Vector2(-1, -1);
                closeImg.enabled = false;
            }
        }
    }

    public void OnMouseEnter()
    {
        onMouse = true;
    }

    public void OnMouseExit()
    {
        onMouse = false;
    }
}
