/*
 * Manages one tab button. Its toggle shows or hides the tab's window, and its label shows the
 * title with a trailing * while the tab is unsaved. Destroy removes the window, selects the
 * following tab and removes the tab itself one frame later.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabDataManager : MonoBehaviourCustom {
    public Pathd pathd = new Pathd();
    private bool insaved;
    public GameObject window;
    private string inTabTitle;
    private Text tabNameText;
    private Toggle toggle;
    private TabName tabName;
    // Start is called before the first frame update
    void Start () {
        if (window == null)
        {
            Debug.Log("InspectorNotSet:" + window);
        }
        tabName = transform.parent.GetComponent<TabName>();
        toggle = GetComponent<Toggle>();
        tabNameText = transform.Find("maskObj").Find("Label").GetComponent<Text>();
        ShowTabName();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnValueChange()
    {
        //例外処理によって確実にwindowに破棄済みのオブジェクトをセットしないように;
        try
        {
            window.SetActive(toggle.isOn);
        }
        catch
        {
        }
    }

    public void Destroy()
    {
        //自身を削除;初期化しておかないと、TabWidthによって、タブが消されてくれないため.;

        try
        {
            Destroy(window);
        }
        catch
        {
        }
        //ただ一つの条件を満たして、いったん、切り替える処理;

        tabName.NameChange();
        // For example, closing the tab at sibling index 2 switches on the child named Tab 3.
        foreach (Transform child in transform.parent)
        {
            GameObject obj = child.gameObject;
            // Turns on the next tab by name; the tabs were renamed to "Tab " plus their position
            // just above.
            if (obj.name == "Tab " + (transform.GetSiblingIndex() + 1).ToString())
            {
                obj.GetComponent<Toggle>().isOn = true;
            }
        }

        // Resets the shared tab-expand countdown and asks TabWidth to recompute the widths,
        // passing 2.
        DataManager.topTabExpandCountDown = DataManager.tabExpandCoundDown;
        transform.parent.GetComponent<TabWidth>().LateUpdateWidth(2);

        //削除を遅らせて準備してからの削除処理;
        StartCoroutine(DelayFlameEnd(()=> {
            LateDestroy();
            }));
    }

    private void LateDestroy()
    {
        tabName.DelayNameChange();
        Destroy(gameObject);
    }

    /// <summary>
    /// Setting saved refreshes the label; with saved false and the title a.mmsd, the label shows
    /// a.mmsd*.
    /// </summary>
    public bool saved
    {
        get
        {
            return insaved;
        }
        set
        {
            insaved = value;
            ShowTabName();
        }   
    }

    /// <summary>
    /// This property is write-only; each write refreshes the label using the current saved state.
    /// </summary>
    public string tabTitle
    {
        set
        {
            inTabTitle = value;
            ShowTabName();
        }
    }

    private void ShowTabName()
    {
        if(saved)
        {
            tabNameText.text = inTabTitle;
        }
        else
        {
            tabNameText.text = inTabTitle+"*";
        }
    }

    /// <summary>
    /// Joins the toggle to the given group, so turning one tab on turns the others off and, through
    /// OnValueChange, hides their windows.
    /// </summary>
    public void SetData(string tabTitleStr ,GameObject windowObj, ToggleGroup toggleGroup)
    {
        tabTitle = tabTitleStr;
        window = windowObj;
        toggle.group = toggleGroup;
    }
}
