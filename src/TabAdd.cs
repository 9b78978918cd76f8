/*
 * Creates a new tab in the top tab bar together with its window, either a memo map or a memo.
 * createTab instantiates the window under DataManager.windowsTrans and the tab under
 * DataManager.topTabTrans, and links the two both ways. It also sets the tab's icon and toggle
 * group. Setting the tab's data, selecting it and updating widths are deferred to a later frame
 * end, and then tabs are renamed by position. The C-suffixed void methods wrap the ones that
 * return a value.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabAdd : MonoBehaviourCustom
{
    TabWidth tabWidth;
    TabName tabName;
    // Start is called before the first frame update
    void Start()
    {
        tabWidth = GetComponent<TabWidth>();
        tabName = GetComponent<TabName>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    TabAndWindow createTab(string name, Sprite image, GameObject windowObj)
    {
        var maxIndex = 0;
        var hasAddTab = false;
        foreach (Transform tabs in transform)
        {
            var tabIndex = tabs.GetSiblingIndex();
            if(tabIndex > maxIndex)
            {
                maxIndex = tabIndex;
            }
            if(tabs.gameObject.name == "AddTab")
            {
                hasAddTab = true;
            }
        }
        GameObject window = Instantiate(windowObj, DataManager.windowsTrans);
        GameObject newTab = Instantiate(DataManager.tabObj, DataManager.topTabTrans);
        StartCoroutine(DelayFlameEnd(()=> 
        {
            newTab.GetComponent<TabDataManager>().SetData(name, window, DataManager.topTabGroup);
        }));
        window.GetComponent<WindowDataManager>().tabDataManager = newTab.GetComponent<TabDataManager>();
        newTab.transform.Find("maskObj").Find("Image").gameObject.GetComponent<Image>().sprite = image;
        newTab.transform.SetParent(DataManager.topTabTrans);
        Toggle toggle = newTab.GetComponent<Toggle>();
        toggle.group = DataManager.topTabGroup;
        StartCoroutine(DelayFlameEnd(()=> 
        {
            toggle.isOn = true;
        }));
        // With AddTab among this object's children, the new tab takes the highest index, otherwise
        // the slot after it. For example, if the children are Tab 0, Tab 1 and AddTab, maxIndex is
        // 2 and the new tab goes to index 2.
        if (hasAddTab)
        {
            newTab.transform.SetSiblingIndex(maxIndex);
        }
        else
        {
            newTab.transform.SetSiblingIndex(maxIndex + 1);
        }
        StartCoroutine(DelayFlameEnd(() => { tabWidth.UpdateWidth(); }));
        tabName.NameChange();
        return new TabAndWindow() { tab = newTab, window = window };
    }

    public TabAndWindow AddMindMap()
    {
        return createTab("メモマップ", DataManager.mindmapSprite, DataManager.mindmapWindowObj);
    }

    public void AddMindMapC()
    {
        AddMindMap();
    }

    public TabAndWindow AddMemo()
    {
        return createTab("メモ帳", DataManager.memoSprite, DataManager.memoWindowObj);
    }

    public void AddMemoC()
    {
        AddMemo();
    }
}
