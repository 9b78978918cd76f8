/*
 * Shows a tab's close button only when the tab is wider than DataManager.limitTabWidth or is the
 * selected toggle. When the button is shown, the title mask's right edge is pulled in by 30 units;
 * otherwise by 10. ToggleChange defers this check to a later frame end.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabShowDeleteButton : MonoBehaviourCustom
{
    RectTransform thisRT;
    GameObject closeButtonObj;
    RectTransform maskRT;
    Toggle toggle;
    // Start is called before the first frame update
    void Start()
    {
        toggle = GetComponent<Toggle>();
        thisRT = GetComponent<RectTransform>();
        closeButtonObj = transform.Find("closeButton").gameObject;
        maskRT = transform.Find("maskObj").gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateVisible()
    {
        try
        {
            if (thisRT.sizeDelta.x > DataManager.limitTabWidth || toggle.isOn)
            {
                maskRT.offsetMax = new Vector2(-30, 0);
                closeButtonObj.SetActive(true);
            }
            else
            {
                maskRT.offsetMax = new Vector2(-10, 0);
                closeButtonObj.SetActive(false);
            }
        }
        catch
        {
            // On any exception the rect and toggle are only logged, and the button keeps its
            // previous visibility.
            Debug.Log(thisRT);
            Debug.Log(toggle);
        }
    }

    public void ToggleChange()
    {
        StartCoroutine(DelayFlameEnd(() => 
        {
            UpdateVisible();
        }));
    }
}
