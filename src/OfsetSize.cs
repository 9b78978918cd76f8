/*
 * Keeps a target RectTransform sized to this object's size plus a fixed offset. It updates only in
 * frames where this object's sizeDelta changed, and it defers a layout rebuild of the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfsetSize : MonoBehaviourCustom
{
    public RectTransform targetRT;

    public float ofsetX;
    public float ofsetY;

    RectTransform thisRT;

    /// <summary>
    /// Starts at zero, so the first Update copies the size unless this object's sizeDelta is itself
    /// (0,0).
    /// </summary>
    Vector2 thisRTOldSize = new Vector2(0f,0f);

    void Start()
    {
        if(targetRT == null){
            Debug.Log("InsoectorNotSet:" + gameObject);
        }
        thisRT = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if(thisRTOldSize != thisRT.sizeDelta){
            // For example, an own size of (200, 50) with ofsetX 10 and ofsetY -5 gives the target
            // (210, 45).
            targetRT.sizeDelta = thisRT.sizeDelta + new Vector2(ofsetX,ofsetY);
            StartCoroutine( DelayFlameEnd(()=>{
                LayoutRebuilder.MarkLayoutForRebuild(targetRT);
            }));
        }
        thisRTOldSize = thisRT.sizeDelta;
    }
}
