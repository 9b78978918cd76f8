/*
 * Drives the arrow that follows the mouse while a new link is drawn from an element. Until the
 * right button is released, the link's target2 points at this arrow. On release, the first UI
 * object tagged Element under the pointer becomes target2; if there is none, a new element is
 * created there through AddElement.CreateElement. DataManager.lockFitView is held true during the
 * drag and cleared on release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class AddLinkManager : MonoBehaviourCustom {

    private RectTransform thisRT;
    public LinkManager linkManager;
    private AddElement addElement;
    private WindowDataManager windowDataManager;

    // Use this for initialization
    void Start () {
        windowDataManager = transform.parent.parent.parent.parent.parent.GetComponent<WindowDataManager>();
        thisRT = GetComponent<RectTransform>();
        DataManager.lockFitView = true;
        // Offsets the arrow by half its size times the window zoom and the global scale
        // percentage: size (40,40) at zoom 1 and scale 100 gives the mouse position plus (-20,20).
        thisRT.position  = Input.mousePosition - (Vector3)(new Vector2(thisRT.sizeDelta.x, -thisRT.sizeDelta.y) / 2 * windowDataManager.scale * GlobalData.scale / 100);
        addElement = transform.parent.parent.parent.parent.parent.GetComponent<AddElement>();
       }
	
	// Update is called once per frame
	void Update () {
        DataManager.lockFitView = true;
        thisRT.position = Input.mousePosition - (Vector3)(new Vector2(thisRT.sizeDelta.x, -thisRT.sizeDelta.y) / 2 * windowDataManager.scale * GlobalData.scale / 100);
        PointerEventData pointer = new PointerEventData(EventSystem.current)
        {
            position = Input.mousePosition
        };
        List<RaycastResult> raysastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointer, raysastResults);

        if (Input.GetMouseButtonUp(1))
        {
            GameObject ElementObj = null;
            for (int i = 0; i < raysastResults.Count; i++)
            {
                if (raysastResults[i].gameObject.tag == "Element")
                {
                    ElementObj = raysastResults[i].gameObject;
                    break;
                }
            }
            DataManager.lockFitView = false;
            if (ElementObj != null)
            {
                RectTransform targetRT2 = ElementObj.GetComponent<RectTransform>();
                Transform parentTrans = transform.parent;
                List<RectTransform> targetRTs = new List<RectTransform>()
                {
                    linkManager.target1,
                    targetRT2
                };
                // Any other sibling link that already joins the same two elements, in either
                // order, is destroyed so that the pair is linked only once.
                for (int i = 0; i < parentTrans.childCount; i++)
                {
                    GameObject itemObj = parentTrans.GetChild(i).gameObject;
                    if (itemObj.tag == "Link" && itemObj != linkManager.gameObject)
                    {
                        LinkManager lm = itemObj.GetComponent<LinkManager>();
                        if (targetRTs.Contains(lm.target1) && targetRTs.Contains(lm.target2))
                        {
                            Destroy(itemObj);
                        }
                    }
                }
                linkManager.target2 = targetRT2;
            }else{
                linkManager.target2 = addElement.CreateElement(Input.mousePosition).GetComponent<RectTransform>();
            }
            // target2 is reassigned before the arrow is destroyed; otherwise LinkManager would
            // find a null target and destroy the new link.
            Destroy(gameObject);
        }
    }
}
