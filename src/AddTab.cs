/*
 * Shows the window set in the Inspector while this object's toggle is on and hides it while the
 * toggle is off. It also registers a size-change callback that moves the object to the top-right
 * screen corner.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddTab : MonoBehaviour
{
    RectTransform thisRT;
    public GameObject window;
    Toggle toggle;

    // Start is called before the first frame update
    void Start()
    {
        if (window == null)
        {
            Debug.Log("InsoectorNotSet:" + gameObject);
        }

        thisRT = GetComponent<RectTransform>();
        DataManager.changeSizeActions.Add(() => { PositionUpdate(); });
        toggle = GetComponent<Toggle>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void PositionUpdate()
    {
        // The corner position is applied only while the parent is named Canvas; under any other
        // parent, such as the tab bar, the layout is left alone.
        if (transform.parent.gameObject.name == "Canvas")
        {
            thisRT.position = new Vector3(Screen.width, Screen.height, 0);
        }
    }

    public void OnValueChange()
    {
        if (toggle.isOn)
        {
            window.SetActive(true);
        }
        else
        {
            window.SetActive(false);
        }
    }
}
