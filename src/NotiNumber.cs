/*
 * Shows a badge with the number of Element children on the map whose reminder is enabled, and
 * hides the badge when there are none. The count is taken at Start and then every 15 seconds, each
 * time re-finding the TextBG badge and its Text child. Counts above 99 are shown as "99+".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NotiNumber : MonoBehaviour
{
    GameObject BGObj;
    Text numberText;
    float time;
    // Start is called before the first frame update
    void Start()
    {
        BGObj = transform.Find("TextBG").gameObject;
        numberText = transform.Find("TextBG").transform.Find("Text").gameObject.GetComponent<Text>();
        NotiCheck();
    }

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;
        if (time > 15f)
        {
            try
            {
                BGObj = transform.Find("TextBG").gameObject;
                numberText = transform.Find("TextBG").transform.Find("Text").gameObject.GetComponent<Text>();
                NotiCheck();
                // The timer resets only after a successful refresh; if a lookup throws, the
                // refresh is tried again on the next frame.
                time = 0;
            }
            catch { }
        }
    }

    void NotiCheck()
    {
        var enableContents = new List<ElementManager>();

        //通知のオンがある要素をまとめる
        Transform contentsTrans = transform.parent.parent.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content");
        if (contentsTrans.childCount > 0)
        {
            foreach (Transform child in contentsTrans)
            {
                if (child.gameObject.tag == "Element")
                {
                    ElementManager elementManager = child.gameObject.GetComponent<ElementManager>();
                    if (elementManager.GetElement().enableReminder)
                    {
                        enableContents.Add(elementManager);
                    }
                }
            }
        }

        //表示
        if (enableContents.Count == 0)
        {
            try
            {
                BGObj.SetActive(false);
            }
            catch { }
        }
        else
        {
            BGObj.SetActive(true);
            if(enableContents.Count > 99)
            {
                numberText.text = "99+";
            }
            else
            {
                numberText.text = enableContents.Count.ToString();
            }
        }
    }
}
