using System.IO;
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
        Run("click Canvas/Windows/Start/NewMemo", "frames 2", "type " + Memo + "/InputField = keep me");
        Run("click Canvas/TopTab/Tab 0/closeButton", "frames 2", "click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        Assert.False(Find(Dialog).activeSelf);
        Assert.Equal("example.txt", Text(PathEditor + "/FileName"));
        SavePath(Dir, "kept.txt");
        Assert.Equal("keep me", File.ReadAllText(Path.Combine(Dir, "kept.txt")));
    }

    [Fact]
    public void CancellingOverwriteKeepsNotesShown()
    {
        Start();
        File.WriteAllText(Path.Combine(Dir, "taken.mmsd"), "old");
        File.WriteAllText(Path.Combine(Dir, "taken.txt"), "old");
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2", "click " + Map + "/Header/Save", "frames 2");
        SavePath(Dir, "taken.mmsd");
        Run("click " + Dialog + "/Form/ButtonContent/CancelButton", "frames 2");
        Assert.True(Find(Content).activeSelf);
        Run("click Canvas/TopTab/AddTab", "click Canvas/Windows/Start/NewMemo", "frames 2", "click " + Memo + "/Header/Save", "frames 2");
        SavePath(Dir, "taken.txt");
        Run("click " + Dialog + "/Form/ButtonContent/CancelButton", "frames 2");
        Assert.True(Find(Memo).activeSelf);
        Assert.Equal("old", File.ReadAllText(Path.Combine(Dir, "taken.mmsd")));
        Assert.Equal("old", File.ReadAllText(Path.Combine(Dir, "taken.txt")));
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
}
