/*
 * Searches the text of every Element on the map and lists the matching elements, most matches
 * first. The list is shown while the search InputField has focus or the pointer is over the panel.
 * It is rebuilt once when shown and again through OnValueChange on each edit. A hit count is the
 * sum, via CountOf, of the input's occurrences in the element's title, its body and each list
 * item's title.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SearchMemoMap : MonoBehaviourCustom
{
    InputField inputField;
    Transform contentTrans;
    Transform resultContentTrans;
    GameObject scrollView;
    bool mouseOver;
    // Start is called before the first frame update
    void Start()
    {
        inputField = transform.Find("IF").GetComponent<InputField>();
        contentTrans = transform.parent.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content");
        scrollView = transform.Find("Scroll View").gameObject;
        resultContentTrans = transform.Find("Scroll View").Find("Viewport").Find("Content");
    }

    // Update is called once per frame
    void Update()
    {
        if (UnityEngine.EventSystems.EventSystem.current?.currentSelectedGameObject?.GetComponent<InputField>() == inputField || mouseOver)
        {
            if (!scrollView.activeSelf)
            {
                scrollView.SetActive(true);
                OnValueChange();
            }
        }
        else
        {
            // Hiding waits two frames, and a new delayed hide is queued on every frame without
            // focus or hover.
            StartCoroutine(DelayNFlameEnd(2, ()=> 
            {
                scrollView.SetActive(false);
            }));
        }
    }

    public void OnValueChange()
    {
        foreach (Transform remove in resultContentTrans)
        {
            Destroy(remove.gameObject);
        }

        string inputStr = inputField.text;
        var resultList = new List<FindMemoMapData>();
        foreach (Transform content in contentTrans)
        {
            // count stays 0 for children not tagged Element, so they never produce a result.
            int count = 0;
            if (content.tag == "Element")
            {
                Element element = content.gameObject.GetComponent<ElementManager>().GetElement();
                count += element.title.CountOf(inputStr);
                count += element.body.CountOf(inputStr);
                foreach (ListItem listItem in element.lists)
                {
                    count += listItem.title.CountOf(inputStr);
                }
            }
            if (count > 0)
            {
                FindMemoMapData findMemoMapData = new FindMemoMapData();
                findMemoMapData.elementManager = content.gameObject.GetComponent<ElementManager>();
                findMemoMapData.matchCount = count;
                resultList.Add(findMemoMapData);
            }
        }

        Comparison<FindMemoMapData> comparison = new Comparison<FindMemoMapData>(SortData);
        resultList.Sort(comparison);

        foreach(FindMemoMapData data in resultList)
        {
            Debug.Log("matchCount" + data.matchCount);
            Instantiate(DataManager.searchElementObj, resultContentTrans).GetComponent<SearchElementManager>().SetData(data.matchCount, data.elementManager);
        }
    }

    int SortData(FindMemoMapData a, FindMemoMapData b)
    {
        // b − a gives descending order. For example, counts 2 and 5 return 3, so the 5 sorts
        // first.
        return b.matchCount - a.matchCount;
    }

    public void OnMouseEnter()
    {
        mouseOver = true;
    }

    public void OnMouseExit()
    {
        mouseOver = false;
    }
}

/// <summary>
/// Pairs an element with its hit count so results can be sorted.
/// </summary>
class FindMemoMapData
{
    public ElementManager elementManager;
    public int matchCount;
}
