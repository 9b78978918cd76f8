/*
 * Renames every child except AddTab to "Tab " followed by its sibling index, at Start and on
 * demand. DelayNameChange waits one frame first, so sibling changes made during the current frame
 * are reflected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabName : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        NameChange();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void NameChange()
    {
        foreach (Transform child in transform)
        {
            GameObject childObj = child.gameObject;
            if (childObj.name != "AddTab")
            {
                childObj.name = "Tab " + child.GetSiblingIndex();
            }
        }
    }

    public void DelayNameChange()
    {
        StartCoroutine(inDelayChange());
    }

    IEnumerator inDelayChange()
    {
        yield return null;
        NameChange();
    }
}
