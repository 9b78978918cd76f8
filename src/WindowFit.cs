/*
 * Schedules a layout rebuild of this RectTransform in a deferred step after Start and after each
 * LayoutUpdate call, such as when DeleteList removes a checklist row.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowFit : MonoBehaviourCustom {
    private RectTransform thisRT;
    // Start is called before the first frame update
    void Start () {
        thisRT = GetComponent<RectTransform>();

        StartCoroutine(DelayFlameEnd(()=> {
            LayoutRebuilder.MarkLayoutForRebuild(thisRT);
        }));
    }

    public void LayoutUpdate()
    {
        //少し遅らせることでVerticalPositionのtrueをまってバーの表示非表示を検知する（これによりコンテンツの高さが確実に変わっている状態数できる）;
        //レイアウトの再構成;
        StartCoroutine(DelayFlameEnd(()=> {
            LayoutRebuilder.MarkLayoutForRebuild(thisRT);
        }));
    }
}
