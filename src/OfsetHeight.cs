using UnityEngine;

/// <summary>
/// Keeps targetRT sized to fromRT plus an offset, limited to the screen size in scaled units less a
/// margin, on the axes chosen by changeX and changeY. It recomputes only when the source size or
/// screen size changes, or on every frame while time is paused.
/// </summary>
public class OfsetHeight : MonoBehaviour
{
    public RectTransform fromRT;
    public RectTransform targetRT;
    public bool changeX;
    public bool changeY;
    public Vector2 ofset;
    public Vector2 blankForScreen;
    Vector2 oldSizeDelta;
    Vector2 oldScreenSize;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (oldSizeDelta != fromRT.sizeDelta ||
                oldScreenSize != new Vector2(Screen.width, Screen.height) ||
                Time.timeScale == 0)
        {
            Vector2 tempV2 = fromRT.sizeDelta + ofset;
            if (tempV2.x > Screen.width / GlobalData.scale * 100 - blankForScreen.x)
            {
                tempV2.x = Screen.width / GlobalData.scale * 100 - blankForScreen.x;
            }
            if (tempV2.y > Screen.height / GlobalData.scale * 100 - blankForScreen.y)
            {
                tempV2.y = Screen.height / GlobalData.scale * 100 - blankForScreen.y;
            }
            // The limit is applied before these checks, so an axis left unchanged keeps the
            // target's own value without any limit.
            if (!changeX)
            {
                tempV2.x = targetRT.sizeDelta.x;
            }
            if (!changeY)
            {
                tempV2.y = targetRT.sizeDelta.y;
            }
            // Odd whole heights become even, as 301 becomes 302; a height of 301.5 is left as is.
            if (tempV2.y % 2 == 1)
            {
                tempV2 = new Vector2(tempV2.x, tempV2.y + 1);
            }
            targetRT.sizeDelta = tempV2;
            oldSizeDelta = fromRT.sizeDelta;
            oldScreenSize = new Vector2(Screen.width, Screen.height);
        }
    }
}
