/*
 * Drives a confirmation dialog. Start caches the title text and the YES, NO and Cancel buttons
 * under Form. A SetData call then shows the chosen buttons and stores one callback per button, and
 * each button handler runs its callback and hides the dialog. ElementEditorManager activates the
 * dialog before calling SetData2, so these references are cached by then.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ConfilmationManager : MonoBehaviourCustom {
    private Transform formTrans;
    private Transform buttonContentTrans;
    private Text titleText;
    private GameObject YESButtonObj;
    private GameObject NOButtonObj;
    private GameObject CancelButtonObj;
    /// <summary>
    /// These callbacks are set by SetData2 or SetData3; SetData2 leaves noAction as it was.
    /// </summary>
    private Action action;
    private Action noAction;
    private Action cancelAction;

    // Start is called before the first frame update
    void Start () {
        formTrans = transform.Find("Form");
        buttonContentTrans = formTrans.Find("ButtonContent");
        titleText = formTrans.Find("Text").gameObject.GetComponent<Text>();
        YESButtonObj = buttonContentTrans.Find("YESButton").gameObject;
        NOButtonObj = buttonContentTrans.Find("NOButton").gameObject;
        CancelButtonObj = buttonContentTrans.Find("CancelButton").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetData2(string title, Action inAction, Action inCancelAction)
    {
        YESButtonObj.SetActive(true);
        NOButtonObj.SetActive(false);
        CancelButtonObj.SetActive(true);

        titleText.text = title;
        action = inAction;
        cancelAction = inCancelAction;
    }

    public void SetData3(string title, Action inAction,Action inNoAction, Action inCancelAction)
    {
        YESButtonObj.SetActive(true);
        NOButtonObj.SetActive(true);
        CancelButtonObj.SetActive(true);

        titleText.text = title;
        action = inAction;
        noAction = inNoAction;
        cancelAction = inCancelAction;
    }

    /// <summary>
    /// Bound to the YES button; it runs the stored action, then hides the whole dialog object.
    /// </summary>
    public void YES()
    {
        action();
        gameObject.SetActive(false);
    }
    public void NO()
    {
        noAction();
        gameObject.SetActive(false);
    }
    public void CANCEL()
    {
        cancelAction();
        gameObject.SetActive(false);
    }
}
