/*
 * Keeps one element card on the canvas in step with its Element record and handles the mouse on
 * it. SetElementAtPos copies a record into the card's texts, list rows, calculator and reminder
 * footer, and GetElement writes the position and list rows back into that same record. In Update,
 * a left press over the card records the grab offset, holding the button drags the card and marks
 * the tab unsaved, and releasing it refreshes the content fitter; a quick second press opens the
 * editor. A right press over the card spawns a link and its following arrow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ElementManager : MonoBehaviourCustom {
    private GameObject titleObj;
    private GameObject bodyObj;
    private GameObject listObj;
    private GameObject calculatorObj;
    private Transform calculatorTrans;
    private Transform footerTrans;
    private Transform listsTrans;
    private Text title;
    private Text body;
    private Text command;
    private Text result;
    private Text reminderText;
    private Image reminderImage;
    /// <summary>
    /// Due time that the footer is checked against each frame and that NotiElementManager counts
    /// down from; it is set in SetElementAtPos.
    /// </summary>
    public DateTime reminderTime;
    private AddElement addElement;
    private FitterScrollView fitterScrollView;
    private RectTransform thisRT;
    private Element elementData;
    private float lastButtonPressed = 1;
    private bool overPointer;
    /// <summary>
    /// Offset from the pointer to the card's anchored position at press time; Vector2.zero means no
    /// drag is in progress.
    /// </summary>
    private Vector2 firstDiff;

    void Start()
    {
        thisRT = GetComponent<RectTransform>();
        titleObj = transform.Find("Title").gameObject;
        title = titleObj.GetComponent<Text>();
        bodyObj = transform.Find("Body").gameObject;
        body = bodyObj.GetComponent<Text>();
        calculatorTrans = transform.Find("Calculator");
        calculatorObj = calculatorTrans.gameObject;
        command = calculatorTrans.Find("Label").gameObject.GetComponent<Text>();
        result = calculatorTrans.Find("Result").gameObject.GetComponent<Text>();
        listsTrans = transform.Find("List");
        listObj = listsTrans.gameObject;
        footerTrans = transform.Find("Reminder");
        // The AddElement holder sits five levels up, the same object whose WindowDataManager
        // Update and SetElementAtPos reach.
        addElement = transform.parent.parent.parent.parent.parent.gameObject.GetComponent<AddElement>();
        reminderText = footerTrans.Find("Text").gameObject.GetComponent<Text>();
        reminderImage = footerTrans.Find("Image").gameObject.GetComponent<Image>();

        fitterScrollView = transform.parent.gameObject.GetComponent<FitterScrollView>();

        // Only a card that has not yet received data from SetElement gets a blank record here.
        if (elementData == null)
        {
            elementData = NewElement(thisRT.anchoredPosition, thisRT.sizeDelta);
        }

    }

    private Element NewElement(Vector2 pos, Vector2 size)
    {
        return new Element()
        {
            title = "",
            body = "",
            position = pos + new Vector2(-size.x, size.y) / 2,
            lists = new List<ListItem>(),
            command = "",
            result = "",
            enableReminder = false,
            reminderTime = System.DateTime.Now
        };
    }

    // Update is called once per frame
    void Update()
    {
        lastButtonPressed += Time.deltaTime;

        if (Input.GetMouseButtonDown(0) && overPointer)
        {
            // Both terms are in content space through mouseToPosition, so adding firstDiff while
            // dragging keeps the card under the same point of the pointer.
            firstDiff = thisRT.anchoredPosition - addElement.mouseToPosition(Input.mousePosition);

            if (lastButtonPressed < DataManager.doubleClickTime)
            {
                DataManager.elementEditorObj.SetActive(true);
                StartCoroutine(DelayFlameEnd(() => { DataManager.elementEditorObj.GetComponent<ElementEditorManager>().SetElement(GetElement()); }));
            }
            // The timer resets on every press, so a third quick press opens the editor again.
            lastButtonPressed = 0;
        }else if(Input.GetMouseButton(0) && firstDiff != Vector2.zero)
        {
            transform.parent.parent.parent.parent.parent.GetComponent<WindowDataManager>().tabDataManager.saved = false;
            thisRT.anchoredPosition = addElement.mouseToPosition(Input.mousePosition) + firstDiff;
        }else if(Input.GetMouseButtonUp(0) && firstDiff != Vector2.zero)
        {
            firstDiff = Vector2.zero;
            fitterScrollView.UpdateSize();
        }

        // The warning colours apply only while the footer is shown and the time has passed. The
        // normal colours are read inside try, so a failure there is logged rather than thrown.
        if (footerTrans.gameObject.activeSelf && this.reminderTime < System.DateTime.Now)
        {
            reminderText.color = DataManager.colorDict["warningColor"];
            reminderImage.color = DataManager.colorDict["warningColor"];
        }
        else
        {
            try
            {
                reminderText.color = DataManager.colorDict["textColor"];
                reminderImage.color = DataManager.colorDict["accentColor"];
            }
            catch
            {
                Debug.Log("ElementmanagerError");
            }
        }

        if (Input.GetMouseButtonDown(1) && overPointer)
        {
            Transform parentTrans = transform.parent;
            GameObject line = Instantiate(DataManager.linkObj, parentTrans);
            GameObject lineArrow = Instantiate(DataManager.addLinkObj, parentTrans);
            // Sibling index 0 puts the line first among the content's children, so it is drawn
            // behind the cards.
            line.transform.SetSiblingIndex(0);
            LinkManager lineManager = line.GetComponent<LinkManager>();
            AddLinkManager addLineManager = lineArrow.GetComponent<AddLinkManager>();
            lineManager.target1 = gameObject.GetComponent<RectTransform>();
            // The arrow stands in as target2 until AddLinkManager swaps in the real element on
            // release.
            lineManager.target2 = lineArrow.GetComponent<RectTransform>();
            addLineManager.linkManager = lineManager;
        }
    }

    public Element GetElement()
    {
        // The stored record itself is updated and returned, so callers share it with this card.
        Element element = elementData;

        element.targetObj = gameObject;

        try
        {
            element.position = thisRT.anchoredPosition;
        }catch {
            Debug.Log("Error ThisRT is:" + thisRT);
        }

        // List rows are rebuilt from the current UI children, so toggle changes made on the card
        // are kept.
        element.lists = new List<ListItem>();
        foreach (Transform item in listsTrans)
        {
            ListItem li = new ListItem();
            li.title = item.Find("Label").gameObject.GetComponent<Text>().text;
            li.check = item.Find("Toggle").gameObject.GetComponent<Toggle>().isOn;
            Debug.Log("Boxing:" + li.title);
            element.lists.Add(li);
        }

        return element;
    }

    public void SetElement(Element element)
    {
        SetElementAtPos(element, element.position, true);
    }

    public void SetElementAtPos(Element element, Vector2 pos, bool anchordPos)
    {
        transform.parent.parent.parent.parent.parent.GetComponent<WindowDataManager>().tabDataManager.saved = false;

        elementData = element;
        
        title.text = element.title;
        titleObj.SetActive(element.title != "");
        body.text = element.body;
        bodyObj.SetActive(element.body != "");

        if (anchordPos)
        {
            thisRT.anchoredPosition = pos;
        }else
        {
            thisRT.position = pos;
        }

        List<UIListItem> ulis = new List<UIListItem>();
        foreach (Transform item in listsTrans)
        {
            // Destroy takes effect after the current update, so the old rows still count in
            // childCount below: with two old rows, the first new row is named ListItem2.
            Destroy(item.gameObject);
        }
        foreach(ListItem li in element.lists)
        {
            UIListItem uli = new UIListItem();
            GameObject item = Instantiate(DataManager.uiListItemObj, listsTrans);
            uli.title = item.transform.Find("Label").gameObject.GetComponent<Text>();
            uli.check = item.transform.Find("Toggle").GetComponent<Toggle>();
            uli.title.text = li.title;
            uli.check.isOn = li.check;
            item.transform.SetSiblingIndex(listsTrans.transform.childCount - 1);
            item.name = "ListItem" + (listsTrans.childCount - 1);
            ulis.Add(uli);
        }
        listObj.SetActive(element.lists.Count != 0);
        command.text = element.command;
        calculatorObj.SetActive(command.text != "");
        result.text = element.result;
        footerTrans.gameObject.SetActive(element.enableReminder);
        reminderText.text = element.reminder;
        // A reminder string that DateTime.TryParse accepts takes priority; otherwise the record's
        // reminderTime is used.
        if (!System.DateTime.TryParse(element.reminder, out reminderTime))
        {
            reminderTime = element.reminderTime;
        }
        UnityEngine.UI.LayoutRebuilder.MarkLayoutForRebuild(thisRT);
        StartCoroutine(DelayFlameEnd(() => {UnityEngine.UI.LayoutRebuilder.MarkLayoutForRebuild(thisRT);}));
    }

    public void MouseEnter()
    {
        overPointer = true;
    }

    public void MouseExit()
    {
        overPointer = false;
    }

    private void Edit()
    {
    }

    /// <summary>
    /// position, sizeDelta and titleStr read the live card, not the Element record.
    /// </summary>
    public Vector2 position
    {
        get { return thisRT.anchoredPosition; }
    }

    public Vector2 sizeDelta
    {
        get { return thisRT.sizeDelta; }
    }

    public string titleStr
    {
        get { return title.text; }
    }
}
