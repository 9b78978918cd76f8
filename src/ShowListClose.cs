using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the close mark only while it is pointed at; it starts hidden.
/// </summary>
public class ShowListClose : MonoBehaviour {
    private Image image;
	// Start is called before the first frame update
	void Start () {
        image = GetComponent<Image>();
        image.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowClose()
    {
        image.enabled = true;
    }

    public void HideClose()
    {
        image.enabled = false;
    }
}
