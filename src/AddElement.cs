/*
 * Creates elements on the canvas. A quick second left click over empty space, or a call from
 * AddLinkManager, instantiates the element prefab under the content, builds a blank Element record
 * and opens the element editor on it. Start must run first, because Update and mouseToPosition use
 * the content transform and the WindowDataManager it caches. Screen points are mapped into content
 * space using the window zoom, the global scale percentage and the content's scroll offset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AddElement : MonoBehaviourCustom
{
    private Transform contentTrans;
    private FitterScrollView contentFitter;
    private RectTransform contentRT;
    private RectTransform scalerRT;
    Transform scalerTrans;
    private WindowDataManager windowDataManager;
    private float scale;

    /// <summary>
    /// Seconds since the last left click. Starting at 1 keeps the first click from counting as a
    /// double click when doubleClickTime is under a second.
    /// </summary>
    private float lastButtonPressed = 1;

    // Start is called before the first frame update
    void Start()
    {
        contentTrans = transform.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content");
        contentFitter = contentTrans.GetComponent<FitterScrollView>();
        scalerTrans = transform.Find("Scroll View").Find("Viewport").Find("Scaler");
        contentRT = contentTrans.gameObject.GetComponent<RectTransform>();
        scalerRT = scalerTrans.gameObject.GetComponent<RectTransform>();
        windowDataManager = GetComponent<WindowDataManager>();
    }

    // Update is called once per frame
    void Update()
    {
        lastButtonPressed += Time.deltaTime;

        scale = windowDataManager.scale;

        if (Input.GetMouseButtonDown(0))
        {
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = Input.mousePosition;
            List<RaycastResult> raysastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointer, raysastResults);
            // A card is made only when a click comes within the double-click time of the last and
            // exactly one UI object lies under the pointer. Otherwise the timer restarts.
            if (lastButtonPressed < DataManager.doubleClickTime && raysastResults.Count == 1)
            {
                CreateElement(Input.mousePosition);
            }
            else
            {
                lastButtonPressed = 0;
            }
        }
    }

    public GameObject CreateElement(Vector2 screenPos)
    {
        Vector2 pos = mouseToPosition(screenPos);
        GameObject elementObj = Instantiate(DataManager.elementObj);
        // SetParent keeps the world position by default, so the anchored position and unit scale
        // are set afterwards in content space.
        elementObj.transform.SetParent(contentTrans);
        RectTransform elementRT = elementObj.GetComponent<RectTransform>();
        elementRT.anchoredPosition = pos;
        elementRT.localScale = new Vector2(1, 1);
        DataManager.elementEditorObj.SetActive(true);

        ElementEditorManager elementEditorManager = DataManager.elementEditorObj.GetComponent<ElementEditorManager>();

        Element newElement = NewElement(pos, elementRT.sizeDelta, elementObj);

        // Both receivers get the same Element instance, each through its own DelayFlameEnd
        // coroutine.
        StartCoroutine(DelayFlameEnd(() => { elementObj.GetComponent<ElementManager>().SetElement(newElement); }));

        StartCoroutine(DelayFlameEnd(() => { elementEditorManager.SetElement(newElement); }));

        return elementObj;
    }

    private Element NewElement(Vector2 pos, Vector2 size, GameObject targetObj)
    {
        // position is pos moved left by half the width and up by half the height: pos (200,-16)
        // with size (160,90) gives (120,29).
        return new Element()
        {
            targetObj = targetObj,
            title = "",
            body = "",
            position = pos + new Vector2(-size.x, size.y)/2,
            lists = new List<ListItem>(),
            command = "",
            result = "",
            enableReminder = false,
            reminderTime = System.DateTime.Now
        };
    }

    public Vector2 mouseToPosition(Vector2 mouse)
    {
        Vector2 pos = new Vector2();
        // Reads Input.mousePosition. With zoom 1, GlobalData.scale 100, screen height 1080 and
        // mouse (200,1000), x = 200 and y = (-80 + 64) / 1 = -16, before the content's scroll
        // offset is subtracted.
        pos.x = Input.mousePosition.x / scale / GlobalData.scale * 100;
        pos.y = ((-Screen.height + Input.mousePosition.y) / GlobalData.scale * 100 + 64)/ scale;
        pos -= contentRT.anchoredPosition;
        return pos;
    }
}
