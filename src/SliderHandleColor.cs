/*
 * Themes a ScrollRect's scrollbar handles with sliderHandleColor and applies the scroll
 * sensitivity setting. The handles are found under fixed child paths, with each lookup and each
 * color assignment wrapped separately in TryAction, and the colors are set in deferred actions.
 * OnPause repeats the whole setup and runs on enable and on each frame while Time.timeScale is 0,
 * so theme and setting changes reach open views.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderHandleColor : MonoBehaviourCustom
{
    Image verticalImage;
    Image horizontalImage;
    ScrollRect scrollRect;
    // Use this for initialization
    void Start()
    {
        TryAction(() =>{
            // The Scrollbar Vertical/Sliding Area/Handle path follows Unity's default Scroll View
            // hierarchy; a view without that bar leaves verticalImage unassigned.
            verticalImage = transform.Find("Scrollbar Vertical").Find("Sliding Area").Find("Handle").GetComponent<Image>();
        });

        TryAction(() =>{
            horizontalImage = transform.Find("Scrollbar Horizontal").Find("Sliding Area").Find("Handle").GetComponent<Image>();
        });

        StartCoroutine( DelayFlameEnd(()=>{
            TryAction(() =>{
                verticalImage.color = DataManager.colorDict["sliderHandleColor"];
            });
        }));

        StartCoroutine( DelayFlameEnd(()=>{
            TryAction(() =>{
                horizontalImage.color = DataManager.colorDict["sliderHandleColor"];
            });
        }));

        scrollRect = GetComponent<ScrollRect>();
        // The integer setting is copied into ScrollRect's float sensitivity.
        scrollRect.scrollSensitivity = GlobalData.scrollSensitivity;
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable this is where the handles and
        // scrollRect are first found.
        OnPause();
    }

    void Update()
    {
        if(Time.timeScale == 0){
            OnPause();
        }
    }

    void OnPause()
    {

        TryAction(() =>{
            verticalImage = transform.Find("Scrollbar Vertical").Find("Sliding Area").Find("Handle").GetComponent<Image>();
        });

        TryAction(() =>{
            horizontalImage = transform.Find("Scrollbar Horizontal").Find("Sliding Area").Find("Handle").GetComponent<Image>();
        });

        StartCoroutine( DelayFlameEnd(()=>{
            TryAction(() =>{
                verticalImage.color = DataManager.colorDict["sliderHandleColor"];
            });
        }));

        StartCoroutine( DelayFlameEnd(()=>{
            TryAction(() =>{
                horizontalImage.color = DataManager.colorDict["sliderHandleColor"];
            });
        }));
        scrollRect = GetComponent<ScrollRect>();
        scrollRect.scrollSensitivity = GlobalData.scrollSensitivity;
    }
}
