/*
 * Represents one search result row, showing the match count and title of a map element. Clicking
 * it tweens the map content so that element is centred in the view below a 60-pixel top strip.
 * SetData defers setting the label to a frame end because the Text reference is only found in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SearchElementManager : MonoBehaviourCustom
{
    ElementManager targetElement;
    RectTransform contentRT;
    Text text;

    public void SetData(int matchCount, ElementManager elementManager)
    {
        StartCoroutine(DelayFlameEnd(() =>
        {
            text.text = matchCount.ToString() + ": " + elementManager.titleStr;
        }));
        targetElement = elementManager;
    }

    // Start is called before the first frame update
    void Start()
    {
        text = transform.Find("Mask").Find("Text").GetComponent<Text>();
        contentRT = transform.parent.parent.parent.parent.parent.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content").GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing N, while no field takes the typing, jumps to the top result.
        if (Input.GetKeyDown(KeyCode.N) && transform.GetSiblingIndex() == 0 && UnityEngine.EventSystems.EventSystem.current?.currentSelectedGameObject?.GetComponent<InputField>() == null)
        {
            OnClicked();
        }
    }

    public void OnClicked()
    {
        Debug.Log("Warp");
        // Takes half the screen (y negative, less 60), subtracts the element's position and then
        // half its size, so the element's centre lands at the view centre.
        Vector2 targetPos = new Vector2(Screen.width, -Screen.height + 60) / 2 - targetElement.position - new Vector2(targetElement.sizeDelta.x, -targetElement.sizeDelta.y) / 2;

        float distance = Vector2.Distance(targetPos, contentRT.anchoredPosition);
        // The duration grows with the distance to travel and is capped at DataManager.maxWarpTime.
        float duration = DataManager.warpSpeed * distance * GlobalData.moveSpeed / 100;
        if (duration > DataManager.maxWarpTime)
        {
            duration = DataManager.maxWarpTime;
        }
        Debug.Log(contentRT);
        contentRT.DOAnchorPos(targetPos, duration, false).SetEase(Ease.InOutSine);
    }
}
