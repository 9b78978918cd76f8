using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the slider's value plus endText into targetText: once at start so the label matches the
/// initial value, and again on each OnValueChange call.
/// </summary>
public class SliderShowValue : MonoBehaviour
{
    Slider slider;
    public Text targetText;
    public string endText;
    public bool IsInt;
    // Use this for initialization
    void Start()
    {
        slider = GetComponent<Slider>();
        OnValueChange();
    }

    public void OnValueChange()
    {
        if (IsInt)
        {
            // RoundToInt turns 3.6 into "4" and rounds an exact .5 to the even neighbour, so 2.5
            // shows "2".
            targetText.text = Mathf.RoundToInt(slider.value).ToString() + endText;
        }
        else
        {
            targetText.text = slider.value.ToString() + endText;
        }

    }
}
