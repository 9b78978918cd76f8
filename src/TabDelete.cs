using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Closes a tab, asking first to save, discard or cancel when there are unsaved changes.
/// </summary>
public class TabDelete : MonoBehaviourCustom
{
    TabDataManager tabDataManager;
    // Start is called before the first frame update
    void Start()
    {
        tabDataManager = GetComponent<TabDataManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Delete()
    {
        if (tabDataManager.saved)
        {
            tabDataManager.Destroy();
        }
        else
        {
            GetComponent<Toggle>().isOn = true;
            DataManager.confilmationWindowObj.SetActive(true);
            // A memo saves through its window's MemoSave; a map, named .mmsd or not yet saved, through
            // MindMapSave.
            Action saveAction = () => { tabDataManager.window.GetComponent<MemoSave>().Save(); };
            if (FileNameToExtension(tabDataManager.pathd.fileName) == "mmsd" || tabDataManager.window.GetComponent<MemoSave>() == null)
            {
                saveAction = () => { tabDataManager.window.transform.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content").GetComponent<MindMapSave>().Save(); };
            }
            // The dialog is filled one frame after it is turned on so its Start runs first.
            StartCoroutine(DelayFlameEnd(() =>
            {
                DataManager.confilmationWindowObj.GetComponent<ConfilmationManager>().SetData3("変更は保存されていません。\n保存しますか？"
                    , saveAction
                , () => { tabDataManager.Destroy(); }
                , () => { });
            }));
        }
    }
}
