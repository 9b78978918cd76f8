/*
 * Exercises UI rules end to end. Each test calls Start, feeds AppDriver's Run a script of steps
 * such as clicks, typing, key holds and frame waits, and then asserts on the resulting objects,
 * texts, sizes and files. Paths are built from AppDriver constants such as Map, Content and
 * Editor. Frame waits between steps let the interface update before the next step or assertion
 * reads it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static AppDriver;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void PathEditorAddsAMissingExtension()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click " + Map + "/Header/Save", "frames 2");
        SavePath(Dir, "plan");
        // Typing "plan" must show "plan.mmsd" in the name field, and no file may be written yet.
        Assert.Equal("plan.mmsd", Text(PathEditor + "/FileName"));
        Assert.False(File.Exists(Path.Combine(Dir, "plan.mmsd")));
    }

    [Fact]
    public void PathEditorCancelRevertsTheMapDefaults()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click " + Map + "/Header/Save", "frames 2", "click " + PathEditor + "/Cancel", "frames 1");
        Pathd pathd = Get<TabDataManager>("Canvas/TopTab/Tab 0").pathd;
        // Cancel must leave the tab's path and file name null, the state of a new map.
        Assert.Null(pathd.path);
        Assert.Null(pathd.fileName);
        Assert.False(Find("Canvas/EditorWindows/PathEditor").activeSelf);
    }

    [Fact]
    public void FitterKeepsMapAtLeastScreenSizedAtTheZoom()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("A", 400, 300);
        Assert.Equal(Vector2.zero, Get<RectTransform>(Content + "/#0").anchoredPosition);
        Run("click " + Map + "/Header/ZoomOut", "frames 1");
        // After zooming out, the content must measure 2490 by 1250.
        Assert.Equal(new Vector2(1240 * 2 + 10, 620 * 2 + 10), Get<RectTransform>(Content).sizeDelta);
    }

    [Fact]
    public void TabsGrowBackAnimated()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "screen 150 720", "frames 5", "screen 1280 720", "frames 2");
        float width = Get<RectTransform>("Canvas/TopTab/Tab 0").sizeDelta.x;
        // A width strictly between 61 and 199 two frames after the screen widens shows the tab is
        // growing in steps rather than jumping. After 20 more frames it must reach 200.
        Assert.InRange(width, 61, 199);
        Run("frames 20");
        Assert.Equal(200, Get<RectTransform>("Canvas/TopTab/Tab 0").sizeDelta.x);
        Assert.Equal("TopTab", Find("Canvas/TopTab/AddTab").transform.parent.name);
    }

    [Fact]
    public void TabCannotBeDraggedPastAddTab()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        // Drags from x 210 to x 600. Tab 1 must keep sibling index 1, so it cannot end up after
        // AddTab.
        Run("mouse 210 700", "press 0", "mouse 600 700", "release 0");
        Assert.Equal(1, Find("Canvas/TopTab/Tab 1").transform.GetSiblingIndex());
    }

    [Fact]
    public void UndoStacks()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        DoubleClick(400, 300);
        string title = Editor + "/Title", body = Editor + "/Body";
        // Holding Ctrl+Z for 40 frames undoes "abc" and "ab", and the title must stop at "a", its
        // first typed value.
        Run("type " + title + " = a", "type " + title + " = ab", "type " + title + " = abc", "hold LeftControl", "hold Z", "frames 40", "free Z", "free LeftControl");
        Assert.Equal("a", Text(title));
        // After undoing "ab" back to "a", typing "ac" and then pressing Ctrl+Y must leave "ac".
        Run("type " + body + " = a", "type " + body + " = ab", "hold LeftControl", "key Z", "free LeftControl", "type " + body + " = ac", "hold LeftControl", "key Y", "free LeftControl");
        Assert.Equal("ac", Text(body));
    }

    [Fact]
    public void SearchCountsWholeMatches()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("aaaa", 400, 300);
        const string results = Map + "/Search/Scroll View/Viewport/Content";
        Run("type " + Map + "/Search/IF = aa", "frames 2");
        // "aa" in "aaaa" counts 2 whole matches, not 3 overlapping ones.
        Assert.Equal("2: aaaa", Text(results + "/#0/Mask/Text"));
        Run("type " + Map + "/Search/IF = ", "frames 2");
        // An empty query must clear every result row.
        Assert.Empty(Find(results).transform.Cast<Transform>());
    }

    [Fact]
    public void BadgeCountsRemindersUpTo99()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "wait 16");
        Assert.False(Find(Map + "/Header/NotiButton/TextBG").activeSelf);
        // One hundred elements with reminders enabled exceed the badge's limit.
        var map = new MindmapData()
        {
            elements = Enumerable.Range(0, 100).Select(i => new Element() { title = "r" + i, body = "", command = "", result = "", reminder = "", enableReminder = true }).ToArray(),
            links = new Link[0],
            pathd = new Pathd() { path = Dir, fileName = "many.mmsd" },
        };
        File.WriteAllText(Path.Combine(Dir, "many.mmsd"), JsonUtility.ToJson(map));
        Run("click " + Map + "/Header/Open", "frames 2");
        SavePath(Dir, "many.mmsd");
        Run("wait 16");
        // With 100 reminders the badge must show "99+" instead of the count.
        Assert.Equal("99+", Text(Map + "/Header/NotiButton/TextBG/Text"));
    }

    [Fact]
    public void ShiftClickSelectsRangeUpwards()
    {
        Start();
        TrashOfThree();
        const string rows = Map + "/Trash/Scroll View/Viewport/Content";
        // Row #2 is toggled first and row #0 is then shift-clicked. All rows #0 to #2 must end up
        // on.
        Run("mouse 1000 581", "click " + rows + "/#2/Toggle", "mouse 1000 641", "hold LeftShift", "click " + rows + "/#0/Toggle", "free LeftShift");
        Assert.All(Find(rows).transform.Cast<Transform>(), t => Assert.True(t.Find("Toggle").GetComponent<Toggle>().isOn));
    }

    [Fact]
    public void EditorFormStaysEvenAndWithinScreen()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        DoubleClick(400, 300);
        RectTransform form = Get<RectTransform>("Canvas/EditorWindows/ElementEditor/Form");
        Get<RectTransform>(Editor).sizeDelta = new Vector2(400, 301);
        Run("frames 1");
        // A height of 301 must give the form an even height of 302.
        Assert.Equal(302, form.sizeDelta.y);
        Get<RectTransform>(Editor).sizeDelta = new Vector2(400, 5000);
        Run("frames 1");
        // A height of 5000 must be clamped to 720.
        Assert.Equal(720, form.sizeDelta.y);
    }
}
