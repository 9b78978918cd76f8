using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the app as the start does, in a folder of its own, and drives it with the host's commands.
/// </summary>
static class AppDriver
{
    public const string Map = "Canvas/Windows/MindmapWindow(Clone)";
    public const string Content = Map + "/Scroll View/Viewport/Scaler/Content";
    public const string Memo = "Canvas/Windows/MemoWindow(Clone)";
    public const string Editor = "Canvas/EditorWindows/ElementEditor/Form/Scroll View/Viewport/Content";
    public const string Dialog = "Canvas/EditorWindows/ComfilmationWindow";
    public const string PathEditor = "Canvas/EditorWindows/PathEditor/Form";
    public static string Dir;
    public static bool Running;

    public static void Start(string setting = null)
    {
        Console.SetError(TextWriter.Null);
        Dir = Path.Combine(Path.GetTempPath(), "mindmap-" + Guid.NewGuid().ToString("N"));
        string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
        foreach (string file in Directory.GetFiles(config, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(Dir, "Config", file.Substring(config.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        if (setting != null) File.WriteAllText(Path.Combine(Dir, "Config", "Setting.txt"), setting);
        Application.dataPath = Dir;
        DataManager.changeSizeActions.Clear();
        DataManager.lockFitView = false;
        Running = true;
        MainScene.Build();
        Run("frames 2");
    }

    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        foreach (string command in commands) Running &= Host.Command(command, output);
        return output.ToString();
    }

    public static GameObject Find(string path) => Host.Find(path);

    public static T Get<T>(string path) => Host.Find(path).GetComponent<T>();

    public static string Text(string path)
    {
        var field = Get<UnityEngine.UI.InputField>(path);
        return field != null ? field.text : Get<UnityEngine.UI.Text>(path).text;
    }

    public static void DoubleClick(float x, float y)
    {
        Run($"mouse {x} {y}", "press 0", "release 0", "press 0", "release 0", "frames 2");
    }

    /// <summary>
    /// A new card made by a double click at x, y, titled and completed.
    /// </summary>
    public static GameObject Card(string title, float x, float y, params string[] edits)
    {
        DoubleClick(x, y);
        Run("type " + Editor + "/Title = " + title);
        Run(edits);
        Run("click Canvas/EditorWindows/ElementEditor/Form/Complete", "frames 2");
        return Cards().First(c => c.transform.Find("Title").GetComponent<UnityEngine.UI.Text>().text == title);
    }

    public static List<GameObject> Cards()
    {
        return Find(Content).transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.tag == "Element").ToList();
    }

    /// <summary>
    /// The screen point at the centre of a card.
    /// </summary>
    public static string Centre(GameObject card)
    {
        var rt = card.GetComponent<RectTransform>();
        Vector3 p = rt.position;
        float scale = Find(Map + "/Scroll View/Viewport/Scaler").transform.localScale.x * GlobalData.scale / 100;
        return $"mouse {p.x + rt.sizeDelta.x / 2 * scale} {p.y - rt.sizeDelta.y / 2 * scale}";
    }

    /// <summary>
    /// Cards A and B on the open map, linked from A to B.
    /// </summary>
    public static void TwoLinkedCards()
    {
        GameObject a = Card("A", 400, 300);
        Card("B", 900, 300);
        Run(Centre(a), "press 1", "frames 2", "mouse 1000 350", "release 1", "frames 2");
    }

    /// <summary>
    /// Answers the path editor with a folder and a file name.
    /// </summary>
    public static void SavePath(string folder, string fileName)
    {
        Run("type " + PathEditor + "/FilePath = " + folder, "type " + PathEditor + "/FileName = " + fileName, "click " + PathEditor + "/OK", "frames 2");
    }

    /// <summary>
    /// Drags a card far to the bottom right, so the map outgrows the screen.
    /// </summary>
    public static void Far(GameObject card)
    {
        Run(Centre(card), "press 0", "mouse 2500 -1000", "release 0", "frames 2");
    }

    /// <summary>
    /// A new map whose cards A, B and C were deleted, with its trash open.
    /// </summary>
    public static void TrashOfThree()
    {
        Run("click Canvas/Windows/Start/NewMindMap", "frames 2");
        foreach (string title in new[] { "A", "B", "C" })
        {
            GameObject card = Card(title, 400, 300);
            Run(Centre(card), "press 0", "release 0", "press 0", "release 0", "frames 2", "click Canvas/EditorWindows/ElementEditor/Form/Delete", "frames 2", "click " + Dialog + "/Form/ButtonContent/YESButton", "frames 2");
        }
        Run("click " + Map + "/Header/TrashButton", "frames 3");
    }

    /// <summary>
    /// A click on the row moves the view more than 1000 to the left, to the card that Far moved.
    /// </summary>
    public static void AssertClickMovesViewToFarCard(string row)
    {
        float before = Get<RectTransform>(Content).anchoredPosition.x;
        Run("click " + row, "frames 60");
        Xunit.Assert.True(Get<RectTransform>(Content).anchoredPosition.x < before - 1000);
    }
}
