using UnityEngine.UI;
using UnityEngine;

public class LinkArrow : MonoBehaviourCustom
{
    private Image image = null;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
        StartCoroutine(DelayFlameEnd(() => { ToggleShow(); }));
    }

    // Update is called once per frame
    void Update()
    {
        // The style is refreshed every frame only while time is paused; otherwise only once after
        // start.
        if (Time.timeScale == 0)
        {
            ToggleShow();
        }
    }

    private void ToggleShow()
    {
        // Style 0 hides the arrow and 1 shows it. Other IDs leave it unchanged.
        switch (GlobalData.lineStyleID)
        {
            case 0:
                image.enabled = false;
                break;
            case 1:
                image.enabled = true;
                break;
        }
    }
}
