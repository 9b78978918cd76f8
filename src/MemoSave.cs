/*
 * Saves a memo tab's text to a .txt file and marks the tab saved. When the tab has no existing
 * folder, Save asks for a location, either through a Windows Forms save dialog or through the
 * in-app PathEditor, which asks before overwriting an existing file. Any exception in this flow
 * falls back to the PathEditor without the overwrite check, and SaveAt does the actual write.
 */
using UnityEngine;
using System.IO;
using System.Windows.Forms;

public class MemoSave : MonoBehaviourCustom
{
    UnityEngine.UI.InputField inputField;
    TabDataManager tabDataManager;

    // Start is called before the first frame update
    void Start()
    {
        inputField = transform.Find("InputField").gameObject.GetComponent<UnityEngine.UI.InputField>();
        // The tab record comes from this object's WindowDataManager; Save and SaveAt read and
        // update its pathd, saved and tabTitle.
        tabDataManager = GetComponent<WindowDataManager>().tabDataManager;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Save()
    {
		try{
			// Directory.Exists returns false for a null or empty path, so a tab that was never
			// saved goes to the location prompt, while one with an existing folder is written in
			// place.
			if(!Directory.Exists(tabDataManager.pathd.path)){
				// useDialog is loaded from Setting.txt by DataManager at startup.
				if(GlobalData.useDialog){
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.AddExtension = true;
					saveFileDialog.Filter = "テキストファイル(*.txt)|*.txt";
					saveFileDialog.ShowDialog();
					saveFileDialog.Dispose();
                    
                    // The chosen full path is converted into a Pathd, the folder and file name
                    // pair that SaveAt writes to.
                    Pathd pathd = Fullpath2PathFile(saveFileDialog.FileName);
                    SaveAt(pathd);
				}else{
					DataManager.PathEditorObj.SetActive(true);
                    // The PathEditor is activated first and GetPath is called in a deferred
                    // action; its callback then checks the location held in tabDataManager.pathd.
                    StartCoroutine(DelayFlameEnd(() =>
                    {
                        //エディター表示・パスの入力を委託
                        DataManager.PathEditorObj.GetComponent<PathEditorManager>().GetPath(tabDataManager.pathd,"txt","保存先を指定してください。\n設定から変更できます。",()=>{
                            //上書き検知
                            if(File.Exists(tabDataManager.pathd.path + "/" + tabDataManager.pathd.fileName)){
                                Debug.Log("Concrift");

                                // On a name clash the confirmation window decides: yes overwrites,
                                // and no clears pathd.path so the next Save prompts again.
                                DataManager.confilmationWindowObj.SetActive(true);
                                StartCoroutine(DelayFlameEnd(() =>
                                {
                                    //はい押下→ファイルを作成・保存準備
                                    DataManager.confilmationWindowObj.GetComponent<ConfilmationManager>().SetData2("ファイルは既に存在します。\n上書きしますか？",()=>{
                                        SaveAt(tabDataManager.pathd);
                                    },()=>{
                                        tabDataManager.pathd.path = null;
                                    });
                                }));
                            }else{
                                SaveAt(tabDataManager.pathd);
                                Debug.Log("OK");
                            }
                        });
                    }));
				}
			}else{
                SaveAt(tabDataManager.pathd);
            }
        }catch{
			// Fallback for any exception above: the location is asked for again and written
			// without an overwrite check.
			DataManager.PathEditorObj.SetActive(true);
            StartCoroutine(DelayFlameEnd(() =>
            {
                //エディター表示・パスの入力を委託
                DataManager.PathEditorObj.GetComponent<PathEditorManager>().GetPath(tabDataManager.pathd,"txt","保存先を指定してください。\n設定から変更できます。",()=>{
                    SaveAt(tabDataManager.pathd);
                });
            }));
        }
        

    }

    /// <summary>
    /// The tab is marked saved and retitled after the write, so a write that fails leaves it unsaved.
    /// </summary>
    void SaveAt(Pathd pathd)
    {
        Debug.Log("Write:" + PathFile2Fullpath(pathd));
        File.WriteAllText(PathFile2Fullpath(pathd), inputField.text);
        tabDataManager.saved = true;
        tabDataManager.tabTitle = pathd.fileName;
    }
}
