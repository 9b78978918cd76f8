/*
 * Colors the attached Text from DataManager.colorDict using the colorCode key: on enable, after
 * start and on each frame while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColor : MonoBehaviourCustom
{
    Text text;
    public string colorCode;
    void Start()
    {
        text = GetComponent<Text>();

        ColorChange();
        StartCoroutine( DelayFlameEnd(()=>{
            text.color =  DataManager.colorDict[colorCode];
        }));
    }

    void OnEnable()
    {
        // On the first enable text is still null because Start has not run, and ColorChange's
        // catch covers that.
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
            text.color =  DataManager.colorDict[colorCode];
        }catch{

        }
    }
}
