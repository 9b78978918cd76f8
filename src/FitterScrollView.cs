/*
 * Resizes a scroll content rect so it encloses every child tagged Element, and never shrinks it
 * below one screen at the current zoom. UpdateSize measures the children's bounds and shifts all
 * children so the top-left bound sits at the origin. It then sets the content size and moves the
 * content by the same offset, so nothing jumps on screen. It runs on a screen-size change, every
 * frame while time is paused, and after delays from Start and OnEnable; DataManager.lockFitView
 * turns it off.
 */
using UnityEngine;
using UnityEngine.UI;

public class FitterScrollView : MonoBehaviourCustom
{
    RectTransform thisRT;
    float oldMaxX = 0;
    float oldMinX = 0;
    float oldMinY = 0;
    float oldMaxY = 0;
    RectTransform scalerRT;
    WindowDataManager windowDataManager;
    Vector2 oldWindowSize = new Vector2(0, 0);

    void Start()
    {
        // The hierarchy depth is fixed: the WindowDataManager is four parents up. Its scale is the
        // zoom factor used for the minimum size below.
        windowDataManager = transform.parent.parent.parent.parent.GetComponent<WindowDataManager>();
        LateUpdateSize(1);
        LateUpdateSize(2);
    }

    void OnEnable()
    {
        LateUpdateSize(1);
    }

    // Update is called once per frame
    void Update()
    {
        if (oldWindowSize != new Vector2(Screen.width, Screen.height))
        {
            Debug.Log("FitScrollView");
            UpdateSize();
            oldWindowSize = new Vector2(Screen.width, Screen.height);
        }

        if(Time.timeScale == 0)
        {
            UpdateSize();
        }
    }

    public void LateUpdateSize(int time)
    {
        StartCoroutine(DelayNFlameEnd(time, () => { UpdateSize(); })); 
    }

    public void UpdateSize()
    {
        if (!DataManager.lockFitView)
        {
            //自身初期化
            thisRT = GetComponent<RectTransform>();
            // With no Element children nothing is shifted, and the content still takes the
            // screen-sized minimum below.
            float maxX = float.NegativeInfinity, minX = float.PositiveInfinity, minY = float.PositiveInfinity, maxY = float.NegativeInfinity;

            //子要素を取得
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.gameObject.tag == "Element")
                {
                    RectTransform childRT = child.gameObject.GetComponent<RectTransform>();
                    // Anchored positions are top-left corners with y growing upward, so right = x
                    // + width and bottom = y − height. For example, position (100, -50) with size
                    // (200, 80) gives left 100, right 300, top -50 and bottom -130.
                    float childRight = childRT.anchoredPosition.x + childRT.sizeDelta.x;
                    float childBottom = childRT.anchoredPosition.y - childRT.sizeDelta.y;
                    float childLeft = childRT.anchoredPosition.x;
                    float childTop = childRT.anchoredPosition.y;

                    if (childRight > maxX)
                    {
                        maxX = childRight;
                    }
                    if (childBottom < minY)
                    {
                        minY = childBottom;
                    }
                    if (childLeft < minX)
                    {
                        minX = childLeft;
                    }
                    if (childTop > maxY)
                    {
                        maxY = childTop;
                    }
                }
            }

            // maxX stays negative infinity only when no child is tagged Element. The bounds then
            // collapse to 0, and the update branch runs regardless of the old values.
            bool noElement = float.IsInfinity(maxX);
            if (noElement)
            {
                maxX = 0; minX = 0; minY = 0; maxY = 0;
            }

            //差が出る時更新
            if (oldMaxX != maxX
                || oldMinX != minX
                || oldMinY != minY
                || oldMaxY != maxY
                || noElement)
            {
                //子要素の位置調整
                for (int i = 0; i < transform.childCount; i++)
                {
                    // Every child is shifted by (−minX, −maxY), not just Element children. With
                    // the example above, each child moves by (-100, 50).
                    transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition += new Vector2(-minX, -maxY);
                }
                // maxX becomes the width and minY the negative height. In the example, maxX goes
                // from 300 to 200 and minY from -130 to -80.
                maxX -= minX;
                minY -= maxY;

                //スクリーンサイズ以下にならないよう調整
                if (maxX < (Screen.width - DataManager.nodePositionOfset * 2) / windowDataManager.scale / GlobalData.scale * 100)
                {
                    maxX = (Screen.width - DataManager.nodePositionOfset * 2) / windowDataManager.scale / GlobalData.scale * 100;
                }
                if (-minY < (Screen.height - 60 - DataManager.nodePositionOfset * 2) / windowDataManager.scale / GlobalData.scale * 100)
                {
                    minY = -((Screen.height - 60 - DataManager.nodePositionOfset * 2) / windowDataManager.scale / GlobalData.scale * 100);
                }
                //左上に戻れるように調整
                if (maxX < 0)
                {
                    maxX = 0;
                }
                if (-minY < 0)
                {
                    minY = 0;
                }
                if (Screen.width < maxX + DataManager.nodePositionOfset * 2)
                {
                    maxX = maxX + 10;
                }
                if (Screen.height < -minY + DataManager.nodePositionOfset * 2)
                {
                    minY = minY - 10;
                }

                //拡張
                thisRT.sizeDelta = new Vector2(maxX, -minY);
                // This cancels the child shift, so the children keep their on-screen place while
                // the content grows around them.
                thisRT.anchoredPosition += new Vector2(minX, maxY);
            }

            //更新
            oldMaxX = maxX;
            oldMinX = minX;
            oldMinY = minY;
            oldMaxY = maxY;
        }
    }
}
