/*
 * Opens a file in a new tab. As in OpenFile, the path comes from the system dialog or from the
 * path editor. OpenAt then creates a mind-map tab for .mmsd files or a memo tab for anything else,
 * and has that tab's OpenFile load the path after a frame delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OpenNewWindow : MonoBehaviourCustom {
    public TabAdd tabAdd;
	// Start is called before the first frame update
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Open()
    {
        Pathd pathd = new Pathd();
        if (GlobalData.useDialog)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();

            ofd.Filter = "テキストファイル(*.txt)|*.txt|MMSDファイル(*.mmsd)|*.mmsd|すべてのファイル(*.*) | *.*";

            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            pathd = Fullpath2PathFile(ofd.FileName);

            OpenAt(pathd);
        }
        else
        {
            DataManager.PathEditorObj.SetActive(true);

            StartCoroutine(DelayFlameEnd(() => {
                // An empty extension lets PathEditorManager.OK accept any file name.
                DataManager.PathEditorObj.GetComponent<PathEditorManager>().GetPath(pathd, "", "開くファイルのパスを指定してください。", () => {
                    OpenAt(pathd);
                });
            }));
        }
    }

    private void OpenAt(Pathd pathd)
    {
        if (FileNameToExtension(pathd.fileName) == "mmsd")
        {
            // For a mind map the OpenFile component sits on the window's Content object; for a
            // memo it sits on the window itself.
            GameObject newWindowFormat = tabAdd.AddMindMap().window.transform.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content").gameObject;
            newWindowFormat.GetComponent<OpenFile>().OpenAtReserv(pathd);
        }
        else
        {

            GameObject newWindowFormat = tabAdd.AddMemo().window;
            newWindowFormat.GetComponent<OpenFile>().OpenAtReserv(pathd);

        }
     }

}
