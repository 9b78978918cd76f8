/*
 * Regression tests that each rebuild the app with Start in a fresh temporary folder and then drive
 * it only through AppDriver's host commands, such as clicks, typing, mouse moves and frame steps.
 * They check the effects a user would see: files on disk, which windows are active, tab labels and
 * widths, card positions and the Content rect's size. Each test relies on the state left by its
 * own earlier commands, so the order of the Run calls is part of each check.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static AppDriver;

/// <summary>
/// The faults that were seen on jobs, each through the real scene.
/// </summary>
public class FaultTests
{
    [Fact]
    public void ClosingUnsavedMemoWithYesSavesItThroughMemoSave()
    {
        Start();
        // The memo is typed into but never saved, so closing its tab has to raise the save
        // question.
        Run("click Canvas/Windows/Start/NewMemo", "frames 2", "type " + Memo + "/InputField = keep me");
        Run("click Canvas/TopTab/Tab 0/closeButton", "frames 2", "click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        Assert.False(Find(Dialog).activeSelf);
        // Answering YES opens the path editor, which offers example.txt as the memo's default
        // name.
        Assert.Equal("example.txt", Text(PathEditor + "/FileName"));
        SavePath(Dir, "kept.txt");
        Assert.Equal("keep me", File.ReadAllText(Path.Combine(Dir, "kept.txt")));
    }

    [Fact]
    public void CancellingOverwriteKeepsNotesShownAndAFailedWriteLeavesTabUnsaved()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        // For the map, the window and the object checked for visibility differ (its Content); the
        // memo passes its window for both.
        CancelOverwriteThenFailWrite(Map, Content, "taken.mmsd", "Canvas/TopTab/Tab 0/maskObj/Label", "メモマップ*");
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        // The memo opens in a second tab, so its label is read from Tab 1.
        CancelOverwriteThenFailWrite(Memo, Memo, "taken.txt", "Canvas/TopTab/Tab 1/maskObj/Label", "メモ帳*");
    }

    /// <summary>
    /// Declines to overwrite an existing file, checks that the next Save asks again, then saves to
    /// a folder that doesn't exist.
    /// </summary>
    static void CancelOverwriteThenFailWrite(string window, string shown, string fileName, string label, string unsaved)
    {
        // Putting the file in place first makes the save run into the overwrite question.
        File.WriteAllText(Path.Combine(Dir, fileName), "old");
        Run("click " + window + "/Header/Save", "frames 2");
        SavePath(Dir, fileName);
        Run("click " + Dialog + "/Form/ButtonContent/CancelButton", "frames 2");
        // Cancelling the overwrite must leave the notes visible, not hide them.
        Assert.True(Find(shown).activeSelf);
        Run("click " + window + "/Header/Save", "frames 2");
        // A later Save has to ask for a path again rather than reuse the name whose overwrite was
        // declined.
        Assert.True(Find(PathEditor).activeInHierarchy);
        SavePath(Path.Combine(Dir, "missing"), fileName);
        // The target folder does not exist, so the write fails and the label keeps its trailing
        // asterisk, the unsaved mark.
        Assert.Equal(unsaved, Text(label));
        // The failed save must not have touched the existing file either.
        Assert.Equal("old", File.ReadAllText(Path.Combine(Dir, fileName)));
        // The path editor is cancelled so the caller goes on from a closed editor.
        Run("click " + PathEditor + "/Cancel");
    }

    [Fact]
    public void OpenedMemoSavesBackToItsFile()
    {
        Start();
        File.WriteAllText(Path.Combine(Dir, "notes.txt"), "draft");
        Run("click Canvas/Windows/Start/Open", "frames 2");
        SavePath(Dir, "notes.txt");
        Run("type " + Memo + "/InputField = final", "click " + Memo + "/Header/Save", "frames 2");
        Assert.False(Find("Canvas/EditorWindows/PathEditor").activeSelf);
        Assert.Equal("final", File.ReadAllText(Path.Combine(Dir, "notes.txt")));
    }

    [Fact]
    public void ClosingUnselectedOrMovedTabSavesItAndTurnsOnItsRightNeighbour()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        // Tab 0 holds the map while the memo tab is the selected one, so this closes and saves a
        // tab that is not shown.
        Run("click Canvas/TopTab/Tab 0/closeButton", "frames 2", "click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        SavePath(Dir, "hidden.mmsd");
        Assert.True(File.Exists(Path.Combine(Dir, "hidden.mmsd")));
        // Dragging a tab from x 390 to -20 along the bar moves it to the front, so it is addressed
        // below by position as #0.
        Run("mouse 390 700", "press 0", "mouse -20 700", "release 0");
        Run("click Canvas/TopTab/#0/closeButton", "frames 2", "click " + Dialog + "/Form/ButtonContent/NOButton", "frames 3");
        // Declining to save removes the memo; the test expects Find to throw ArgumentException for
        // its path.
        Assert.Throws<System.ArgumentException>(() => Find(Memo));
        // The neighbour, the map, must be the window turned on.
        Assert.True(Find(Map).activeSelf);
    }

    [Fact]
    public void TabsShareTheCanvasWidthAtScale200()
    {
        // scalep 200 halves the canvas, so a 640-wide screen gives 320 units.
        Start("{\"themeIDp\":0,\"lineStyleIDp\":0,\"useDialogp\":false,\"scalep\":200.0,\"lineWidthp\":10,\"moveSpeedp\":100,\"scrollSensitivityp\":50}");
        Run("screen 640 720");
        for (int i = 0; i < 3; i++) Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2");
        Run("frames 20");
        // Three tabs share (320 − 60) / 3 ≈ 86.667, compared to three decimal places.
        Assert.Equal((640 / 2 - 60) / 3f, Get<RectTransform>("Canvas/TopTab/Tab 2").sizeDelta.x, 3);
    }

    [Fact]
    public void CardDroppedUpAndLeftKeepsTheOthersInsideContent()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        GameObject left = Card("Left", 400, 300);
        RectTransform right = Card("Right", 700, 300).GetComponent<RectTransform>();
        // Far first moves the right card far to the bottom right, so Content has grown to hold it.
        Far(right.gameObject);
        Run(Centre(left), "press 0", "mouse 60 650", "release 0", "frames 2");
        Vector2 size = Get<RectTransform>(Content).sizeDelta;
        // After the other card is dropped up and left, Content must still reach the far card's
        // edge, 200 past its x and 100 below its y.
        Assert.True(size.x >= right.anchoredPosition.x + 200 && size.y >= 100 - right.anchoredPosition.y);
    }

    [Fact]
    public void OpeningMapTakesTheOpenedPathAndAMissingFileKeepsTheMap()
    {
        Start();
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        Card("Plan", 400, 300);
        Run("click " + Map + "/Header/Save", "frames 2");
        SavePath(Dir, "a.mmsd");
        // The copy has the same contents as a.mmsd, so only the tab's stored file name can show
        // which one was opened.
        File.Copy(Path.Combine(Dir, "a.mmsd"), Path.Combine(Dir, "b.mmsd"));
        Run("click " + Map + "/Header/Open", "frames 2");
        SavePath(Dir, "none.mmsd");
        Run("click " + PathEditor + "/Cancel", "frames 2");
        // Opening a missing file and cancelling must leave the map's one card in place.
        Assert.Single(Cards());
        Run("click " + Map + "/Header/Open", "frames 2");
        SavePath(Dir, "b.mmsd");
        Assert.Equal("b.mmsd", Get<TabDataManager>("Canvas/TopTab/Tab 0").pathd.fileName);
    }

    [Fact]
    public void RestoredCardGoesUnderThePointer()
    {
        Start();
        TrashOfThree();
        Card("Stay", 300, 500);
        Run("mouse 640 300", "click " + Map + "/Trash/Scroll View/Viewport/Content/#0/Restore", "frames 2");
        // With the pointer at (640, 300), the restored card's position is 100 left and 50 up of
        // it, which puts its centre under the pointer.
        Assert.Equal(new Vector3(540, 350, 0), Cards().Single(c => c.transform.Find("Title").GetComponent<UnityEngine.UI.Text>().text == "A").transform.position);
    }
}
