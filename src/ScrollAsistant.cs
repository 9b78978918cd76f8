/*
 * Pans a map's content while the middle mouse button is dragged, then clamps the content so it
 * stays within the screen edges at the current zoom. The zoom is read from the parent Scaler's x
 * scale. DataManager.lockMoveView suspends both panning and clamping, but the mouse position is
 * still recorded every frame.
 */
using UnityEngine;

public class ScrollAsistant : MonoBehaviourCustom
{
    RectTransform scalerRT;
    RectTransform thisRT;
    Vector2 lastMousePos;
    
    // Start is called before the first frame update
    void Start()
    {
        thisRT = GetComponent<RectTransform>();
        scalerRT = transform.parent.gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!DataManager.lockMoveView)
        {
            float scale = scalerRT.localScale.x;

            //真ん中マウスボタンでスクロール
            if (Input.GetMouseButton(2))
            {
                // The screen-pixel mouse delta is divided by the Scaler scale and by the
                // percentage GlobalData.scale to get content units. For example, a 50-pixel drag
                // at Scaler 0.5 and global 100 moves 100 units.
                thisRT.anchoredPosition += new Vector2(
                Input.mousePosition.x - lastMousePos.x, Input.mousePosition.y - lastMousePos.y) / scale / GlobalData.scale * 100;
            }

            //スクロールしすぎた時調整
            if (thisRT.position.x > DataManager.nodePositionOfset)
            {
                thisRT.position = new Vector2(DataManager.nodePositionOfset, thisRT.position.y);
            }
            else if (thisRT.position.x < Screen.width - DataManager.nodePositionOfset - thisRT.sizeDelta.x * scale * GlobalData.scale / 100)
            {
                thisRT.position = new Vector2(Screen.width - DataManager.nodePositionOfset - thisRT.sizeDelta.x * scale * GlobalData.scale / 100, thisRT.position.y);
            }
            if (thisRT.position.y < Screen.height - 60 - DataManager.nodePositionOfset)
            {
                thisRT.position = new Vector3(thisRT.position.x, Screen.height - 60 - DataManager.nodePositionOfset, 0);
            }
            else if (thisRT.position.y > DataManager.nodePositionOfset + thisRT.sizeDelta.y * scale * GlobalData.scale / 100)
            {
                thisRT.position = new Vector2(thisRT.position.x, DataManager.nodePositionOfset + thisRT.sizeDelta.y * scale * GlobalData.scale / 100);
            }

            //座標がおかしい時
            if (double.IsNaN(thisRT.anchoredPosition.x) || double.IsInfinity(thisRT.anchoredPosition.x))
            {
                thisRT.anchoredPosition = new Vector2(0, thisRT.anchoredPosition.y);
            }
            if (double.IsNaN(thisRT.anchoredPosition.y) || double.IsInfinity(thisRT.anchoredPosition.y))
            {
                thisRT.anchoredPosition = new Vector2(thisRT.anchoredPosition.x, 0);
            }
        }

        // This is recorded even while locked, so the first drag after unlocking uses a fresh
        // delta.
        lastMousePos = Input.mousePosition;
    }
}
