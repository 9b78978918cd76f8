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
        Assert.Equal(1.5f, Get<UnityEngine.UI.CanvasScaler>("Canvas").scaleFactor);
        Assert.Equal(DataManager.blackTheme.baseColor, Get<Image>("Canvas/Windows/Start").color);
        Assert.Equal(DataManager.blackTheme.BGColor, Get<Camera>("Main Camera").backgroundColor);
        Assert.True(Find("Canvas/Windows/Start").activeSelf);
        Assert.True(Get<Toggle>("Canvas/TopTab/AddTab").isOn);
    }

    [Fact]
    public void Job02_NewMapAndMemoTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Assert.Equal("メモマップ*", Text("Canvas/TopTab/Tab 0/maskObj/Label"));
        Assert.False(Find("Canvas/Windows/Start").activeSelf);
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        Assert.Equal("メモ帳*", Text("Canvas/TopTab/Tab 1/maskObj/Label"));
        Assert.True(Find(Memo).activeSelf);
        Assert.False(Find(Map).activeSelf);
        Run("frames 20");
        Assert.Equal(200, Find("Canvas/TopTab/Tab 0").GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal(200, Find("Canvas/TopTab/Tab 1").GetComponent<RectTransform>().sizeDelta.x);
    }

    [Fact]
    public void Job03_SwitchAndReorderTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        Run("click Canvas/TopTab/Tab 0");
        Assert.True(Find(Map).activeSelf);
        Assert.False(Find(Memo).activeSelf);
        Run("mouse 190 700", "press 0", "mouse -20 700", "release 0");
        Assert.Equal(0, Find("Canvas/TopTab/Tab 1").transform.GetSiblingIndex());
    }

    [Fact]
    public void Job04_CloseTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/TopTab/Tab 0/closeButton", "frames 2");
        Assert.Equal("変更は保存されていません。\n保存しますか？", Text(Dialog + "/Form/Text"));
        Run("click " + Dialog + "/Form/ButtonContent/CancelButton", "frames 2");
        Assert.NotNull(Find(Map));
        Run("click Canvas/TopTab/Tab 0/closeButton", "frames 2", "click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        Assert.Equal("example.mmsd", Text(PathEditor + "/FileName"));
        SavePath(Dir, "closed.mmsd");
        Assert.True(File.Exists(Path.Combine(Dir, "closed.mmsd")));
        Run("click Canvas/TopTab/Tab 0/closeButton", "frames 2");
        Assert.Throws<ArgumentException>(() => Find(Map));
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2", "click Canvas/TopTab/Tab 0/closeButton", "frames 2");
        Run("click " + Dialog + "/Form/ButtonContent/NOButton", "frames 2");
        Assert.Throws<ArgumentException>(() => Find(Memo));
    }

    [Fact]
    public void Job05_DoubleClickOnCanvasMakesCard()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        DoubleClick(400, 300);
        Assert.Single(Cards());
        Assert.True(Find("Canvas/EditorWindows/ElementEditor").activeSelf);
    }

    [Fact]
    public void Job06_EditCardWithChecklist()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        DoubleClick(400, 300);
        Run("type " + Editor + "/Title = Groceries", "type " + Editor + "/Body = for Sunday",
            "click " + Editor + "/List/ListAdd", "frames 2", "click " + Editor + "/List/ListAdd", "frames 2", "click " + Editor + "/List/ListAdd", "frames 2",
            "type " + Editor + "/List/#0/ListTitle = milk", "type " + Editor + "/List/#1/ListTitle = eggs", "type " + Editor + "/List/#2/ListTitle = tea",
            "click " + Editor + "/List/#1/Toggle", "click " + Editor + "/List/#2/Close", "frames 2");
        Get<EventTriggerCustom>(Editor + "/List/#0").OnPointerEnter(null);
        Run("mouse 100 300", "press 0", "mouse 100 250", "release 0");
        Run("click Canvas/EditorWindows/ElementEditor/Form/Complete", "frames 2");
        Assert.Equal("for Sunday", Text(Content + "/#0/Body"));
        Assert.Equal(new[] { "eggs:True", "milk:False" }, Cards()[0].transform.Find("List").Cast<Transform>()
            .Select(t => t.Find("Label").GetComponent<Text>().text + ":" + t.Find("Toggle").GetComponent<Toggle>().isOn));
        DoubleClick(700, 300);
        Run("click Canvas/EditorWindows/ElementEditor/Form/Complete", "frames 2");
        DoubleClick(700, 300);
        Run("click Canvas/EditorWindows/ElementEditor/Form/Cancel", "frames 2");
        Assert.Single(Cards());
    }

    [Fact]
    public void Job07_Calculator()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("Sum", 400, 300, "type " + Editor + "/Calculator/Command = (1+2)*3/4", "frames 1");
        Assert.Equal("2.25", Text(Content + "/#0/Calculator/Result"));
        DoubleClick(400, 300);
        Run("type " + Editor + "/Calculator/Command = (1+2", "frames 1");
        Assert.Equal("Error!!", Text(Editor + "/Calculator/Result"));
    }

    [Fact]
    public void Job08_Reminder()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        DoubleClick(400, 300);
        Run("click " + Editor + "/Footer/ReminderEnable", "type " + Editor + "/Footer/SetTime = no date", "deselect");
        Color warning = DataManager.colorDict["warningColor"];
        Assert.Equal(new Color(warning.r, warning.g, warning.b, 0.3f), Get<Image>(Editor + "/Footer/SetTime").color);
        Assert.True(DateTime.Parse(Text(Editor + "/Footer/SetTime")) > DateTime.Now.AddMinutes(-1));
        Run("type " + Editor + "/Title = Call", "click Canvas/EditorWindows/ElementEditor/Form/Complete", "frames 2");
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
        Run(Centre(right), "press 0", "release 0", "press 0", "release 0", "frames 2");
        Assert.True(Find("Canvas/EditorWindows/ElementEditor").activeSelf);
        Assert.Equal("Right", Text(Editor + "/Title"));
        Run("click Canvas/EditorWindows/ElementEditor/Form/Cancel", "frames 20");
        Vector2 before = right.GetComponent<RectTransform>().anchoredPosition;
        Run(Centre(right), "press 0", "mouse 1200 100", "release 0", "frames 2");
        Assert.Equal((before + new Vector2(500, -200)).ToString(), right.GetComponent<RectTransform>().anchoredPosition.ToString());
        Assert.Equal(new Vector2(1280 + 10, 620), Get<RectTransform>(Content).sizeDelta);
    }

    [Fact]
    public void Job10_DeleteCardKeepsItInTrash()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        GameObject card = Card("Old", 400, 300);
        Run(Centre(card), "press 0", "release 0", "press 0", "release 0", "frames 2", "click Canvas/EditorWindows/ElementEditor/Form/Delete", "frames 2");
        Assert.Equal("本当に削除しますか？", Text(Dialog + "/Form/Text"));
        Run("click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        Assert.Empty(Cards());
        Assert.Equal("Old", Get<TrashData>(Map).trashElement.Single().title);
    }

    [Fact]
    public void Job11_Links()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        GameObject a = Card("A", 400, 300);
        GameObject b = Card("B", 900, 300);
        for (int i = 0; i < 2; i++) Run(Centre(a), "press 1", "frames 2", Centre(b), "release 1", "frames 2");
        LinkManager link = Get<LinkManager>(Content + "/#0");
        Assert.Single(Find(Content).transform.Cast<Transform>(), t => t.tag == "Link");
        Assert.Equal(new[] { a.GetComponent<RectTransform>(), b.GetComponent<RectTransform>() }, new[] { link.target1, link.target2 });
        Run(Centre(b), "press 0", "mouse 1100 100", "release 0", "frames 2");
        RectTransform linkRT = link.GetComponent<RectTransform>();
        Assert.Equal((a.GetComponent<RectTransform>().anchoredPosition + b.GetComponent<RectTransform>().anchoredPosition + new Vector2(200, -100)) / 2, linkRT.anchoredPosition);
        Vector3 middle = linkRT.position;
        Run($"mouse {middle.x} {middle.y}", "key Delete", "frames 2");
        Assert.False(link);
        Run(Centre(a), "press 1", "frames 2", "mouse 700 150", "release 1", "frames 2");
        Assert.Equal(3, Cards().Count);
        Assert.True(Find("Canvas/EditorWindows/ElementEditor").activeSelf);
        Run("click Canvas/EditorWindows/ElementEditor/Form/Cancel", "frames 3");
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
        Assert.Equal("plan.mmsd", Text(PathEditor + "/FileName"));
        Run("click " + PathEditor + "/OK", "frames 2");
        MindmapData saved = JsonUtility.FromJson<MindmapData>(File.ReadAllText(Path.Combine(Dir, "plan.mmsd")));
        Assert.Equal("Plan", saved.elements.Single().title);
        Assert.Equal("plan.mmsd", Text("Canvas/TopTab/Tab 0/maskObj/Label"));
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/Windows/#2/Header/Save", "frames 2");
        SavePath(Dir, "plan.mmsd");
        Assert.Equal("ファイルは既に存在します。\n上書きしますか？", Text(Dialog + "/Form/Text"));
        Run("click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        Assert.Empty(JsonUtility.FromJson<MindmapData>(File.ReadAllText(Path.Combine(Dir, "plan.mmsd"))).elements);
    }

    [Fact]
    public void Job13_OpenMapIntoTabs()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        GameObject a = Card("A", 400, 300);
        Card("B", 900, 300);
        Run(Centre(a), "press 1", "frames 2", "mouse 1000 350", "release 1", "frames 2");
        Run("click " + Map + "/Header/Save", "frames 2");
        SavePath(Dir, "two.mmsd");
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/Open", "frames 2");
        SavePath(Dir, "two.mmsd");
        Run("frames 12");
        Transform content = Find("Canvas/Windows/#2/Scroll View/Viewport/Scaler/Content").transform;
        Assert.Equal(new[] { "A", "B" }, content.Cast<Transform>().Where(t => t.tag == "Element").Select(t => t.Find("Title").GetComponent<Text>().text));
        LinkManager link = content.Cast<Transform>().Single(t => t.tag == "Link").GetComponent<LinkManager>();
        Assert.Equal("A", link.target1.Find("Title").GetComponent<Text>().text);
        Assert.Equal("two.mmsd", Text("Canvas/TopTab/Tab 1/maskObj/Label"));
        Run("click Canvas/Windows/#2/Scroll View/Viewport/Scaler/Content/#0", "frames 1");
        File.WriteAllText(Path.Combine(Dir, "note.md"), "plain");
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/Open", "frames 2");
        SavePath(Dir, "note.md");
        Assert.Equal("plain", Text(Memo + "/InputField"));
    }

    [Fact]
    public void Job14_SaveMemoAndOpenIt()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMemo", "frames 2", "type " + Memo + "/InputField = first line\nsecond line", "click " + Memo + "/Header/Save", "frames 2");
        Assert.Equal("example.txt", Text(PathEditor + "/FileName"));
        SavePath(Dir, "memo.txt");
        Assert.Equal("first line\nsecond line", File.ReadAllText(Path.Combine(Dir, "memo.txt")));
        Assert.Equal("memo.txt", Text("Canvas/TopTab/Tab 0/maskObj/Label"));
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/Open", "frames 2");
        SavePath(Dir, "memo.txt");
        Assert.Equal("first line\nsecond line", Text("Canvas/Windows/#2/InputField"));
    }
}
