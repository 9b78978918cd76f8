/*
 * Works like the plain image colorer, except that each time the object is enabled the Image fades
 * in from transparent to its theme color over 0.2 seconds using DOTween's DOColor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ImageTransColor : MonoBehaviourCustom
{
    Image image;
    public string colorCode;
    void Start()
    {
        image = GetComponent<Image>();

        StartCoroutine( DelayFlameEnd(()=>{
            try{
                Color color = DataManager.colorDict[colorCode];
            }catch{
                Debug.Log("ColorCodeError:" + gameObject.name);
                Debug.Log( colorCode + " NotFound");
            }
        }));

        StartCoroutine( DelayFlameEnd(()=>{
            image.color =  DataManager.colorDict[colorCode];
        }));
    }

    void Update()
    {
        // While time is paused for a theme change, the color is set directly without the fade.
        if(Time.timeScale == 0){
            OnPause();
        }
    }

    void OnPause(){
        try{
            image.color =  DataManager.colorDict[colorCode];
        }catch{
            
        }
    }

    void OnEnable()
    {
        try{
            Color color = DataManager.colorDict[colorCode];
            // Alpha is zeroed first so DOColor animates from invisible to the full theme color,
            // including its alpha.
            image.color = new Color(color.r, color.g, color.b, 0);
            image.DOColor(DataManager.colorDict[colorCode], 0.2f);
        }catch{
            
        }
    }
}
