/*
 * Shows one reminder entry for an element and scrolls the canvas to that element on request. Start
 * must first cache the label. SetData must then run before JampTarget, which uses the stored
 * element and content.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NotiElementManager : MonoBehaviourCustom
{
    private Text titleText;
    private ElementManager targetElement;
    private RectTransform contentRT;
    // Start is called before the first frame update
    void Start()
    {
        titleText = transform.Find("TextMask").Find("Text").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetData(ElementManager elementManager, Transform contentTrans)
    {
        targetElement = elementManager;
        TimeSpan remainedTimeSpan = elementManager.reminderTime - DateTime.Now;
        // A positive remaining time shows days, hours and two-digit minutes; zero or a past time
        // shows the red expired label.
        if (remainedTimeSpan.TotalSeconds > 0)
            titleText.text = "あと" + remainedTimeSpan.ToString(@"d\日h\時\間mm\分") + ": ";
        else
            titleText.text = "<color=red>期限切れ: </color>";
        titleText.text += elementManager.titleStr;
        contentRT = contentTrans.gameObject.GetComponent<RectTransform>();
    }

    public void JampTarget()
    {
        Vector2 pos = new Vector2(Screen.width, -Screen.height + 60) / 2 - targetElement.position - new Vector2(targetElement.sizeDelta.x, -targetElement.sizeDelta.y) / 2;
        float length = Vector2.Distance(pos, contentRT.anchoredPosition);
        // The duration grows with the scroll distance and is capped at maxWarpTime; the DOTween
        // tween then eases the content to that position.
        float easeTime = DataManager.warpSpeed * length * GlobalData.moveSpeed / 100;
        if (easeTime > DataManager.maxWarpTime)
            easeTime = DataManager.maxWarpTime;
        contentRT.DOAnchorPos(pos, easeTime).SetEase(Ease.InOutSine);
        StartCoroutine(DelayFlameEnd(() => { contentRT.DOAnchorPos(pos, easeTime).SetEase(Ease.InOutSine); }));
    }
}
