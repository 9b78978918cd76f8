using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each frame, finds which line the caret of the InputField child is on by copying the text before
/// the caret into the VirInputField child and counting its lines. It then moves this object
/// vertically to that line.
/// </summary>
public class IFScrollMove : MonoBehaviour
{
    InputField inputField;
    InputField virInputField;
    public float LineHeight;
    RectTransform thisRT;
    // Use this for initialization
    void Start()
    {
        inputField = transform.Find("InputField").GetComponent<InputField>();
        virInputField = transform.Find("VirInputField").GetComponent<InputField>();
        thisRT = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {

        virInputField.text = inputField.text.Substring(0, inputField.caretPosition);
        Debug.Log("Caret" + inputField.caretPosition);
        Debug.Log("OK?" + virInputField.text);

        // The line number is zero-based: with the caret on the third line and LineHeight 20, the y
        // position becomes 40. Both branches below set that same value.
        int CaretLine = virInputField.textComponent.cachedTextGenerator.lineCount - 1;
        Debug.Log("CaretLine?" + CaretLine);
        if (thisRT.anchoredPosition.y < CaretLine * LineHeight)
        {
            thisRT.anchoredPosition = new Vector2(thisRT.anchoredPosition.x, CaretLine * LineHeight);
        }
        else if (thisRT.anchoredPosition.y > CaretLine * LineHeight)
        {
            thisRT.anchoredPosition = new Vector2(thisRT.anchoredPosition.x, CaretLine * LineHeight);
        }
    }
}
