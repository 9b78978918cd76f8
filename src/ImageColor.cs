/*
 * Colors the attached Image from DataManager.colorDict using the key in colorCode. It reapplies
 * the color on enable, after start and on each frame while a theme change holds Time.timeScale at
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageColor : MonoBehaviourCustom
{
    Image image;
    public string colorCode;
    void Start()
    {
        image = GetComponent<Image>();

        StartCoroutine( DelayFlameEnd(()=>{
            // Exists only to log a missing key with the object name; the looked-up color is
            // discarded.
            try{
                Color color = DataManager.colorDict[colorCode];
            }catch{
                Debug.Log("ColorCodeError:" + gameObject.name);
                Debug.Log( colorCode + " NotFound");
            }
            
        }));

        ColorChange();
        StartCoroutine( DelayFlameEnd(()=>{
            image.color =  DataManager.colorDict[colorCode];
        }));
    }

    void OnEnable()
    {
        // OnEnable comes before Start, so image is still null on the first call and ColorChange's
        // catch absorbs the error.
        ColorChange();
    }

    void Update()
    {
        if(Time.timeScale == 0){
            ColorChange();
        }
    }


    void ColorChange()
    {
        try{
            image.color =  DataManager.colorDict[colorCode];
        }catch{

        }
    }
}
