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
}
