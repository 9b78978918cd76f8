/*
 * Shared helpers for script components. Two coroutines run an action after one or n end-of-frame
 * waits, and they do nothing until given to StartCoroutine. Other helpers call an action while
 * catching and dropping any exception, destroy a transform's children, and convert between a full
 * path and a Pathd.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Base class of most scripts: delays to the end of a frame, a guarded call and path helpers.
/// </summary>
public class MonoBehaviourCustom : MonoBehaviour
{
    public IEnumerator DelayFlameEnd(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }

    /// <summary>
    /// With n at 0 or less, the action runs at once, on the first step.
    /// </summary>
    public IEnumerator DelayNFlameEnd(int n, Action action)
    {
        for (int i = 0; i < n; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        action();
    }

    public void TryAction(Action action)
    {
        try
        {
            action();
        }
        catch
        {
        }
    }

    public void DestroyChild(Transform parent)
    {
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }
    }

    public Pathd Fullpath2PathFile(string fullpath)
    {
        return new Pathd() { path = Path.GetDirectoryName(fullpath), fileName = Path.GetFileName(fullpath) };
    }

    public string PathFile2Fullpath(Pathd pathd)
    {
        return pathd.path + "/" + pathd.fileName;
    }

    /// <summary>
    /// Takes the text after the last dot: "a.b.txt" gives "txt", and null or a name with no dot
    /// gives an empty string.
    /// </summary>
    public string FileNameToExtension(string fileName)
    {
        if (fileName == null || fileName.LastIndexOf('.') < 0)
        {
            return "";
        }
        return fileName.Substring(fileName.LastIndexOf('.') + 1);
    }
}
