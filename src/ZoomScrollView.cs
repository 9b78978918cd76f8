/*
 * Zooms a map view by doubling or halving the Scaler's scale, kept between 0.125 and 1. The result
 * is stored in the parent's WindowDataManager.scale before FitterScrollView.UpdateSize refits the
 * content. Start resets that stored scale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomScrollView : MonoBehaviour
{
    RectTransform scalerRT;
    FitterScrollView fitterScrollView;
    WindowDataManager windowDataManager;
    // Start is called before the first frame update
    void Start()
    {
        scalerRT = transform.Find("Viewport").Find("Scaler").GetComponent<RectTransform>();
        fitterScrollView = transform.Find("Viewport").Find("Scaler").Find("Content").GetComponent<FitterScrollView>();
        windowDataManager = transform.parent.GetComponent<WindowDataManager>();
        windowDataManager.scale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ZoomIn()
    {
        // From 0.25 a zoom-in gives 0.5; from 1 it gives 2, which is clamped back to 1.
        scalerRT.localScale = new Vector3(scalerRT.localScale.x * 2, scalerRT.localScale.y * 2, 1);
        if (scalerRT.localScale.x > 1)
        {
            scalerRT.localScale = new Vector3(1, 1, 1);
        }
        windowDataManager.scale = scalerRT.localScale.x;
        fitterScrollView.UpdateSize();
    }

    public void ZoomOut()
    {
        scalerRT.localScale = new Vector3(scalerRT.localScale.x / 2, scalerRT.localScale.y / 2, 1);
        // Halving from 0.25 gives exactly 0.125, so the floor is reached in three steps from 1.
        if (scalerRT.localScale.x <= 0.125f)
        {
            scalerRT.localScale = new Vector3(0.125f, 0.125f, 1);
        }
        windowDataManager.scale = scalerRT.localScale.x;
        fitterScrollView.UpdateSize();
    }
}
