using UnityEngine;
using System.Windows.Forms;


public class Testtttt : MonoBehaviour
{
    // Use this for initialization
    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            OpenExistFile();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            OpenExistFileV2();
        }
    }
    public void OpenExistFile()
    {
        OpenFileDialog OpenSavedDlg = new OpenFileDialog();
        OpenSavedDlg.ShowDialog();
        string fullPath = OpenSavedDlg.FileName;
        OpenSavedDlg.Dispose();
        // Cancelling the dialog leaves FileName empty, so nothing is logged.
        if (string.IsNullOrEmpty(fullPath))
        {
            return;
        }

        // Splits on either separator: the last piece is the file name and the rest, less one
        // separator, is the folder. Example: "C:\a\b.txt" logs "C:\a" then "b.txt".
        string[] pathParts = fullPath.Split('\\', '/');
        int fileNameLength = pathParts[pathParts.Length - 1].Length;
        Debug.Log(fullPath.Substring(0, fullPath.Length - fileNameLength - 1));
        Debug.Log(pathParts[pathParts.Length - 1]);
    }
    public void OpenExistFileV2()
    {
    }
}
