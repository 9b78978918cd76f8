/*
 * End-to-end tests that each start the app with Start, optionally from a given setting JSON, and
 * act as a user through AppDriver's commands. Each test opens tabs, makes cards with double
 * clicks, edits them, links, saves and reopens files, and checks the scene, the component state
 * and the files written. Many steps are followed by frame counts, so that the app's per-frame
 * updates have run before anything is read. Helpers such as Card, Far and TrashOfThree build the
 * shared setups, and several tests depend on the cards' order under Content and on the default
 * screen of 1280 by 720.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static AppDriver;

/// <summary>
/// One test a job of the program, each from the start and driven as a user would.
/// </summary>
public class JobTests
{
    [Fact]
    public void Job01_StartLoadsSettingAndTheme()
    {
        Start("{\"themeIDp\":1,\"lineStyleIDp\":0,\"useDialogp\":false,\"scalep\":150.0,\"lineWidthp\":10,\"moveSpeedp\":100,\"scrollSensitivityp\":50}");
        // A scalep of 150 in the setting becomes a canvas scale factor of 1.5.
        Assert.Equal(1.5f, Get<UnityEngine.UI.CanvasScaler>("Canvas").scaleFactor);
        // themeIDp 1 selects the black theme for both the start window and the camera background.
        Assert.Equal(DataManager.blackTheme.baseColor, Get<Image>("Canvas/Windows/Start").color);
        Assert.Equal(DataManager.blackTheme.BGColor, Get<Camera>("Main Camera").backgroundColor);
        Assert.True(Find("Canvas/Windows/Start").activeSelf);
        // At launch the AddTab toggle is on, so the start window is what shows.
        Assert.True(Get<Toggle>("Canvas/TopTab/AddTab").isOn);
    }

    [Fact]
    public void Job02_NewMapAndMemoTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        // A new, unsaved map's label ends with an asterisk.
        Assert.Equal("メモマップ*", Text("Canvas/TopTab/Tab 0/maskObj/Label"));
        Assert.False(Find("Canvas/Windows/Start").activeSelf);
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        Assert.Equal("メモ帳*", Text("Canvas/TopTab/Tab 1/maskObj/Label"));
        Assert.True(Find(Memo).activeSelf);
        Assert.False(Find(Map).activeSelf);
        Run("frames 20");
        // On the default screen, both tabs settle at 200 wide once twenty frames have passed.
        Assert.Equal(200, Find("Canvas/TopTab/Tab 0").GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal(200, Find("Canvas/TopTab/Tab 1").GetComponent<RectTransform>().sizeDelta.x);
    }

    [Fact]
    public void Job03_SwitchAndReorderTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2", "click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        Run("click Canvas/TopTab/Tab 0");
        Assert.True(Find(Map).activeSelf);
        Assert.False(Find(Memo).activeSelf);
        // A drag along the bar from x 300 to 520 reorders the tabs, and Tab 1 ends as the third
        // child.
        Run("mouse 300 700", "press 0", "mouse 520 700", "release 0");
        Assert.Equal(2, Find("Canvas/TopTab/Tab 1").transform.GetSiblingIndex());
    }

    [Fact]
    public void Job04_CloseTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/TopTab/Tab 0/closeButton", "frames 2");
        // Closing an unsaved tab brings up the confirmation dialog with its save question.
        Assert.Equal("変更は保存されていません。\n保存しますか？", Text(Dialog + "/Form/Text"));
        Run("click " + Dialog + "/Form/ButtonContent/CancelButton", "frames 2");
        // Cancel in that dialog keeps the map.
        Assert.NotNull(Find(Map));
        Run("click Canvas/TopTab/Tab 0/closeButton", "frames 2", "click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        // For a map, the path editor proposes example.mmsd.
        Assert.Equal("example.mmsd", Text(PathEditor + "/FileName"));
        SavePath(Dir, "closed.mmsd");
        Assert.True(File.Exists(Path.Combine(Dir, "closed.mmsd")));
        // The map has just been saved, so this close raises no dialog and the map is gone at once.
        Run("click Canvas/TopTab/Tab 0/closeButton", "frames 2");
        Assert.Throws<ArgumentException>(() => Find(Map));
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2", "click Canvas/TopTab/Tab 0/closeButton", "frames 2");
        // NO closes the memo without saving it.
        Run("click " + Dialog + "/Form/ButtonContent/NOButton", "frames 2");
        Assert.Throws<ArgumentException>(() => Find(Memo));
    }

    [Fact]
    public void Job05_DoubleClickOnCanvasMakesCard()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        var log = new StringWriter();
        // Start silenced the error stream, so it is redirected here to catch any exception that
        // gets logged from now on.
        Console.SetError(log);
        // A lone click first; the single card found later shows that it did not make a card.
        Run("mouse 640 360", "press 0", "release 0", "frames 20");
        DoubleClick(400, 300);
        GameObject card = Assert.Single(Cards());
        // The new card's centre sits exactly at the double-click point, and it must still be there
        // a frame later.
        Assert.Equal("mouse 400 300", Centre(card));
        Run("frames 1");
        Assert.Equal("mouse 400 300", Centre(card));
        Assert.True(Find("Canvas/EditorWindows/ElementEditor").activeSelf);
        // Nothing in the scene should have logged an exception along the way.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void Job06_EditCardWithChecklist()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        DoubleClick(400, 300);
        // The body is typed with a backslash-n sequence, and the card check below expects a real
        // line break in its place; the edits tick eggs and close the tea row.
        Run("type " + Editor + "/Title = Groceries", "type " + Editor + "/Body = for\\nSunday",
            "click " + Editor + "/List/ListAdd", "frames 2", "click " + Editor + "/List/ListAdd", "frames 2", "click " + Editor + "/List/ListAdd", "frames 2",
            "type " + Editor + "/List/#0/ListTitle = milk", "type " + Editor + "/List/#1/ListTitle = eggs", "type " + Editor + "/List/#2/ListTitle = tea",
            "click " + Editor + "/List/#1/Toggle", "click " + Editor + "/List/#2/Close", "frames 2");
        // Body height is (lines + 1) × 20, as the memo test also expects, so the two lines here
        // give 60.
        Assert.Equal(3 * 20, Get<RectTransform>(Editor + "/Body").sizeDelta.y);
        // This drag at x 100, from y 705 up to 670, is what puts eggs ahead of milk in the list
        // order checked below.
        Run("mouse 100 705", "press 0", "mouse 100 670", "release 0");
        Run("click Canvas/EditorWindows/ElementEditor/Form/Complete", "frames 2");
        Assert.Equal("for\nSunday", Text(Content + "/#0/Body"));
        // Without a setting the white theme applies, so the title takes its text colour.
        Assert.Equal(DataManager.whiteTheme.textColor, Get<Text>(Content + "/#0/Title").color);
        // The closed tea row is gone, and each row keeps its own tick.
        Assert.Equal(new[] { "eggs:True", "milk:False" }, Cards()[0].transform.Find("List").Cast<Transform>()
            .Select(t => t.Find("Label").GetComponent<Text>().text + ":" + t.Find("Toggle").GetComponent<Toggle>().isOn));
        DoubleClick(700, 300);
        Run("click Canvas/EditorWindows/ElementEditor/Form/Complete", "frames 2");
        DoubleClick(700, 300);
        Run("click Canvas/EditorWindows/ElementEditor/Form/Cancel", "frames 2");
        // A card completed with no title and a second double click there that is cancelled leave
        // only Groceries.
        Assert.Single(Cards());
    }

    [Fact]
    public void Job07_Calculator()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("Sum", 400, 300, "type " + Editor + "/Calculator/Command = (1+2)*3/4", "frames 1");
        // (1 + 2) × 3 / 4 = 9 / 4 = 2.25, shown on the card itself.
        Assert.Equal("2.25", Text(Content + "/#0/Calculator/Result"));
        DoubleClick(400, 300);
        Run("type " + Editor + "/Calculator/Command = (1+2", "frames 1");
        // An unclosed parenthesis shows Error!! in the editor while the card is open.
        Assert.Equal("Error!!", Text(Editor + "/Calculator/Result"));
    }

    [Fact]
    public void Job08_Reminder()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        DoubleClick(400, 300);
        string setTime = Editor + "/Footer/SetTime";
        // The reminder is switched on and given a time one day ahead in full date format; deselect
        // ends the edit, so the value gets checked.
        Run("click " + Editor + "/Footer/ReminderEnable", "type " + setTime + " = " + DateTime.Now.AddDays(1).ToString("F"), "deselect");
        Color element = DataManager.colorDict["elementColor"], warning = DataManager.colorDict["warningColor"];
        // A future time tints the field with the element colour at alpha 0.3.
        Assert.Equal(new Color(element.r, element.g, element.b, 0.3f), Get<Image>(setTime).color);
        Run("type " + setTime + " = " + DateTime.Now.AddDays(-1).ToString("F"), "deselect");
        // A past time takes the warning colour at the same alpha.
        Assert.Equal(new Color(warning.r, warning.g, warning.b, 0.3f), Get<Image>(setTime).color);
        // The past time does not stay in the field: it now parses to a moment no earlier than a
        // minute ago.
        Assert.True(DateTime.Parse(Text(setTime)) > DateTime.Now.AddMinutes(-1));
        Run("type " + setTime + " = no date", "deselect");
        // Text that is not a date is replaced the same way.
        Assert.True(DateTime.Parse(Text(setTime)) > DateTime.Now.AddMinutes(-1));
        Run("type " + Editor + "/Title = Call", "click Canvas/EditorWindows/ElementEditor/Form/Complete", "frames 2");
        // The completed card shows its overdue reminder in the warning colour, on both the image
        // and the text.
        Assert.Equal(warning, Get<Image>(Content + "/#0/Reminder/Image").color);
        Assert.Equal(warning, Get<Text>(Content + "/#0/Reminder/Text").color);
    }

    [Fact]
    public void Job09_ReopenAndDragCard()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("Left", 400, 300);
        GameObject right = Card("Right", 700, 300);
        // A double click on an existing card reopens the editor with that card's data.
        Run(Centre(right), "press 0", "release 0", "press 0", "release 0", "frames 2");
        Assert.True(Find("Canvas/EditorWindows/ElementEditor").activeSelf);
        Assert.Equal("Right", Text(Editor + "/Title"));
        Run("click Canvas/EditorWindows/ElementEditor/Form/Cancel", "frames 20");
        Vector2 before = right.GetComponent<RectTransform>().anchoredPosition;
        // The centre was at (700, 300), so dropping at (1200, 100) moves the card by (500, −200);
        // the values are compared as strings, so tiny float differences are rounded away.
        Run(Centre(right), "press 0", "mouse 1200 100", "release 0", "frames 2");
        Assert.Equal((before + new Vector2(500, -200)).ToString(), right.GetComponent<RectTransform>().anchoredPosition.ToString());
        // After the drag, Content measures 1280 + 10 by 620.
        Assert.Equal(new Vector2(1280 + 10, 620), Get<RectTransform>(Content).sizeDelta);
    }

    [Fact]
    public void Job10_DeleteCardKeepsItInTrash()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        GameObject card = Card("Old", 400, 300);
        Run(Centre(card), "press 0", "release 0", "press 0", "release 0", "frames 2", "click Canvas/EditorWindows/ElementEditor/Form/Delete", "frames 2");
        // Delete asks for confirmation before removing anything.
        Assert.Equal("本当に削除しますか？", Text(Dialog + "/Form/Text"));
        Run("click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        Assert.Empty(Cards());
        // The deleted card is kept in the map's TrashData rather than dropped.
        Assert.Equal("Old", Get<TrashData>(Map).trashElement.Single().title);
    }

    [Fact]
    public void Job11_Links()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        GameObject a = Card("A", 400, 300);
        GameObject b = Card("B", 900, 300);
        // A right-button drag from A to B, done twice, must still leave only one link.
        for (int i = 0; i < 2; i++) Run(Centre(a), "press 1", "frames 2", Centre(b), "release 1", "frames 2");
        LinkManager link = Get<LinkManager>(Content + "/#0");
        Assert.Single(Find(Content).transform.Cast<Transform>(), t => t.tag == "Link");
        // The link points from the card where the drag began to the card where it ended.
        Assert.Equal(new[] { a.GetComponent<RectTransform>(), b.GetComponent<RectTransform>() }, new[] { link.target1, link.target2 });
        Run(Centre(b), "press 0", "mouse 1100 100", "release 0", "frames 2");
        RectTransform linkRT = link.GetComponent<RectTransform>();
        // The link sits midway between the two cards' centres: the mean of their positions plus
        // half of (200, −100).
        Assert.Equal((a.GetComponent<RectTransform>().anchoredPosition + b.GetComponent<RectTransform>().anchoredPosition + new Vector2(200, -100)) / 2, linkRT.anchoredPosition);
        Vector3 middle = linkRT.position;
        // With the pointer over the link's middle, the Delete key removes it; a destroyed object
        // tests false.
        Run($"mouse {middle.x} {middle.y}", "key Delete", "frames 2");
        Assert.False(link);
        Run(Centre(a), "press 1", "frames 2", Centre(b), "release 1", "frames 2");
        link = Get<LinkManager>(Content + "/#0");
        // A double click on a link removes it too, instead of making a card.
        DoubleClick(middle.x, middle.y);
        Assert.False(link);
        // A right drag that ends on empty space makes a third card linked from A and opens its
        // editor.
        Run(Centre(a), "press 1", "frames 2", "mouse 700 150", "release 1", "frames 2");
        Assert.Equal(3, Cards().Count);
        Assert.True(Find("Canvas/EditorWindows/ElementEditor").activeSelf);
        Run("click Canvas/EditorWindows/ElementEditor/Form/Cancel", "frames 3");
        // Cancelling that editor takes back both the new card and its link.
        Assert.Equal(2, Cards().Count);
        Assert.DoesNotContain(Find(Content).transform.Cast<Transform>(), t => t.tag == "Link");
    }

    [Fact]
    public void Job12_SaveMapThroughPathEditor()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("Plan", 400, 300);
        Run("click " + Map + "/Header/Save", "frames 2");
        SavePath(Dir, "plan.txt");
        // The .txt name is turned into plan.mmsd and the editor waits for a second OK before
        // writing.
        Assert.Equal("plan.mmsd", Text(PathEditor + "/FileName"));
        Run("click " + PathEditor + "/OK", "frames 2");
        MindmapData saved = JsonUtility.FromJson<MindmapData>(File.ReadAllText(Path.Combine(Dir, "plan.mmsd")));
        Assert.Equal("Plan", saved.elements.Single().title);
        Assert.Equal("plan.mmsd", Text("Canvas/TopTab/Tab 0/maskObj/Label"));
        // The second map's window is the third child under Windows, so it is addressed as #2.
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/Windows/#2/Header/Save", "frames 2");
        SavePath(Dir, "plan.mmsd");
        // Saving onto an existing file asks to overwrite, and YES replaces it with this empty map.
        Assert.Equal("ファイルは既に存在します。\n上書きしますか？", Text(Dialog + "/Form/Text"));
        Run("click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        Assert.Empty(JsonUtility.FromJson<MindmapData>(File.ReadAllText(Path.Combine(Dir, "plan.mmsd"))).elements);
    }

    [Fact]
    public void Job13_OpenMapIntoTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        TwoLinkedCards();
        Run("click " + Map + "/Header/Save", "frames 2");
        SavePath(Dir, "two.mmsd");
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/Open", "frames 2");
        SavePath(Dir, "two.mmsd");
        Run("frames 12");
        Transform content = Find("Canvas/Windows/#2/Scroll View/Viewport/Scaler/Content").transform;
        // The reopened map rebuilds both cards in order and restores the link from A.
        Assert.Equal(new[] { "A", "B" }, content.Cast<Transform>().Where(t => t.tag == "Element").Select(t => t.Find("Title").GetComponent<Text>().text));
        LinkManager link = content.Cast<Transform>().Single(t => t.tag == "Link").GetComponent<LinkManager>();
        Assert.Equal("A", link.target1.Find("Title").GetComponent<Text>().text);
        Assert.Equal("two.mmsd", Text("Canvas/TopTab/Tab 1/maskObj/Label"));
        File.WriteAllText(Path.Combine(Dir, "note.md"), "plain");
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/Open", "frames 2");
        SavePath(Dir, "note.md");
        // A .md file opens in a memo window with its plain text.
        Assert.Equal("plain", Text(Memo + "/InputField"));
    }

    [Fact]
    public void Job14_SaveMemoAndOpenIt()
    {
        Start();
        // This string holds a real newline, not the backslash-n sequence other tests type.
        Run("click Canvas/Windows/Start/NewMemo", "frames 2", "type " + Memo + "/InputField = first line\nsecond line", "click " + Memo + "/Header/Save", "frames 2");
        Assert.Equal("example.txt", Text(PathEditor + "/FileName"));
        SavePath(Dir, "memo.txt");
        Assert.Equal("first line\nsecond line", File.ReadAllText(Path.Combine(Dir, "memo.txt")));
        Assert.Equal("memo.txt", Text("Canvas/TopTab/Tab 0/maskObj/Label"));
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/Open", "frames 2");
        SavePath(Dir, "memo.txt");
        // The reopened memo is the third window, #2, and shows both lines.
        Assert.Equal("first line\nsecond line", Text("Canvas/Windows/#2/InputField"));
    }

    [Fact]
    public void Job15_Settings()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        TwoLinkedCards();
        const string form = "Canvas/EditorWindows/SettingEditor/Form";
        const string content = form + "/Scroll View/Viewport/Content";
        Run("click " + Map + "/Header/Setting", "frames 2");
        // Each control is set once: the save path, the file name, scale 150, black theme, the
        // second line style, dialog path selection, line width 20, move speed 50 and scroll 30.
        Run("type " + content + "/SavePath/IF = " + Dir, "type " + content + "/FileName/IF = kept.mmsd", "set " + content + "/Scale/Slider = 150",
            "set " + content + "/Theme/Dropdown = 1", "set " + content + "/LineStyle/Dropdown = 1", "set " + content + "/PathSelect/Dropdown = 1",
            "set " + content + "/LineWidth/Slider = 20", "set " + content + "/MoveSpeed/Slider = 50", "set " + content + "/Scroll/Slider = 30");
        // The scale slider's label shows 150 as soon as it changes, before OK.
        Assert.Equal("150", Text(content + "/Scale/Value"));
        Run("click " + form + "/OK", "frames 3");
        Assert.False(Find("Canvas/EditorWindows/SettingEditor").activeSelf);
        // OK stores the typed save path on the open tab.
        Assert.Equal(Dir, Find("Canvas/TopTab/Tab 0").GetComponent<TabDataManager>().pathd.path);
        Assert.Equal(1.5f, Get<CanvasScaler>("Canvas").scaleFactor);
        Assert.Equal(DataManager.blackTheme.baseColor, Get<Image>(Map + "/Scroll View/Viewport").color);
        // Content's #0 is the link: the second line style shows its arrow, and its height follows
        // the line width of 20.
        Assert.True(Get<Image>(Content + "/#0/Arrow").enabled);
        Assert.Equal(20, Get<RectTransform>(Content + "/#0").sizeDelta.y);
        GlobalData setting = JsonUtility.FromJson<GlobalData>(File.ReadAllText(Path.Combine(Dir, "Config", "Setting.txt")));
        // Setting.txt is rewritten with the new values; dropdown 1 for path selection is stored as
        // useDialogp true.
        Assert.Equal(new object[] { 1, 1, true, 150f, 20, 50, 30 }, new object[] { setting.themeIDp, setting.lineStyleIDp, setting.useDialogp, setting.scalep, setting.lineWidthp, setting.moveSpeedp, setting.scrollSensitivityp });
        Run("click " + Map + "/Header/Setting", "frames 2", "click " + form + "/Cancel", "frames 1");
        Assert.False(Find("Canvas/EditorWindows/SettingEditor").activeSelf);
    }

    [Fact]
    public void Job16_ReminderList()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        // The extra minute keeps the countdown on two days and zero hours when the list is read.
        string later = DateTime.Now.AddDays(2).AddMinutes(1).ToString("F");
        GameObject laterCard = Card("Later", 900, 300, "click " + Editor + "/Footer/ReminderEnable", "type " + Editor + "/Footer/SetTime = " + later, "deselect");
        Card("Past", 400, 300, "click " + Editor + "/Footer/ReminderEnable", "type " + Editor + "/Footer/SetTime = " + DateTime.Now.AddDays(-1).ToString("F"), "deselect");
        Card("None", 400, 100);
        Far(laterCard);
        Run("wait 16");
        // The badge counts the two cards with a reminder, leaving out None.
        Assert.Equal("2", Text(Map + "/Header/NotiButton/TextBG/Text"));
        Run("click " + Map + "/Header/NotiButton", "frames 2");
        const string list = Map + "/Notification/Scroll View/Viewport/Content";
        // The overdue card is listed first, with a red prefix, and the one still to come is
        // second.
        Assert.Equal("<color=red>期限切れ: </color>Past", Text(list + "/#0/TextMask/Text"));
        Assert.Equal("あと2日0時間00分: Later", Text(list + "/#1/TextMask/Text"));
        // Later was moved far away by Far, so clicking its row has to bring it into view.
        AssertClickMovesViewToFarCard(list + "/#1");
    }

    [Fact]
    public void Job17_Search()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("cocoa", 400, 100);
        Card("milk", 400, 300);
        GameObject both = Card("milk tea", 900, 300, "type " + Editor + "/Body = milk", "click " + Editor + "/List/ListAdd", "frames 2", "type " + Editor + "/List/#0/ListTitle = milk");
        Far(both);
        Run("type " + Map + "/Search/IF = milk", "frames 2");
        const string results = Map + "/Search/Scroll View/Viewport/Content";
        // The number before each title counts its hits: milk tea has milk in its title, body and
        // list row, milk only in its title, and cocoa has none and is left out.
        Assert.Equal(new[] { "3: milk tea", "1: milk" }, Find(results).transform.Cast<Transform>().Select(t => t.Find("Mask").Find("Text").GetComponent<Text>().text));
        Run("mouse 1000 641", "deselect", "frames 5");
        // Moving the pointer and deselecting must not close the results list.
        Assert.True(Find(Map + "/Search/Scroll View").activeSelf);
        AssertClickMovesViewToFarCard(results + "/#0");
        float far = Get<RectTransform>(Content).anchoredPosition.x;
        Run("key N", "frames 60");
        // N leaves the view where it is here, and again after cocoa is typed.
        Assert.Equal(far, Get<RectTransform>(Content).anchoredPosition.x);
        Run("type " + Map + "/Search/IF = cocoa", "frames 2", "key N", "frames 60");
        Assert.Equal(far, Get<RectTransform>(Content).anchoredPosition.x);
        Run("deselect", "key N", "frames 60");
        // Only after deselect does N move the view back right by more than 1000.
        Assert.True(Get<RectTransform>(Content).anchoredPosition.x > far + 1000);
    }

    [Fact]
    public void Job18_Trash()
    {
        Start();
        TrashOfThree();
        const string rows = Map + "/Trash/Scroll View/Viewport/Content";
        // Trash rows follow the deletion order, so C is the third.
        Assert.Equal("C", Text(rows + "/#2/TextMask/Text"));
        Run("click " + Map + "/Trash/AllSelect");
        // The first AllSelect ticks every row; the second one clears them again.
        Assert.All(Find(rows).transform.Cast<Transform>(), t => Assert.True(t.Find("Toggle").GetComponent<Toggle>().isOn));
        Run("click " + Map + "/Trash/AllSelect");
        // Shift-clicking #2 after #0 ticks everything between them as well, so #1 (B) is on.
        Run("mouse 1000 641", "click " + rows + "/#0/Toggle", "mouse 1000 581", "hold LeftShift", "click " + rows + "/#2/Toggle", "free LeftShift");
        Assert.True(Get<Toggle>(rows + "/#1/Toggle").isOn);
        Run("click " + rows + "/#1/Toggle", "click " + Map + "/Trash/Delete", "frames 2");
        // With B unticked, Delete removes A and C for good and keeps B.
        Assert.Equal("B", Get<TrashData>(Map).trashElement.Single().title);
        Run("mouse 640 300", "click " + rows + "/#0/Restore", "frames 2");
        // Restoring B empties the trash and puts B back as the only card.
        Assert.Empty(Get<TrashData>(Map).trashElement);
        Assert.Equal("B", Text(Content + "/#0/Title"));
        Assert.Empty(Find(rows).transform.Cast<Transform>());
    }

    [Fact]
    public void Job19_ZoomAndPan()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("A", 400, 300);
        Far(Card("B", 900, 300));
        Transform scaler = Find(Map + "/Scroll View/Viewport/Scaler").transform;
        Run("click " + Map + "/Header/ZoomOut", "click " + Map + "/Header/ZoomOut", "click " + Map + "/Header/ZoomOut", "click " + Map + "/Header/ZoomOut");
        // Four zoom-outs end at 0.125, and four zoom-ins return to 1 with z following x.
        Assert.Equal(0.125f, scaler.localScale.x);
        Run("click " + Map + "/Header/ZoomIn", "click " + Map + "/Header/ZoomIn", "click " + Map + "/Header/ZoomIn", "click " + Map + "/Header/ZoomIn", "frames 2");
        Assert.Equal(1f, scaler.localScale.x);
        Assert.Equal(1f, scaler.localScale.z);
        RectTransform content = Get<RectTransform>(Content);
        float before = content.anchoredPosition.x;
        Run("mouse 600 300", "press 2", "mouse 300 300", "release 2", "frames 1");
        // A middle-button drag of 300 to the left moves Content by exactly that much.
        Assert.Equal(before - 300, content.anchoredPosition.x);
        Run("press 2", "mouse -9000 300", "release 2", "frames 1");
        // A drag far past the end is clamped so that Content's right edge stops 20 inside the
        // 1280-wide screen.
        Assert.Equal(1280 - 20 - content.sizeDelta.x, content.position.x);
    }

    [Fact]
    public void Job20_UndoRedoPerField()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        DoubleClick(400, 300);
        // Each type command is a separate edit, so each field keeps its own history: Title a, ab,
        // abc and Body x, xy.
        Run("type " + Editor + "/Title = a", "type " + Editor + "/Title = ab", "type " + Editor + "/Title = abc", "type " + Editor + "/Body = x", "type " + Editor + "/Body = xy");
        Run("click " + Editor + "/Title", "hold LeftControl", "key Z", "key Z");
        // Two Ctrl+Z presses in Title step abc back to a and leave Body unchanged.
        Assert.Equal("a", Text(Editor + "/Title"));
        Assert.Equal("xy", Text(Editor + "/Body"));
        Run("click " + Editor + "/Body", "key Z");
        // In Body, one Ctrl+Z goes from xy back to x.
        Assert.Equal("x", Text(Editor + "/Body"));
        Run("click " + Editor + "/Title", "key Y", "free LeftControl");
        // Ctrl+Y in Title redoes one step, from a to ab.
        Assert.Equal("ab", Text(Editor + "/Title"));
        Run("click Canvas/EditorWindows/ElementEditor/Form/Complete", "frames 2");
        Card("B", 900, 300);
        Run(Centre(Cards()[0]), "press 0", "release 0", "press 0", "release 0", "frames 2", "click " + Editor + "/Title", "hold LeftControl", "key Z", "key Y", "free LeftControl");
        // After the card is reopened, an undo followed by a redo leaves the title at ab.
        Assert.Equal("ab", Text(Editor + "/Title"));
    }

    [Fact]
    public void Job21_QuitAsksFirst()
    {
        Start();
        Run("quit", "frames 2");
        // quit does not stop the app at once; it asks first.
        Assert.True(Running);
        Assert.Equal("アプリケーションを\n終了しますか？", Text(Dialog + "/Form/Text"));
        Run("click " + Dialog + "/Form/ButtonContent/CancelButton", "frames 2");
        Assert.True(Running);
        Run("quit", "frames 2", "click " + Dialog + "/Form/ButtonContent/YESButton");
        // Only YES in the quit dialog stops the run.
        Assert.False(Running);
    }

    [Fact]
    public void Job22_ResizeRefitsTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        Run("screen 400 720", "frames 20");
        // (400 − 60) / 2 = 170, by the same rule as the scale-200 fault test.
        Assert.Equal(170, Get<RectTransform>("Canvas/TopTab/Tab 0").sizeDelta.x);
        Assert.Equal("TopTab", Find("Canvas/TopTab/AddTab").transform.parent.name);
        Run("screen 150 720", "frames 20");
        // At 150 wide the rule would give 45, but the tab stays 60 wide.
        Assert.Equal(60, Get<RectTransform>("Canvas/TopTab/Tab 1").sizeDelta.x);
        Assert.Equal("Canvas", Find("Canvas/AddTab").transform.parent.name);
        // AddTab leaves TopTab for the canvas and sits at the screen's top-right corner, (150,
        // 720).
        Assert.Equal(new Vector3(150, 720, 0), Find("Canvas/AddTab").transform.position);
    }

    [Fact]
    public void Job23_MemoFollowsCaretAndFitsText()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMemo", "frames 2", "type " + Memo + "/InputField = 1\\n2\\n3\\n4\\n5");
        // Five lines make the field (5 + 1) × 20 = 120 high.
        Assert.Equal(6 * 20, Get<RectTransform>(Memo + "/InputField").sizeDelta.y);
        // The memo window is 720 − 64 − 10 = 646 high.
        Assert.Equal(720 - 64 - 10, Get<RectTransform>(Memo).sizeDelta.y);
        string text = string.Join("\n", Enumerable.Range(1, 40));
        Run("type " + Memo + "/InputField = " + text.Replace("\n", "\\n"));
        // With 40 lines the window scrolls to follow the caret at the end, to y = 40 × 20 − 20 =
        // 780.
        Assert.Equal(40 * 20 - 20, Get<RectTransform>(Memo).anchoredPosition.y);
        // The field grows to (40 + 1) × 20 = 820.
        Assert.Equal(41 * 20, Get<RectTransform>(Memo + "/InputField").sizeDelta.y);
    }

    [Fact]
    public void Job24_ThemePackerWritesTheme()
    {
        Start();
        ThemePacker packer = new GameObject("Packer").AddComponent<ThemePacker>();
        packer.warningColor = new Color(1, 0, 0, 1);
        packer.lineColor = new Color(0, 0.5f, 0, 1);
        // One frame is enough for the packer to write color.txt in the data folder with the
        // colours set on it.
        Run("frames 1");
        Theme theme = JsonUtility.FromJson<Theme>(File.ReadAllText(Path.Combine(Dir, "color.txt")));
        Assert.Equal(packer.warningColor, theme.warningColor);
        Assert.Equal(packer.lineColor, theme.lineColor);
    }
}
