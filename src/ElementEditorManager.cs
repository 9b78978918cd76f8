/*
 * Edits one mind-map element in a form. SetElement copies an Element's title, body, checklist
 * items, calculator command and reminder into the input fields and their IFUndo histories, and it
 * remembers which scene object the element belongs to. GetElement reads the form back into a fresh
 * Element. Complete writes that Element to the target's ElementManager, Cancel closes without
 * writing, and ifTargetDestroy asks for confirmation before moving the element to trash and
 * destroying the target. Elements left empty are destroyed instead of kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ElementEditorManager : MonoBehaviourCustom {
    public GameObject editorListItemObj;

    /// <summary>
    /// pos and targetObj pass from SetElement to GetElement unchanged, since the form has no field
    /// for them.
    /// </summary>
    private Vector2 pos;
    private Element element;

    private GameObject targetObj;

    private Transform contentTrans;
    private InputField titleIF;
    private IFUndo titleIFUndo;
    private InputField bodyIF;
    private IFUndo bodyIFUndo;
    private Transform listsTrans;
    private Transform footerTrans;
    private InputField commandIF;
    private IFUndo commandIFUndo;
    private Text resultText;
    private Toggle reminderEnableTGL;
    private InputField reminderIF;
    private IFUndo reminderIFUndo;
    private Image reminderIFIMG;

    private DateTime reminderTime;

    /// <summary>
    /// Holds the element as it was when the editor opened; Cancel checks this rather than the
    /// current form.
    /// </summary>
    private Element elementData;

    // Start is called before the first frame update
    void Start () {
        if(editorListItemObj == null)
        {
            Debug.Log("InspectorNotSet;" + this.gameObject);
        }

        contentTrans = transform.Find("Form").Find("Scroll View").Find("Viewport").Find("Content");
        titleIF = contentTrans.Find("Title").GetComponent<InputField>();
        titleIFUndo = contentTrans.Find("Title").GetComponent<IFUndo>();
        bodyIF = contentTrans.Find("Body").GetComponent<InputField>();
        bodyIFUndo = contentTrans.Find("Body").GetComponent<IFUndo>();
        listsTrans = contentTrans.Find("List");
        commandIF = contentTrans.Find("Calculator").Find("Command").gameObject.GetComponent<InputField>();
        commandIFUndo = contentTrans.Find("Calculator").Find("Command").gameObject.GetComponent<IFUndo>();
        resultText = contentTrans.Find("Calculator").Find("Result").gameObject.GetComponent<Text>();
        footerTrans = contentTrans.Find("Footer");
        reminderEnableTGL = footerTrans.Find("ReminderEnable").gameObject.GetComponent<Toggle>();
        reminderIF = footerTrans.Find("SetTime").gameObject.GetComponent<InputField>();
        reminderIFUndo = footerTrans.Find("SetTime").gameObject.GetComponent<IFUndo>();
        reminderIFIMG = footerTrans.Find("SetTime").gameObject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SetElement(Element element)
    {
        elementData = element;

        pos = element.position;
        targetObj = element.targetObj;
        titleIFUndo.SetData(element.titleUndoData);
        titleIF.text = element.title;

        bodyIFUndo.SetData(element.bodyUndoData);
        bodyIF.text = element.body;


        // Removes the previous element's list rows but keeps the ListAdd row.
        foreach(Transform childListItem in listsTrans)
        {
            if(childListItem.gameObject.name!="ListAdd")
            { 
            Destroy(childListItem.gameObject);
            }
        }
        //listsの設定;
        foreach (ListItem lis in element.lists)
        {
            //生成（親設定とその他設定(name,siblingindex)）;
            Debug.Log("Opening" + lis.title);
            GameObject listItemObj = Instantiate(editorListItemObj, listsTrans);
            EditorListItem editorListItem = new EditorListItem();
            // Instantiate appends the item as the last child, so childCount-2 moves it just before
            // ListAdd. With only ListAdd present this gives index 0 and the name ListItem0. Rows
            // destroyed above still count here, because Unity destroys objects at the end of the
            // frame.
            listItemObj.transform.SetSiblingIndex(listsTrans.childCount-2);
            listItemObj.name = "ListItem"+(listsTrans.childCount-2);

            editorListItem.titleIF = listItemObj.transform.Find("ListTitle").GetComponent<InputField>();
            editorListItem.titleIFUndo = listItemObj.transform.Find("ListTitle").GetComponent<IFUndo>();
            editorListItem.checkToggle = listItemObj.transform.Find("Toggle").GetComponent<Toggle>();


            editorListItem.titleIF.text = lis.title;
            Debug.Log("ListUndoData:" + lis.titleUndoData);
            // Each iteration's lambda captures its own lis and editorListItem, so every row gets
            // its own undo data when the deferred call runs.
            StartCoroutine(DelayFlameEnd(()=> {
                editorListItem.titleIFUndo.SetData(lis.titleUndoData);
            }));

            editorListItem.checkToggle.isOn = lis.check;
        }

        commandIFUndo.SetData(element.commandUndoData);
        commandIF.text = element.command;

        reminderEnableTGL.isOn = element.enableReminder;
        reminderIFUndo.SetData(element.reminderUndoData);
        reminderIF.text = element.reminder;

        reminderTime = element.reminderTime;
        // Validates the loaded reminder text and tints the field; an exception there, such as a
        // missing color key, is only logged.
        try
        {
            OnReminderChangeEnd();
        } 
        catch
        {
            Debug.Log("ReminderTimeChangeError");
        }
    }

    public Element GetElement()
    {
        Element element = new Element();

        element.targetObj = targetObj;
        element.title = titleIF.text;
        element.titleUndoData = titleIFUndo.GetData();
        element.body = bodyIF.text;
        element.bodyUndoData = bodyIFUndo.GetData();

        element.lists = new List<ListItem>();
        // Rows are read in sibling order, so the saved list keeps the on-screen order.
        foreach(Transform child in listsTrans)
        {
            if (child.gameObject.name != "ListAdd")
            {
    
                
                ListItem listItem = new ListItem();

                listItem.title = child.Find("ListTitle").gameObject.GetComponent<InputField>().text;
                listItem.titleUndoData = child.Find("ListTitle").gameObject.GetComponent<IFUndo>().GetData();
                listItem.check = child.Find("Toggle").gameObject.GetComponent<Toggle>().isOn;
                Debug.Log("ListUndoData:" + listItem.titleUndoData);
                element.lists.Add(listItem);
            }
        }

        element.command = commandIF.text;
        element.commandUndoData = commandIFUndo.GetData();
        // The calculator result is stored as the displayed text, not recomputed.
        element.result = resultText.text;

        element.enableReminder = reminderEnableTGL.isOn;
        element.reminder = reminderIF.text;
        element.reminderUndoData = reminderIFUndo.GetData();
        element.reminderTime = reminderTime;

        element.position = pos;

        return element;
    }

    public void Complete()
    {
        Element element = GetElement();
         
        // An element with no title, body, list items or command is not kept; the target object is
        // destroyed instead of updated.
        if(element.title==""&& element.body == "" && element.lists.Count == 0 && element.command == "")
        {
           
            targetDestroy();
            return;
        }
        
        gameObject.SetActive(false);
        
        targetObj.GetComponent<ElementManager>().SetElement(element);
        
        // Afterwards the content object that holds the target is asked to refit its size.
        targetObj.transform.parent.GetComponent<FitterScrollView>().LateUpdateSize(1);
        
    }

    public void Cancel()
    {
        // This tests the element as it was opened, not as edited, so an element that was empty
        // when opened is discarded on cancel even if text was typed into it.
        if (elementData.title == "" && elementData.body == "" && elementData.lists.Count == 0 && elementData.command == "")
        {
            targetDestroy();
        }
        gameObject.SetActive(false);
    }

    public void ifTargetDestroy()
    {
        // The dialog is activated first and SetData2 is deferred, so the dialog's Start has found
        // its buttons before SetData2 uses them.
        DataManager.confilmationWindowObj.SetActive(true);

        StartCoroutine(DelayFlameEnd(()=> {
            DataManager.confilmationWindowObj.GetComponent<ConfilmationManager>().SetData2("本当に削除しますか？", () =>{
                gameObject.SetActive(false);

                // The trash list lives on the TrashData component five parents above the target; a
                // snapshot of the form is added to it before the target is destroyed.
                TrashData trashData=targetObj.transform.parent.parent.parent.parent.parent.GetComponent<TrashData>();

                trashData.trashElement.Add(GetElement());

                Destroy(targetObj);
            }, () => {
            });
        }));
    }

    public void targetDestroy()
    {
        gameObject.SetActive(false);
        Destroy(targetObj);
    }

    public void OnReminderChangeEnd()
    {
        Color orglElementColor = DataManager.colorDict["elementColor"];
        Color orglWarning = DataManager.colorDict["warningColor"];

        // Both tints keep the palette's RGB values but use alpha 0.3.
        Color warning = new Color(orglWarning.r, orglWarning.g, orglWarning.b, 0.3f);
        Color elementColor = new Color(orglElementColor.r, orglElementColor.g, orglElementColor.b, 0.3f);

        // TryParse accepts any format DateTime understands. If parsing fails, or the time is in
        // the past, the reminder falls back to now, the text is rewritten with the full date/time
        // pattern F, and the field gets the warning tint.
        if (!DateTime.TryParse(reminderIF.text,out reminderTime))
        {
            reminderTime = DateTime.Now;
            reminderIF.text = DateTime.Now.ToString("F");
            reminderIFIMG.color = warning;
            return;
        }

        if (reminderTime < DateTime.Now)
        {
            reminderTime = DateTime.Now;
            reminderIF.text = DateTime.Now.ToString("F");
            reminderIFIMG.color = warning;
            return;
        }

        // A valid future time gets the normal element tint, which clears any earlier warning.
        reminderIFIMG.color = elementColor;

    }
}
