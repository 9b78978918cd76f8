/*
 * Plain data types for mind maps, memos, themes and settings, most of them marked Serializable so
 * JsonUtility can write and read them. GlobalData also holds the live settings as statics and
 * applies the zoom to the canvas.
 */
using System;
using UnityEngine.UI;

public class DataClasses : UnityEngine.MonoBehaviour
{
    // Start is called before the first frame update
    void Start(){
        
    }

    // Update is called once per frame
    void Update(){
        
    }
}


/// <summary>
/// One mind-map node: its scene object, position, text, checklist, command and result pair, and
/// reminder, with an undo history for each editable text.
/// </summary>
[Serializable]
public class Element
{
    public UnityEngine.GameObject targetObj;
	public UnityEngine.Vector2 position;

    public string title;
    public string body;

    /// <summary>
    /// IFUndoDataSet has no Serializable attribute, so JsonUtility leaves these undo histories out
    /// when an Element is written to JSON.
    /// </summary>
    public IFUndoDataSet titleUndoData = new IFUndoDataSet();
    public IFUndoDataSet bodyUndoData = new IFUndoDataSet();

    public System.Collections.Generic.List<ListItem> lists = new System.Collections.Generic.List<ListItem>();

    public string command;
    public string result;
    public IFUndoDataSet commandUndoData = new IFUndoDataSet();

    public bool enableReminder = false;
    public string reminder;
    public System.DateTime reminderTime;

    public IFUndoDataSet reminderUndoData = new IFUndoDataSet();
}


[Serializable]
public class ListItem
{
    public bool check;

    public string title;
    public IFUndoDataSet titleUndoData = new IFUndoDataSet();
}

public class UIListItem
{
    public Toggle check;
    public Text title;
}


public class EditorListItem
{
    public InputField titleIF;
    public IFUndo titleIFUndo;
    public Toggle checkToggle;
}

[Serializable]
public class Link
{
	public int id1 = 0;
    public int id2 = 0;
    public UnityEngine.RectTransform rt1;
    public UnityEngine.RectTransform rt2;
}

/// <summary>
/// Root object that MindMapSave writes as JSON: view position, every element, every link and the
/// save location.
/// </summary>
[Serializable]
public class MindmapData
{
    public UnityEngine.Vector2 viewPos;
    public Element[] elements;
    public Link[] links;
    public Pathd pathd;
}

public class Setting
{
    public UnityEngine.GameObject targetObj;
    public Pathd pathd;
}


/// <summary>
/// A save location split into a folder (path) and a file name; a null or missing folder makes the
/// save methods prompt for a location.
/// </summary>
[Serializable]
public class Pathd{
	public string path;  
    public string fileName;
}

/// <summary>
/// The statics hold the settings in use. JsonUtility does not serialize static fields, so the
/// instance fields ending in p mirror them for reading and writing Setting.txt; each is initialized
/// from the current static, so a new GlobalData is a snapshot of the active settings.
/// </summary>
[Serializable]
public class GlobalData
{
    //保存するもの
    public static int themeID = 0;//色テーマのID
    public static int lineStyleID = 0;//線の形
    public static float scale = 100;//表示のズーム
    public static int lineWidth = 10;//線の太さ
    public static int moveSpeed = 100;//カメラの移動速度
    public static int scrollSensitivity = 50;//スクロールの速さ
    public static bool useDialog = false;//ファイルの位置を指定する方式

    public int themeIDp = themeID;//色テーマのID
    public int lineStyleIDp = lineStyleID;//線の形
    public bool useDialogp = useDialog;//ファイルの位置を指定する方式

    public float scalep = scale;//表示のズーム
    public int lineWidthp = lineWidth;//線の太さ
    public int moveSpeedp = moveSpeed;//カメラの移動速度
    public int scrollSensitivityp = scrollSensitivity;//スクロールの速さ

    /// <summary>
    /// Scale is a percentage: 100 gives a canvas scale factor of 1, and 150 gives 1.5.
    /// </summary>
    public static void Apply(){
        DataManager.canvasTrans.gameObject.GetComponent<CanvasScaler>().scaleFactor = (GlobalData.scale / 100);
    }
}

/// <summary>
/// Field names must match the JSON keys in the theme files, and DataManager.SetDictionary copies
/// them into colorDict under the same names.
/// </summary>
public class Theme
{
    public UnityEngine.Color BGColor;
    public UnityEngine.Color baseColor;
    public UnityEngine.Color accentColor;
    public UnityEngine.Color iconColor;
    public UnityEngine.Color sliderHandleColor;
    public UnityEngine.Color textColor;
    public UnityEngine.Color impactColor;
    public UnityEngine.Color elementColor;
    public UnityEngine.Color coverScreenColor;
    public UnityEngine.Color warningColor;
    public UnityEngine.Color lineColor;
}

public class IFUndoDataSet
{
    public System.Collections.Generic.Stack<IFUndoData> undoStates = new System.Collections.Generic.Stack<IFUndoData>();
    public System.Collections.Generic.Stack<IFUndoData> redoStates = new System.Collections.Generic.Stack<IFUndoData>();

    public string nowTest;
}

public class TabAndWindow
{
    public UnityEngine.GameObject tab;
    public UnityEngine.GameObject window;
}
