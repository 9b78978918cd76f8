/*
 * Backs the settings form. Start caches the controls by child name, so it must run before
 * SetSetting, which fills them from a window's save path and the static GlobalData values. Appry
 * rounds the sliders, stores the control values in GlobalData, applies them, rebuilds
 * DataManager's dictionary and saves a serialized GlobalData as JSON. OK then hands the path and
 * file name to the WindowDataManager of the object given in SetSetting and hides the form; Cancel
 * only hides it.
 */
using System.Runtime;
using System.Xml.Serialization;
using System.IO;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class SettingEditorManager : MonoBehaviour {

    private Transform contentTrans;
    private InputField savePathIF;
    private InputField fileNameIF;
    private Slider scaleSlider;
    private GameObject targetObj;
    private Dropdown themeDropdown;
    private Dropdown lineStyleDropdown;
    private Dropdown pathSelectDropdown;
    private Slider lineWidthSlider;
    private Slider moveSpeedSlider;
    private Slider scrollSensitivitySlider;

    // Use this for initialization
    void Start () {
        contentTrans = transform.Find("Form").Find("Scroll View").Find("Viewport").Find("Content");
        savePathIF = contentTrans.Find("SavePath").Find("IF").GetComponent<InputField>();
        fileNameIF = contentTrans.Find("FileName").Find("IF").GetComponent<InputField>();
        scaleSlider = contentTrans.Find("Scale").Find("Slider").GetComponent<Slider>();
        themeDropdown = contentTrans.Find("Theme").Find("Dropdown").GetComponent<Dropdown>();
        lineStyleDropdown = contentTrans.Find("LineStyle").Find("Dropdown").GetComponent<Dropdown>();
        pathSelectDropdown = contentTrans.Find("PathSelect").Find("Dropdown").GetComponent<Dropdown>();
        lineWidthSlider = contentTrans.Find("LineWidth").Find("Slider").GetComponent<Slider>();
        moveSpeedSlider = contentTrans.Find("MoveSpeed").Find("Slider").GetComponent<Slider>();
        scrollSensitivitySlider = contentTrans.Find("Scroll").Find("Slider").GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SetSetting(Setting setting)
    {
        savePathIF.text = setting.pathd.path;
        fileNameIF.text = setting.pathd.fileName;
        targetObj = setting.targetObj;

        scaleSlider.value = GlobalData.scale;
        themeDropdown.value = GlobalData.themeID;
        lineStyleDropdown.value = GlobalData.lineStyleID;
        lineWidthSlider.value = GlobalData.lineWidth;
        moveSpeedSlider.value = GlobalData.moveSpeed;
        scrollSensitivitySlider.value = GlobalData.scrollSensitivity;
        // Dropdown index 1 means using the dialog and 0 means not; Appry maps any nonzero index
        // back to true.
        if (GlobalData.useDialog)
        {
            pathSelectDropdown.value = 1;
        }else
        {
            pathSelectDropdown.value = 0;
        }
    }
    public void GetSetting()
    {
    }


    public void OK()
    {
        Setting setting = new Setting();
        setting.pathd = new Pathd();
        setting.pathd.path = savePathIF.text;
        setting.pathd.fileName = fileNameIF.text;

        Appry();


        // A failed hand-over, such as a missing target or component, is only logged; the global
        // settings have already been applied and saved by then.
        try
        {
            targetObj.GetComponent<WindowDataManager>().SetSetting(setting);
        }
        catch
        {
            Debug.Log(targetObj);
        }

        gameObject.SetActive(false);
    }
    public void Appry()
    {
        // Slider values are rounded to whole numbers: 1.6 becomes 2.
        GlobalData.scale = Mathf.RoundToInt(scaleSlider.value);
        GlobalData.themeID = themeDropdown.value;
        GlobalData.lineStyleID = lineStyleDropdown.value;
        GlobalData.lineWidth = Mathf.RoundToInt(lineWidthSlider.value);
        GlobalData.moveSpeed = Mathf.RoundToInt(moveSpeedSlider.value);
        GlobalData.scrollSensitivity = Mathf.RoundToInt(scrollSensitivitySlider.value);
        if (pathSelectDropdown.value == 0)
        {
            GlobalData.useDialog = false;
        }else
        {
            GlobalData.useDialog = true;
        }

        Debug.Log(GlobalData.themeID);

        GlobalData.Apply();
        // Refreshes DataManager's dictionary after GlobalData.Apply, through the object named
        // MainManagers.
        GameObject.Find("MainManagers").GetComponent<DataManager>().SetDictionary();

        string json = JsonUtility.ToJson(new GlobalData());
        // Overwrites Setting.txt in the Config folder under Application.dataPath;
        // File.WriteAllText throws if that folder does not exist.
        File.WriteAllText(Application.dataPath + "/Config/Setting.txt", json);
    }

    public void Cancel()
    {
        gameObject.SetActive(false);
    }
}
