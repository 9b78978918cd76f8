using UnityEngine;
using UnityEngine.UI;

public class AddList : MonoBehaviourCustom {
    private RectTransform thisRT;
    public GameObject listItem;
	// Start is called before the first frame update
	void Start () {
        if(listItem == null)
        {
            Debug.Log("InsoectorNotSet:"+this.gameObject);
        }
        thisRT = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Adds a checklist item just before the last child (ListAdd), which stays at the end.
    /// </summary>
    public void AddListItem()
    {
        GameObject newItem = Instantiate(listItem);
        newItem.transform.SetParent(transform);
        newItem.transform.SetSiblingIndex(transform.childCount-2);

        // Numbered from the child count, so the names can repeat after items are deleted.
        newItem.name = "ListItem" + (transform.childCount - 2);

        // The layout rebuild waits a frame until the new item is in place.
        StartCoroutine(DelayFlameEnd(()=> {
            LayoutRebuilder.MarkLayoutForRebuild(thisRT);
        }));
    }
}
