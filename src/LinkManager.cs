/*
 * Draws one link each frame as a stretched, rotated bar between the centres of two element cards.
 * It destroys itself when either target is gone, when Delete is pressed while the pointer is over
 * it, or on a double click. SetLink and GetLink move targets in and out of Link records.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LinkManager : MonoBehaviour {

    public RectTransform target1;
    public RectTransform target2;
    private bool mouseOver;
    private RectTransform thisRT;
    private float lastPressTime;

    void Start () {
        thisRT = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {
        lastPressTime += Time.deltaTime;
        if(target1 == null || target2 == null)
        {
            Destroy(gameObject);
            return;
        }
        if (Input.GetKeyDown(KeyCode.Delete) && mouseOver)
        {
            Destroy(gameObject);
        }
        if (Input.GetMouseButtonDown(0) && mouseOver)
        {
            if(lastPressTime < DataManager.doubleClickTime)
            {
                Destroy(gameObject);
            }
            lastPressTime = 0;
        }

        // The centre is anchoredPosition plus half the width and minus half the height. Centres
        // (0,0) and (100,100) give a bar midpoint of (50,50), an angle of 45 degrees and a length
        // of about 141.4.
        Vector3 position1 = target1.anchoredPosition + new Vector2(target1.sizeDelta.x, -target1.sizeDelta.y) / 2;
        Vector3 position2 = target2.anchoredPosition + new Vector2(target2.sizeDelta.x, -target2.sizeDelta.y) / 2;

        thisRT.anchoredPosition = (position1 + position2) / 2;
        thisRT.eulerAngles = new Vector3(0, 0, 180/Mathf.PI * Mathf.Atan2(position2.y - position1.y, position2.x - position1.x));
        thisRT.sizeDelta = new Vector2(Vector2.Distance(position1, position2), GlobalData.lineWidth);
        }

    public void SetLink(Link link)
    {
        target1 = link.rt1;
        target2 = link.rt2;
    }

    public Link GetLink()
    {
        Link link = new Link();
        link.rt1 = target1;
        link.rt2 = target2;
        try
        {
            // Ids come from the targets' object names; parsing stops without error at the first
            // name that int.Parse rejects.
            link.id1 = int.Parse(target1.gameObject.name);
            link.id2 = int.Parse(target2.gameObject.name);
        }
        catch
        {

        }
        return link;
    }

    public void OnPointerEnter()
    {
        mouseOver = true;
    }

    public void OnPointerExit()
    {
        mouseOver = false;
    }
}
