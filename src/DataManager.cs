/*
 * Central scene-wide state. At startup it finds the canvas, window containers and editor windows
 * by name, copies inspector values into static fields that other classes read, and loads the white
 * and black themes and the saved settings from files under Application.dataPath. It then builds
 * the color dictionary. Each frame it runs the registered resize callbacks when the screen size
 * changes or the tab expand countdown runs out. Rebuilding the color dictionary briefly sets
 * Time.timeScale to 0, and the color components poll for that to repaint themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.UI;

public class DataManager : MonoBehaviourCustom
{
    //Editor用
    public GameObject inMindmapWindowObj;
    public GameObject inMemoWindowObj;


    //Editor用流し込み
    public GameObject inTabObj;
    public GameObject inElementObj;
    public GameObject inUIListItemObj = null;
    public GameObject inLinkObj;
    public GameObject inAddLinkObj;
    public GameObject inNotificationElementObj;
    public GameObject inTrashElementObj;
    public GameObject inSearchElementObj;

    public float inLimitTabWidth;
    public float inTabMargin;
    public float inMaxTabWidth;
    public float inMinTabWidth;
    public float inTabExpandCountDown;
    public float inNodePositionOfset;
    public float inDoubleClickTime;
    public float inLongPressTime;

    public float inWarpSpeed;
    public float inMaxWarpTime;

    public Sprite inMindmapSprite;
    public Sprite inMemoSprite;

    //ウィンドウたち
    public static List<System.Action> changeSizeActions = new List<System.Action>();
    /// <summary>
    /// Update lowers this every frame. Values at or below -1 are idle; setting it positive
    /// schedules one resize pass once it falls into (-1, 0].
    /// </summary>
    public static float topTabExpandCountDown = -1;
    public static GameObject confilmationWindowObj;
    public static GameObject elementEditorObj;
    public static GameObject settingEditorObj;
    public static GameObject PathEditorObj;


    public static GameObject DataManagerObj;

    //基本データ
	public static Transform canvasTrans;
	public static Transform windowsTrans;
    public static Transform editorWindowsTrans;
    public static Transform topTabTrans;
	public static GameObject tabObj;
    public static GameObject mindmapWindowObj;
    public static GameObject memoWindowObj;
    public static GameObject addTab;
    public static GameObject elementObj;
    public static GameObject uiListItemObj = null;
    public static GameObject linkObj;
    public static GameObject addLinkObj;
    public static GameObject notificationElementObj;
    public static GameObject trashElementObj;
    public static GameObject searchElementObj;

	public static ToggleGroup topTabGroup;

    //クラスから参照しやすいようにstaticに回収
	public static float limitTabWidth;
	public static float maxTabWidth;
	public static float minTabWidth;
	public static float tabMargin;
    public static float tabExpandCoundDown;
    public static float nodePositionOfset;
    public static float longPressTime;
    public static float doubleClickTime;

    public static float warpSpeed;
    public static float maxWarpTime;

    //基本はfalse固定だが何か用途があるかも知んないからここに置いとく
    public static bool lockFitView = false;
    public static bool lockMoveView= false;


    //色テーマ
    public static Theme whiteTheme;
    public static Theme blackTheme;
    public static Theme customTheme;

    //アイコン
    public static Sprite mindmapSprite;
    public static Sprite memoSprite;


    /// <summary>
    /// Screen size seen in the previous frame; it starts at (0,0), so on any nonzero screen the
    /// first Update runs the resize callbacks.
    /// </summary>
    Vector2 oldDispWidth;


    //色テーマ管理
    public static Dictionary<string,Color> colorDict;


    // Start is called before the first frame update
    void Start()
    {   
        //基礎データ見つけ
        canvasTrans = GameObject.Find("Canvas").transform;
        // Each Find looks up a direct child by exact name; a missing child yields null and the
        // chained access throws, stopping the rest of Start.
        windowsTrans = canvasTrans.Find("Windows").transform;
        editorWindowsTrans = canvasTrans.Find("EditorWindows").transform;
        topTabTrans = canvasTrans.Find("TopTab").transform;
        topTabGroup = topTabTrans.gameObject.GetComponent<ToggleGroup>();

        addTab = topTabTrans.Find("AddTab").gameObject;
        confilmationWindowObj = editorWindowsTrans.Find("ComfilmationWindow").gameObject;
        elementEditorObj = editorWindowsTrans.Find("ElementEditor").gameObject;
        settingEditorObj = editorWindowsTrans.Find("SettingEditor").gameObject;
        PathEditorObj = editorWindowsTrans.Find("PathEditor").gameObject;

        DataManagerObj = gameObject;


        //識別子処理
        tabObj = inTabObj;
        limitTabWidth = inLimitTabWidth;
        maxTabWidth =inMaxTabWidth;
        minTabWidth =inMinTabWidth;
        tabMargin = inTabMargin;
        tabExpandCoundDown = inTabExpandCountDown;
        longPressTime = inLongPressTime;
        doubleClickTime = inDoubleClickTime;
        nodePositionOfset = inNodePositionOfset;
        elementObj = inElementObj;
        uiListItemObj = inUIListItemObj;
        // Both theme files must exist; File.ReadAllText throws on a missing file, which aborts
        // Start before colorDict is built.
        string currentDirectry = Application.dataPath + "/Config/Theme/";
        whiteTheme = JsonUtility.FromJson<Theme>(File.ReadAllText(currentDirectry + "white.txt"));
        blackTheme = JsonUtility.FromJson<Theme>(File.ReadAllText(currentDirectry + "black.txt"));
        linkObj = inLinkObj;
        addLinkObj = inAddLinkObj;

        //アイコン
        mindmapSprite = inMindmapSprite;
        memoSprite = inMemoSprite;

        notificationElementObj = inNotificationElementObj;
        trashElementObj = inTrashElementObj;
        mindmapWindowObj = inMindmapWindowObj;
        memoWindowObj = inMemoWindowObj;
        searchElementObj = inSearchElementObj;


        warpSpeed = inWarpSpeed;
        maxWarpTime = inMaxWarpTime;

        // Setting.txt is read through GlobalData's instance fields and copied into the statics,
        // then Apply sets the canvas zoom from the loaded scale.
        GlobalData setting = JsonUtility.FromJson<GlobalData>(File.ReadAllText(Application.dataPath + "/Config/Setting.txt"));
        GlobalData.themeID = setting.themeIDp;
        GlobalData.lineStyleID = setting.lineStyleIDp;
        GlobalData.useDialog = setting.useDialogp;

        GlobalData.scale = setting.scalep;
        GlobalData.lineWidth = setting.lineWidthp;
        GlobalData.moveSpeed = setting.moveSpeedp;
        GlobalData.scrollSensitivity = setting.scrollSensitivityp;
        GlobalData.Apply();

        //色テーマの設定
        SetDictionary();
    }

    // Update is called once per frame
    void Update()
    {

        //画面が変形されたか・時間カウントに合わせ動作を起こす
        topTabExpandCountDown -= Time.deltaTime;

        // Ceil of the countdown is 0 only while it lies in (-1, 0]. For example, a countdown set
        // to 0.5 reaches about -0.02 after a few frames; Ceil gives 0 and the callbacks run once.
        if(oldDispWidth != new Vector2(Screen.width,Screen.height) || Mathf.Ceil(topTabExpandCountDown) == 0){
            ChangeSizeAction();

            // At -1 or below, Ceil stays at -1 or lower, so the pass does not repeat until the
            // countdown is set again.
            topTabExpandCountDown = -1f;//なんとなく-1にしておきたい
        }
        // Stored after the comparison so the next frame compares against this frame's size.
        oldDispWidth = new Vector2(Screen.width,Screen.height);
    }


    void ChangeSizeAction()
    {
        foreach(System.Action action in changeSizeActions){
            action();
        }
    }

    /// <summary>
    /// Picks the theme by GlobalData.themeID: 0 is white and 1 is black. Any other ID keeps a new
    /// Theme whose colors are all the default (0,0,0,0).
    /// </summary>
    public void SetDictionary()
    {
        Theme themeClass = new Theme();
        switch (GlobalData.themeID)
        {
            case 0:
                themeClass = whiteTheme;
                break;

            case 1:
                themeClass = blackTheme;
                break;
            default:
                break;
        }


        // These keys are the strings that components put in their colorCode fields; a key missing
        // here makes their lookups throw KeyNotFoundException.
        Dictionary<string,Color> dict = new Dictionary<string,Color>()
        {
            {"BGColor",themeClass.BGColor},
            {"baseColor",themeClass.baseColor},
            {"accentColor",themeClass.accentColor},
            {"iconColor",themeClass.iconColor},
            {"textColor",themeClass.textColor},
            {"impactColor",themeClass.impactColor},
			{"coverScreenColor",themeClass.coverScreenColor},
            {"elementColor",themeClass.elementColor},
            {"lineColor",themeClass.lineColor},
            {"sliderHandleColor",themeClass.sliderHandleColor},
            {"warningColor",themeClass.warningColor},
        };

        colorDict = dict;


        // The pause is the repaint signal: color components check Time.timeScale == 0 in Update
        // and reapply their colors, and the deferred action resumes time.
        Time.timeScale = 0;
        StartCoroutine(DelayFlameEnd(() =>
        {
            Time.timeScale = 1;
        }));
    }
}
