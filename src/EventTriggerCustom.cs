using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Runs the inspector-assigned UnityEvent when the pointer enters or leaves this UI object. The
/// triggerType string chooses which, and it must be exactly "enter" or "exit".
/// </summary>
public class EventTriggerCustom : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public UnityEvent action;

    public string triggerType;
    public void OnPointerEnter(PointerEventData eventdata)
    {
        // Only logs when a field is unset; execution still goes on to the checks below.
        if (action == null | triggerType == null)
        {
            Debug.Log("InsoectorNotSet:" + gameObject);
        }
        if (triggerType == "enter")
        {
            action.Invoke();
        }
    }
    public void OnPointerExit(PointerEventData eventdata)
    {
        if (triggerType == "exit")
        {
            action.Invoke();
        }
    }
}
