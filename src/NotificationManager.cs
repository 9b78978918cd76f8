/*
 * Fills a notification panel with one entry per map Element whose reminder is enabled, ordered by
 * reminder time. Open shows the panel unless the sibling Trash object is active. It then re-finds
 * the map content and the panel's list, sorts the reminders, destroys the old entries and
 * instantiates DataManager.notificationElementObj for each reminder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviourCustom
{
    Transform contentsTrans;
    Transform notiContentsTrans;
    // Start is called before the first frame update
    void Start()
    {
        contentsTrans = transform.parent.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content");
        notiContentsTrans = transform.Find("Scroll View").Find("Viewport").Find("Content");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Open()
    {
        if (!transform.parent.Find("Trash").gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            var enableContents = new List<ElementManager>();

            //通知のオンがある要素をまとめる
            contentsTrans = transform.parent.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content");
            notiContentsTrans = transform.Find("Scroll View").Find("Viewport").Find("Content");
            // With an empty map and an empty list there is nothing to rebuild.
            if (contentsTrans.childCount > 0 || notiContentsTrans.childCount > 0)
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

                //リマインダー時刻で並び替え
                Comparison<ElementManager> comparison = new Comparison<ElementManager>(SortDate);
                enableContents.Sort(comparison);

                //生成
                if (notiContentsTrans.childCount > 0)
                {
                    foreach (Transform remove in notiContentsTrans)
                    {
                        // Unity defers Destroy to the end of the frame, so the old entries are
                        // still children while the new ones are being added.
                        Destroy(remove.gameObject);
                    }
                }
                foreach(ElementManager elementManager in enableContents)
                {
                    Debug.Log(elementManager.reminderTime);
                    Debug.Log(notiContentsTrans);
                    GameObject notiObj = Instantiate(DataManager.notificationElementObj, notiContentsTrans);
                    // SetData is deferred to a later frame end, so each entry gets its element and
                    // the map content after Open has returned.
                    StartCoroutine(DelayFlameEnd(() =>
                    {
                        notiObj.GetComponent<NotiElementManager>().SetData(elementManager, contentsTrans);
                    }));
                }
            }
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public int SortDate(ElementManager a, ElementManager b)
    {
        // Returns a − b in whole seconds, with the fraction dropped by the int cast. For example,
        // a 90 seconds later than b gives 90, so a sorts after b.
        return (int)(a.reminderTime - b.reminderTime).TotalSeconds;
    }
}
