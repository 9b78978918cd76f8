using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sizes a target panel, an optional second panel and this input field to the number of text lines
/// the InputField shows, then marks enclosing layouts for rebuild. Enabling the object schedules
/// FirstTextUpdate after a deferral. That call unbounds the target height and defers TextUpdate,
/// which reads the line count and applies the heights.
/// </summary>
public class FitHeightIF : MonoBehaviourCustom
{
    InputField inputField;
    public float lineHeight;
    public bool minWindowSize;
    public int target2yOffset;

    public RectTransform targetRT;
    public RectTransform target2RT;

    public RectTransform LayoutRebuildTarget;
    public RectTransform LayoutRebuildTarget2;

    int lastlCount;
    RectTransform thisRT;
    // Use this for initialization
    void Start()
    {
        if (targetRT == null)
        {
            Debug.Log("InsoectorNotSet:" + gameObject);
        }
        inputField = GetComponent<InputField>();
        thisRT = GetComponent<RectTransform>();
        // Start replaces any inspector value here: the first rebuild target is two parents up and
        // the second is three.
        LayoutRebuildTarget = transform.parent.parent.gameObject.GetComponent<RectTransform>();
        LayoutRebuildTarget2 = transform.parent.parent.parent.gameObject.GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        // OnEnable runs before Start on first activation, and TextUpdate uses the fields Start
        // assigns, so the update is not called directly here.
        StartCoroutine(DelayNFlameEnd(2, () => {
            FirstTextUpdate();
        }));
    }

    public void FirstTextUpdate()
    {
        // The height is unbounded before the deferred count so the line count is not taken against
        // the old height.
        targetRT.sizeDelta = new Vector2(targetRT.sizeDelta.x, float.PositiveInfinity);
        StartCoroutine(DelayFlameEnd(() => {
            TextUpdate();
        }));
    }


    public void TextUpdate()
    {
        int lCount = 0;
        try
        {
            // One line is added beyond the generator's count; if reading it throws, lCount stays 0
            // and the heights fall to zero or to the minimum.
            lCount = inputField.textComponent.cachedTextGenerator.lineCount + 1;
        }
        catch
        {

        }


        // With minWindowSize, short text keeps a screen-filling height: lineHeight 20, 10 lines
        // and Screen.height 1080 give 200 < 1020, so the target becomes 1080 - 64 - 10 = 1006.
        if (minWindowSize && lineHeight * lCount < Screen.height - 60)
        {
            targetRT.sizeDelta = new Vector2(targetRT.sizeDelta.x, Screen.height - 64 - lineHeight / 2);
            try
            {
                target2RT.sizeDelta = new Vector2(target2RT.sizeDelta.x, Screen.height + target2yOffset - 64 - lineHeight / 2);
            }
            catch
            {

            }
        }
        else
        {
            targetRT.sizeDelta = new Vector2(targetRT.sizeDelta.x, lCount * lineHeight);
            try
            {
                target2RT.sizeDelta = new Vector2(target2RT.sizeDelta.x, lCount * lineHeight + target2yOffset);
            }
            catch
            {

            }
        }
        try
        {
            LayoutRebuilder.MarkLayoutForRebuild(LayoutRebuildTarget);
        }
        catch
        {

        }
        // The outer layout is marked one deferral later than the inner one.
        StartCoroutine(DelayFlameEnd(() => {
            try
            {
                LayoutRebuilder.MarkLayoutForRebuild(LayoutRebuildTarget2);
            }
            catch
            {

            }
        }));
        try
        {
            // This field takes the target's width but always the content height, even when the
            // minimum window height was applied above.
            thisRT.sizeDelta = new Vector2(targetRT.sizeDelta.x, lCount * lineHeight);
        }
        catch
        {

        }
    }
}
