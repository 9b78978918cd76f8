/*
 * Builds the whole scene from code, then hands control to the command loop: Main calls Build,
 * which gives BuildObjects to Engine.Load, and then calls Host.Run with standard input and output.
 * BuildObjects makes the root managers, the camera and the event system. It also makes a Canvas
 * holding the tab bar, the start window and four editor dialogs, which are hidden once built. Last
 * comes an inactive Prefabs root, whose templates are stored in DataManager fields along with its
 * tuning numbers. Each small helper creates one GameObject under a parent, adds the components for
 * one kind of widget and attaches its listeners.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: builds the main scene and its prefabs in code, as the Unity scene would hold them,
/// then runs the frames on the commands typed on standard input.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Build runs first so that the objects exist before Host.Run begins on the commands.
    /// </summary>
    static void Main()
    {
        Build();
        Host.Run(Console.In, Console.Out);
    }

    public static void Build()
    {
        Engine.Load(BuildObjects);
    }

    /// <summary>
    /// Every UI object is created here. A null parent leaves the object at the root. Width and
    /// height default to 0, so most objects start as zero-size rects. The size is set on the
    /// RectTransform the new GameObject already carries, since none is added here.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float width = 0, float height = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Adds an Image tinted through ImageColor by a color key such as "baseColor". It returns the
    /// same object so the call can wrap a Make call.
    /// </summary>
    static GameObject Colored(GameObject go, string colorCode)
    {
        go.AddComponent<Image>();
        go.AddComponent<ImageColor>().colorCode = colorCode;
        return go;
    }

    static Button MakeButton(string name, GameObject parent, UnityAction action)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// Each field gets an IFUndo whose SaveUndo runs on every change, unless undo is false, as for
    /// the path, file-name, search and VirInputField fields. Listeners that callers add later run
    /// after SaveUndo.
    /// </summary>
    static InputField MakeField(string name, GameObject parent, bool undo = true)
    {
        InputField field = Make(name, parent).AddComponent<InputField>();
        if (undo)
        {
            field.onValueChanged.AddListener(field.gameObject.AddComponent<IFUndo>().SaveUndo);
        }
        return field;
    }

    /// <summary>
    /// All labels share the "textColor" key through TextColor.
    /// </summary>
    static Text MakeText(string name, GameObject parent)
    {
        Text text = Make(name, parent).AddComponent<Text>();
        text.gameObject.AddComponent<TextColor>().colorCode = "textColor";
        return text;
    }

    /// <summary>
    /// A list row 30 high, with an Image for the pointer to be over.
    /// </summary>
    static GameObject Row(string name, GameObject parent, float width)
    {
        GameObject row = Make(name, parent, width, 30);
        row.AddComponent<Image>();
        return row;
    }

    /// <summary>
    /// Adds two separate EventTriggerCustom components, one with triggerType "enter" and one with
    /// "exit". Each holds its own UnityEvent with one listener.
    /// </summary>
    static void Trigger(GameObject go, UnityAction enter, UnityAction exit)
    {
        EventTriggerCustom enterTrigger = go.AddComponent<EventTriggerCustom>();
        enterTrigger.triggerType = "enter";
        enterTrigger.action = new UnityEvent();
        enterTrigger.action.AddListener(enter);
        EventTriggerCustom exitTrigger = go.AddComponent<EventTriggerCustom>();
        exitTrigger.triggerType = "exit";
        exitTrigger.action = new UnityEvent();
        exitTrigger.action.AddListener(exit);
    }

    /// <summary>
    /// Nests each name under the previous one and returns the deepest object. Path(scrollView,
    /// "Viewport", "Content") makes scrollView/Viewport/Content and returns Content; with no names
    /// it returns parent itself.
    /// </summary>
    static GameObject Path(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            parent = Make(name, parent);
        }
        return parent;
    }

    /// <summary>
    /// A 1280 by 720 backdrop, the same 1280 width as the tab bar, tinted by the "coverScreenColor"
    /// key through ImageTransColor. Each dialog adds it before its Form, so it is the Form's
    /// earlier sibling.
    /// </summary>
    static void Cover(GameObject parent)
    {
        GameObject cover = Make("Cover", parent, 1280, 720);
        cover.AddComponent<Image>();
        cover.AddComponent<ImageTransColor>().colorCode = "coverScreenColor";
    }

    /// <summary>
    /// Order matters where later objects need earlier ones. tabAdd and each manager exist before
    /// their buttons are wired. The list-item prefab is built only after the element editor, so
    /// addList.listItem and editorListItemObj are filled in near the end.
    /// </summary>
    static void BuildObjects()
    {
        // MainManagers holds both DataManager and ApkExit. DataManager receives every prefab and
        // tuning value assigned below.
        DataManager dataManager = Make("MainManagers", null).AddComponent<DataManager>();
        dataManager.gameObject.AddComponent<ApkExit>();
        Make("Main Camera", null).AddComponent<Camera>().gameObject.AddComponent<BGColor>();
        Make("EventSystem", null).AddComponent<EventSystem>();

        GameObject canvas = Make("Canvas", null);
        canvas.AddComponent<CanvasScaler>();
        GameObject topTab = Make("TopTab", canvas, 1280, 60);
        ToggleGroup topTabGroup = topTab.AddComponent<ToggleGroup>();
        TabAdd tabAdd = topTab.AddComponent<TabAdd>();
        topTab.AddComponent<TabWidth>();
        topTab.AddComponent<TabName>();
        topTab.AddComponent<HorizontalLayoutGroup>();
        // AddTab is a toggle in the tab bar's ToggleGroup and starts on. Its AddTab component is
        // linked to the Start window just below.
        GameObject addTabObj = Make("AddTab", topTab);
        addTabObj.AddComponent<Image>();
        Toggle addTabToggle = addTabObj.AddComponent<Toggle>();
        addTabToggle.group = topTabGroup;
        addTabToggle.isOn = true;
        AddTab addTab = addTabObj.AddComponent<AddTab>();
        addTabToggle.onValueChanged.AddListener(addTab.OnValueChange);

        GameObject windows = Make("Windows", canvas);
        GameObject start = Colored(Make("Start", windows), "baseColor");
        addTab.window = start;
        OpenNewWindow openNewWindow = start.AddComponent<OpenNewWindow>();
        openNewWindow.tabAdd = tabAdd;
        // The start window's three buttons call into the tab bar's TabAdd and into OpenNewWindow,
        // which holds the same TabAdd.
        MakeButton("NewMindMap", start, tabAdd.AddMindMapC);
        MakeButton("NewMemo", start, tabAdd.AddMemoC);
        MakeButton("Open", start, openNewWindow.Open);

        GameObject editorWindows = Make("EditorWindows", canvas);
        // Confirmation dialog. Its YES, NO and CANCEL buttons sit in ButtonContent inside the
        // Form, and all of them report to ConfilmationManager on the dialog root.
        GameObject confilmation = Make("ComfilmationWindow", editorWindows);
        Cover(confilmation);
        ConfilmationManager confilmationManager = confilmation.AddComponent<ConfilmationManager>();
        GameObject confilmationForm = Make("Form", confilmation);
        MakeText("Text", confilmationForm);
        GameObject buttonContent = Make("ButtonContent", confilmationForm);
        MakeButton("YESButton", buttonContent, confilmationManager.YES);
        MakeButton("NOButton", buttonContent, confilmationManager.NO);
        MakeButton("CancelButton", buttonContent, confilmationManager.CANCEL);

        GameObject elementEditor = Make("ElementEditor", editorWindows);
        Cover(elementEditor);
        ElementEditorManager elementEditorManager = elementEditor.AddComponent<ElementEditorManager>();
        GameObject form = Make("Form", elementEditor);
        form.AddComponent<WindowFit>();
        // OfsetHeight gets the Content rect as fromRT and the Form rect as targetRT, with changeY
        // set. fromRT is filled in only after Path has created Content.
        OfsetHeight ofsetHeight = form.AddComponent<OfsetHeight>();
        GameObject scrollView = Make("Scroll View", form);
        scrollView.AddComponent<ScrollRect>();
        scrollView.AddComponent<SliderHandleColor>();
        GameObject content = Path(scrollView, "Viewport", "Content");
        ofsetHeight.fromRT = content.GetComponent<RectTransform>();
        ofsetHeight.targetRT = form.GetComponent<RectTransform>();
        ofsetHeight.changeY = true;
        MakeField("Title", content);
        InputField body = MakeField("Body", content);
        // The Body field gets a FitHeightIF with lineHeight 20, aimed at its own rect. Its
        // TextUpdate runs on each change, after SaveUndo.
        FitHeightIF bodyFit = body.gameObject.AddComponent<FitHeightIF>();
        bodyFit.lineHeight = 20;
        bodyFit.targetRT = bodyFit.GetComponent<RectTransform>();
        body.onValueChanged.AddListener(bodyFit.TextUpdate);
        // The ListAdd button is a child of the List object it adds items to. listItem stays unset
        // until the prefabs are built.
        AddList addList = Make("List", content).AddComponent<AddList>();
        addList.gameObject.AddComponent<VerticalLayoutGroup>();
        MakeButton("ListAdd", addList.gameObject, addList.AddListItem);
        GameObject calculator = Make("Calculator", content);
        calculator.AddComponent<EditorCalculator>();
        MakeField("Command", calculator);
        MakeText("Result", calculator);
        GameObject footer = Make("Footer", content);
        Make("ReminderEnable", footer).AddComponent<Toggle>();
        InputField setTime = MakeField("SetTime", footer);
        setTime.gameObject.AddComponent<Image>();
        // Only the end of editing in SetTime reaches ElementEditorManager. The field still keeps
        // the undo listener from MakeField.
        setTime.onEndEdit.AddListener(elementEditorManager.OnReminderChangeEnd);
        // The scrollbar chain is a sibling of Viewport under the same Scroll View, with an Image
        // on its Handle.
        Path(scrollView, "Scrollbar Vertical", "Sliding Area", "Handle").AddComponent<Image>();
        MakeButton("Complete", form, elementEditorManager.Complete);
        MakeButton("Cancel", form, elementEditorManager.Cancel);
        MakeButton("Delete", form, elementEditorManager.ifTargetDestroy);

        GameObject settingEditor = Make("SettingEditor", editorWindows);
        Cover(settingEditor);
        SettingEditorManager settingEditorManager = settingEditor.AddComponent<SettingEditorManager>();
        GameObject settingForm = Make("Form", settingEditor);
        GameObject settingContent = Path(settingForm, "Scroll View", "Viewport", "Content");
        MakeField("IF", Make("SavePath", settingContent), false);
        MakeField("IF", Make("FileName", settingContent), false);
        // Each tuple is a row name followed by the slider's minimum and maximum, e.g. Scale runs
        // from 50 to 200. On every change, SliderShowValue shows the value as an integer in the
        // row's Value text.
        foreach (var range in new[] { Tuple.Create("Scale", 50, 200), Tuple.Create("LineWidth", 1, 30), Tuple.Create("MoveSpeed", 10, 200), Tuple.Create("Scroll", 1, 100) })
        {
            GameObject row = Make(range.Item1, settingContent);
            Slider slider = Make("Slider", row).AddComponent<Slider>();
            slider.minValue = range.Item2;
            slider.maxValue = range.Item3;
            SliderShowValue showValue = slider.gameObject.AddComponent<SliderShowValue>();
            showValue.IsInt = true;
            showValue.targetText = MakeText("Value", row);
            slider.onValueChanged.AddListener(showValue.OnValueChange);
        }
        foreach (string name in new[] { "Theme", "LineStyle", "PathSelect" })
        {
            // The Theme, LineStyle and PathSelect rows each hold one Dropdown, with no options set
            // here.
            Make("Dropdown", Make(name, settingContent)).AddComponent<Dropdown>();
        }
        MakeButton("OK", settingForm, settingEditorManager.OK);
        MakeButton("Apply", settingForm, settingEditorManager.Appry);
        MakeButton("Cancel", settingForm, settingEditorManager.Cancel);

        GameObject pathEditor = Make("PathEditor", editorWindows);
        Cover(pathEditor);
        PathEditorManager pathEditorManager = pathEditor.AddComponent<PathEditorManager>();
        GameObject pathForm = Make("Form", pathEditor);
        MakeField("FilePath", pathForm, false);
        MakeField("FileName", pathForm, false);
        MakeText("Text", pathForm);
        MakeButton("OK", pathForm, pathEditorManager.OK);
        MakeButton("Cancel", pathForm, pathEditorManager.Cancel);
        // Each of the four dialogs is hidden only after all of its children have been attached.
        foreach (Transform editor in editorWindows.transform)
        {
            editor.gameObject.SetActive(false);
        }

        // Prefabs is an inactive root, so every template under it has activeInHierarchy false.
        // GameObject.Find skips them, and StartCoroutine on their scripts refuses to start.
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        dataManager.inTabObj = BuildTab(prefabs);
        dataManager.inMindmapWindowObj = BuildMindmapWindow(prefabs);
        dataManager.inMemoWindowObj = BuildMemoWindow(prefabs);
        // The EditorListItem template returned here is shared by the element editor and the
        // AddList of its List.
        GameObject editorListItem = BuildCards(prefabs, dataManager);
        elementEditorManager.editorListItemObj = editorListItem;
        addList.listItem = editorListItem;

        // For tab widths, the minimum 60 and the maximum 200 bracket the limit of 100, and the
        // maximum matches the 200 width of the Tab prefab.
        dataManager.inLimitTabWidth = 100;
        dataManager.inTabMargin = 60;
        dataManager.inMaxTabWidth = 200;
        dataManager.inMinTabWidth = 60;
        dataManager.inTabExpandCountDown = 0.5f;
        dataManager.inNodePositionOfset = 20;
        dataManager.inDoubleClickTime = 0.3f;
        dataManager.inLongPressTime = 0.5f;
        dataManager.inWarpSpeed = 0.001f;
        dataManager.inMaxWarpTime = 0.5f;
        dataManager.inMindmapSprite = new Sprite() { name = "blank" };
        dataManager.inMemoSprite = new Sprite() { name = "blank" };
    }

    /// <summary>
    /// Tab template. Its Toggle runs TabDataManager, TabShowDeleteButton and ToggleColor on each
    /// change, in that order; ToggleColor shows "baseColor" when on and "accentColor" when off.
    /// Hovering drives a SiblingChanger to the left with lastLimit 1. The close button, with its
    /// own hover trigger and its Unsave and Close images, calls TabDelete.Delete. The Toggle is not
    /// put in the tab bar's group here.
    /// </summary>
    static GameObject BuildTab(GameObject prefabs)
    {
        GameObject tab = Make("Tab", prefabs, 200, 60);
        tab.AddComponent<Image>();
        Toggle toggle = tab.AddComponent<Toggle>();
        TabDataManager tabDataManager = tab.AddComponent<TabDataManager>();
        TabDelete tabDelete = tab.AddComponent<TabDelete>();
        TabShowDeleteButton showDeleteButton = tab.AddComponent<TabShowDeleteButton>();
        ToggleColor toggleColor = tab.AddComponent<ToggleColor>();
        toggleColor.targetTgl = toggle;
        toggleColor.onColor = "baseColor";
        toggleColor.offColor = "accentColor";
        toggle.onValueChanged.AddListener(tabDataManager.OnValueChange);
        toggle.onValueChanged.AddListener(showDeleteButton.ToggleChange);
        toggle.onValueChanged.AddListener(toggleColor.OnValueChange);
        SiblingChanger siblingChanger = tab.AddComponent<SiblingChanger>();
        siblingChanger.direction = SiblingChanger.Direction.left;
        siblingChanger.lastLimit = 1;
        Trigger(tab, siblingChanger.OnMouseEnter, siblingChanger.OnMouseExit);
        GameObject mask = Make("maskObj", tab);
        MakeText("Label", mask);
        Make("Image", mask).AddComponent<Image>();
        Button closeButton = MakeButton("closeButton", tab, tabDelete.Delete);
        TabButtonCustom buttonCustom = closeButton.gameObject.AddComponent<TabButtonCustom>();
        Trigger(closeButton.gameObject, buttonCustom.OnMouseEnter, buttonCustom.OnMouseExit);
        GameObject unsave = Make("Unsave", closeButton.gameObject);
        unsave.AddComponent<Image>();
        Make("Close", unsave).AddComponent<Image>();
        return tab;
    }

    /// <summary>
    /// Mind map window template: a zoomable scroll view whose Content holds the saving, .mmsd
    /// opening and scroll helpers, plus three right-hand panels and a header of buttons wired to
    /// those components.
    /// </summary>
    static GameObject BuildMindmapWindow(GameObject prefabs)
    {
        GameObject window = Make("MindmapWindow", prefabs);
        WindowDataManager windowDataManager = window.AddComponent<WindowDataManager>();
        window.AddComponent<AddElement>();
        window.AddComponent<TrashData>();
        GameObject scrollView = Make("Scroll View", window);
        // Placed 64 below the top, past the 60-high tab bar. The Viewport's height of 656 is 720
        // minus that 64.
        scrollView.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -64);
        scrollView.AddComponent<ScrollRect>();
        ZoomScrollView zoom = scrollView.AddComponent<ZoomScrollView>();
        scrollView.AddComponent<SliderHandleColor>();
        GameObject viewport = Colored(Make("Viewport", scrollView, 1280, 656), "baseColor");
        GameObject content = Path(viewport, "Scaler", "Content");
        content.AddComponent<FitterScrollView>();
        MindMapSave mindMapSave = content.AddComponent<MindMapSave>();
        OpenFile openFile = content.AddComponent<OpenFile>();
        openFile.extension = "mmsd";
        content.AddComponent<ScrollAsistant>();

        GameObject search = Panel("Search", window);
        SearchMemoMap searchMemoMap = search.AddComponent<SearchMemoMap>();
        Trigger(search, searchMemoMap.OnMouseEnter, searchMemoMap.OnMouseExit);
        // The search text has no undo and sends each change to SearchMemoMap.
        MakeField("IF", search, false).onValueChanged.AddListener(searchMemoMap.OnValueChange);
        Path(search, "Scroll View", "Viewport", "Content").AddComponent<VerticalLayoutGroup>();

        GameObject notification = Panel("Notification", window);
        NotificationManager notificationManager = notification.AddComponent<NotificationManager>();
        Path(notification, "Scroll View", "Viewport", "Content").AddComponent<VerticalLayoutGroup>();
        MakeButton("Close", notification, notificationManager.Close);
        // Notification and Trash start hidden, while Search stays visible.
        notification.SetActive(false);

        GameObject trash = Panel("Trash", window);
        TrashManager trashManager = trash.AddComponent<TrashManager>();
        GameObject trashContent = Path(trash, "Scroll View", "Viewport", "Content");
        trashContent.AddComponent<VerticalLayoutGroup>();
        // TrashAllSelect and TrashDelete live on the list Content. The AllSelect toggle and the
        // Delete and Close buttons are siblings of its Scroll View.
        TrashAllSelect allSelect = trashContent.AddComponent<TrashAllSelect>();
        TrashDelete trashDelete = trashContent.AddComponent<TrashDelete>();
        allSelect.toggle = Make("AllSelect", trash).AddComponent<Toggle>();
        allSelect.toggle.onValueChanged.AddListener(allSelect.Select);
        MakeButton("Delete", trash, trashDelete.Delete);
        MakeButton("Close", trash, trashManager.Close);
        trash.SetActive(false);

        GameObject header = Make("Header", window);
        MakeButton("Save", header, mindMapSave.Save);
        MakeButton("Open", header, openFile.Open);
        MakeButton("Setting", header, windowDataManager.OpenSetting);
        MakeButton("ZoomIn", header, zoom.ZoomIn);
        MakeButton("ZoomOut", header, zoom.ZoomOut);
        MakeButton("TrashButton", header, trashManager.Open);
        // NotiButton also carries NotiNumber and a TextBG badge with a Text inside.
        GameObject notiButton = MakeButton("NotiButton", header, notificationManager.Open).gameObject;
        notiButton.AddComponent<NotiNumber>();
        GameObject textBG = Make("TextBG", notiButton);
        textBG.AddComponent<Image>();
        MakeText("Text", textBG);
        return window;
    }

    /// <summary>
    /// A list panel on the right, below the tabs.
    /// </summary>
    static GameObject Panel(string name, GameObject window)
    {
        // With width 400 and x at 880, the panel's right edge sits at 1280, the canvas width. The
        // y of -64 matches the mind map scroll view, and the height is left at 0.
        GameObject panel = Make(name, window, 400);
        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(880, -64);
        return panel;
    }

    /// <summary>
    /// Memo window template: one editable InputField plus a VirInputField without undo, saving
    /// through MemoSave and opening .txt files. Unlike the element editor's Body, this FitHeightIF
    /// sets minWindowSize and resizes the whole window's rect.
    /// </summary>
    static GameObject BuildMemoWindow(GameObject prefabs)
    {
        GameObject window = Make("MemoWindow", prefabs);
        WindowDataManager windowDataManager = window.AddComponent<WindowDataManager>();
        MemoSave memoSave = window.AddComponent<MemoSave>();
        OpenFile openFile = window.AddComponent<OpenFile>();
        openFile.extension = "txt";
        window.AddComponent<IFScrollMove>().LineHeight = 20;
        InputField field = MakeField("InputField", window);
        FitHeightIF fit = field.gameObject.AddComponent<FitHeightIF>();
        fit.minWindowSize = true;
        fit.lineHeight = 20;
        fit.targetRT = window.GetComponent<RectTransform>();
        field.onValueChanged.AddListener(fit.TextUpdate);
        MakeField("VirInputField", window, false);
        GameObject header = Make("Header", window);
        MakeButton("Save", header, memoSave.Save);
        MakeButton("Open", header, openFile.Open);
        MakeButton("Setting", header, windowDataManager.OpenSetting);
        return window;
    }

    /// <summary>
    /// Builds the remaining templates and stores each in its DataManager field. It returns
    /// EditorListItem, which DataManager does not hold.
    /// </summary>
    static GameObject BuildCards(GameObject prefabs, DataManager dataManager)
    {
        GameObject element = Colored(Make("Element", prefabs, 200, 100), "elementColor");
        // Elements and links carry the "Element" and "Link" tags.
        element.tag = "Element";
        ElementManager elementManager = element.AddComponent<ElementManager>();
        element.AddComponent<ScaleSet1>();
        Trigger(element, elementManager.MouseEnter, elementManager.MouseExit);
        MakeText("Title", element);
        MakeText("Body", element);
        Make("List", element);
        GameObject calculator = Make("Calculator", element);
        MakeText("Label", calculator);
        MakeText("Result", calculator);
        GameObject reminder = Make("Reminder", element);
        Make("Text", reminder).AddComponent<Text>();
        Make("Image", reminder).AddComponent<Image>();
        dataManager.inElementObj = element;

        GameObject uiListItem = Make("UIListItem", prefabs);
        MakeText("Label", uiListItem);
        Make("Toggle", uiListItem).AddComponent<Toggle>();
        dataManager.inUIListItemObj = uiListItem;

        GameObject link = Colored(Make("Link", prefabs), "lineColor");
        link.tag = "Link";
        // Links pivot at their centre instead of the default top-left, so a rotation about the
        // pivot turns them around their middle.
        link.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
        LinkManager linkManager = link.AddComponent<LinkManager>();
        Trigger(link, linkManager.OnPointerEnter, linkManager.OnPointerExit);
        Make("Arrow", link).AddComponent<Image>().gameObject.AddComponent<LinkArrow>();
        dataManager.inLinkObj = link;

        GameObject addLink = Make("AddLink", prefabs, 20, 20);
        addLink.AddComponent<Image>();
        addLink.AddComponent<AddLinkManager>();
        dataManager.inAddLinkObj = addLink;

        // The notification, trash and search rows are 400 wide, like the panels that list them;
        // the editor list row is 300.
        NotiElementManager notiElementManager = Row("NotificationElement", prefabs, 400).AddComponent<NotiElementManager>();
        notiElementManager.gameObject.AddComponent<Button>().onClick.AddListener(notiElementManager.JampTarget);
        MakeText("Text", Make("TextMask", notiElementManager.gameObject));
        dataManager.inNotificationElementObj = notiElementManager.gameObject;

        GameObject trashElement = Row("TrashElement", prefabs, 400);
        TrashElementManager trashElementManager = trashElement.AddComponent<TrashElementManager>();
        Trigger(trashElement, trashElementManager.OnPointerEnter, trashElementManager.OnPointerExit);
        Make("Toggle", trashElement).AddComponent<Toggle>().onValueChanged.AddListener(trashElementManager.OnValueChange);
        Make("Image", trashElement).AddComponent<Image>();
        MakeText("Text", Make("TextMask", trashElement));
        MakeButton("Restore", trashElement, trashElementManager.Restore);
        MakeButton("Delete", trashElement, trashElementManager.Delete);
        dataManager.inTrashElementObj = trashElement;

        SearchElementManager searchElementManager = Row("SearchElement", prefabs, 400).AddComponent<SearchElementManager>();
        searchElementManager.gameObject.AddComponent<Button>().onClick.AddListener(searchElementManager.OnClicked);
        MakeText("Text", Make("Mask", searchElementManager.gameObject));
        dataManager.inSearchElementObj = searchElementManager.gameObject;

        // Editor list rows reorder on hover through a SiblingChanger set to bottom with lastLimit
        // 1. Their Close image shows and hides with the pointer and calls DeleteList.Destroy on
        // click.
        GameObject editorListItem = Row("EditorListItem", prefabs, 300);
        DeleteList deleteList = editorListItem.AddComponent<DeleteList>();
        SiblingChanger siblingChanger = editorListItem.AddComponent<SiblingChanger>();
        siblingChanger.direction = SiblingChanger.Direction.bottom;
        siblingChanger.lastLimit = 1;
        Trigger(editorListItem, siblingChanger.OnMouseEnter, siblingChanger.OnMouseExit);
        MakeField("ListTitle", editorListItem);
        Make("Toggle", editorListItem).AddComponent<Toggle>();
        GameObject close = Make("Close", editorListItem);
        close.AddComponent<Image>();
        ShowListClose showListClose = close.AddComponent<ShowListClose>();
        close.AddComponent<Button>().onClick.AddListener(deleteList.Destroy);
        Trigger(close, showListClose.ShowClose, showListClose.HideClose);
        return editorListItem;
    }
}
