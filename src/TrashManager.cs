using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens and fills the trash panel. Open activates the panel and defers LateOpen, which clears old
/// rows and adds one row per element in the parent's TrashData. Each row is pointed at the main
/// content area so it can be restored there. Close only hides the panel.
/// </summary>
public class TrashManager : MonoBehaviourCustom
{
    Transform contentTrans;
    Transform elementContentTrans;

    // Use this for initialization
    void Start()
    {
        contentTrans = transform.Find("Scroll View").Find("Viewport").Find("Content");
        elementContentTrans = transform.parent.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Open()
    {
        gameObject.SetActive(true);
        StartCoroutine(DelayFlameEnd(() => {
            LateOpen();
        }));
    }
    public void LateOpen()
    {
        List<Element> trashElements = transform.parent.GetComponent<TrashData>().trashElement;
        DestroyChild(contentTrans);
        for (int i = 0; i < trashElements.Count; i++)
        {
            Element element = trashElements[i];
            GameObject trashElement = Instantiate(DataManager.trashElementObj, contentTrans);
            trashElement.transform.Find("Toggle").GetComponent<Toggle>().isOn = false;
            // SetData uses parts the row's Start assigns, so it is not called right away. The
            // element and trashElement variables are declared inside the loop, so each callback
            // keeps its own pair.
            StartCoroutine(DelayFlameEnd(() => {
                trashElement.GetComponent<TrashElementManager>().SetData(element, elementContentTrans, element.title);
            }));
        }
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
