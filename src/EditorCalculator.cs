using UnityEngine;
using UnityEngine.UI;
using ExtendMath;

/// <summary>
/// Evaluates the command as RPN every frame and shows the result.
/// </summary>
public class EditorCalculator : MonoBehaviour {
    private InputField CommandIF;
    private Text resultText;
	// Start is called before the first frame update
	void Start () {
        CommandIF = transform.Find("Command").gameObject.GetComponent<InputField>();
        resultText = transform.Find("Result").gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        try
        {
            // Any parse or math failure shows "Error!!" in place of a result.
            resultText.text = RPN.StrToResult(CommandIF.text).ToString();
        }
        catch
        {
            resultText.text = "Error!!";
        }
    }
}
