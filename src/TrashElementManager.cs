using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one row of the trash list: a checkbox, a highlight image and a title for a deleted
/// Element. Start looks up its parts and the shared trash list by fixed hierarchy paths, so
/// SetData, which uses them, must come after Start. Restore rebuilds the element in the content
/// area and removes the row, while Delete just drops it from the trash list. OnValueChange handles
/// clicks, Shift range selection and the single highlight through TrashAllSelect.
/// </summary>
public class TrashElementManager : MonoBehaviourCustom
{
    private Element element;
    private Transform contentTrans;
    private Text text;
    public Toggle toggle;
    private bool oldTglData = false;
    private Image image;
    private TrashData trashData;
    private bool mouseOver = false;
    private WindowDataManager windowDataManager;
    TrashAllSelect trashAllSelect;
    // Use this for initialization
    void Start()
    {
        toggle = transform.Find("Toggle").GetComponent<Toggle>();
        image = transform.Find("Image").GetComponent<Image>();
        text = transform.Find("TextMask").Find("Text").GetComponent<Text>();
        // TrashData and WindowDataManager are both looked up five parents up.
        trashData = transform.parent.parent.parent.parent.parent.gameObject.GetComponent<TrashData>();
        trashAllSelect = transform.parent.GetComponent<TrashAllSelect>();
        windowDataManager = transform.parent.parent.parent.parent.parent.GetComponent<WindowDataManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Restore()
    {
        GameObject restoreElement = Instantiate(DataManager.elementObj, contentTrans);
        RectTransform restoreRT = restoreElement.GetComponent<RectTransform>();
        // The element leaves the trash list right away, while its placement is deferred.
        trashData.trashElement.Remove(element);
        StartCoroutine(DelayFlameEnd(() => {
            // Places the element near the cursor, shifted by half its size times
            // windowDataManager.scale / GlobalData.scale * 100. At a ratio of 1, a 200x100 element
            // is offset 100 left and 50 up from the mouse.
            restoreElement.GetComponent<ElementManager>().SetElementAtPos(element,
                (Vector2)Input.mousePosition - new Vector2(restoreRT.sizeDelta.x, -restoreRT.sizeDelta.y) / 2 *
                windowDataManager.scale / GlobalData.scale * 100, false);
        }));
        // Destruction is deferred too, since destroying this object stops the coroutines it
        // started, including the placement.
        StartCoroutine(DelayFlameEnd(() => {
            Destroy(gameObject);
        }));
    }
    public void Delete()
    {
        trashData.trashElement.Remove(element);

        Destroy(gameObject);
    }
    public void SetData(Element inElement, Transform inContentTrans, string title)
    {
        toggle.isOn = false;
        element = inElement;
        contentTrans = inContentTrans;
        image.enabled = false;

        text.text = title;
    }
    public void OnValueChange()
    {
        // Only acts while the pointer is over this row, so toggles changed in code while the
        // pointer is elsewhere do nothing here.
        if (mouseOver)
        {
            try
            {
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    trashAllSelect.LineSelect(transform.GetSiblingIndex(), toggle.isOn);
                }
                // Clearing runs after the range fill, so only this row ends up highlighted, and it
                // becomes the next range anchor.
                trashAllSelect.DeSelect();
                trashAllSelect.lastSelect = transform.GetSiblingIndex();
                imageEnabled = true;
            }
            catch
            {
                Debug.Log(image);
            }
        }
    }
    public bool imageEnabled
    {
        set
        {
            try
            {
                image.enabled = value;
                oldTglData = value;
            }
            catch
            {

            }
        }
    }
    public void OnPointerEnter()
    {
        mouseOver = true;
    }
    public void OnPointerExit()
    {
        mouseOver = false;
    }
}
