/*
 * Sizes every tab in the bar to share the screen width equally, within DataManager.minTabWidth and
 * maxTabWidth. When tabs would drop to the minimum, the AddTab entry is moved out to the canvas's
 * top-right corner; otherwise it is kept in the bar. Growing widths are tweened over 0.2 seconds
 * and shrinking widths are set at once. The layout is then marked for rebuild at each of the next
 * 100 frame ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TabWidth : MonoBehaviourCustom
{
    RectTransform thisRT;
    bool overMinWidth;
    TabName tabName;
    float oldWidth = 0;
    // Start is called before the first frame update
    void Start()
    {
        thisRT = GetComponent<RectTransform>();
        StartCoroutine(DelayFlameEnd(() =>
        {
            UpdateWidth();
        }));
        tabName = GetComponent<TabName>();
        UpdateWidth();
        DataManager.changeSizeActions.Add(() => { UpdateWidth(); });
    }

    public void LateUpdateWidth(int n)
    {
        StartCoroutine(DelayNFlameEnd(n, () => { UpdateWidth(); }));
    }

    public void UpdateWidth()
    {
        overMinWidth = false;
        // Screen width in layout units, less the margin, is shared by all children except AddTab.
        // For example, 1920 at scale 100 with a margin of 120 and 4 children gives 1800 / 3 = 600.
        float maxWidth = (Screen.width / GlobalData.scale * 100 - DataManager.tabMargin) / (transform.childCount - 1);
        if(transform.Find("AddTab") == null)
        {
            maxWidth = (Screen.width / GlobalData.scale * 100 - DataManager.tabMargin) / transform.childCount;
        }

        if (maxWidth > DataManager.maxTabWidth)
        {
            maxWidth = DataManager.maxTabWidth;
        }
        // A width exactly at the minimum also counts as overflow and sends AddTab to the canvas.
        if (maxWidth <= DataManager.minTabWidth)
        {
            maxWidth = DataManager.minTabWidth;
            overMinWidth = true;
        }

        if (overMinWidth)
        {
            DataManager.addTab.transform.SetParent(DataManager.canvasTrans);
            DataManager.addTab.GetComponent<RectTransform>().position = new Vector3(Screen.width, Screen.height, 0);
        }
        else
        {
            DataManager.addTab.transform.SetParent(DataManager.topTabTrans);
        }

        foreach (Transform child in transform)
        {
            GameObject childObj = child.gameObject;
            if (childObj.name != "AddTab")
            {
                StartCoroutine(DelayFlameEnd(()=> 
                {
                    childObj.GetComponent<TabShowDeleteButton>().UpdateVisible();
                }));
                RectTransform childRT = childObj.GetComponent<RectTransform>();
                if(oldWidth < maxWidth)
                {
                    childRT.DOSizeDelta(new Vector2(maxWidth, childRT.sizeDelta.y), 0.2f);
                }
                else
                {
                    childRT.sizeDelta = new Vector2(maxWidth, childRT.sizeDelta.y);
                }
                
            }
        }
        StartCoroutine(LayoutRebuild());
        StartCoroutine(DelayFlameEnd(() => { LayoutRebuilder.MarkLayoutForRebuild(thisRT); }));
        oldWidth = maxWidth;
    }

    IEnumerator LayoutRebuild()
    {
        for (int i = 0; i < 100; i++)
        {
            LayoutRebuilder.MarkLayoutForRebuild(thisRT);
            yield return new WaitForEndOfFrame();
        }
    }
}
