/*
 * Links a window to its tab. OpenSetting shows the shared settings editor with this window's path,
 * and SetSetting writes an edited path back to the tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowDataManager : MonoBehaviourCustom {
    public TabDataManager tabDataManager;
    public float scale = 1f;
    // Start is called before the first frame update
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OpenSetting()
    {
        DataManager.settingEditorObj.SetActive(true);

        Setting setting = new Setting();
        setting.targetObj = gameObject;
        setting.pathd = tabDataManager.pathd;

        // Deferred so that the just-activated editor has started before it receives the setting.
        StartCoroutine(DelayFlameEnd(()=> {
            DataManager.settingEditorObj.GetComponent<SettingEditorManager>().SetSetting(setting);
        }));
    }

    public void SetSetting(Setting setting)
    {
        tabDataManager.pathd = setting.pathd;
    }
}
