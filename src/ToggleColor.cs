/*
 * Colors the attached Image with one of two theme keys, depending on whether targetTgl is on. It
 * re-evaluates on enable, after a DelayNFlameEnd delay of 2 at start, on each frame while
 * Time.timeScale is 0, and whenever OnValueChange is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleColor : MonoBehaviourCustom
{
    public Toggle targetTgl;
    Image image;
    public string onColor;
    public string offColor;

    void Start()
    {
        image = GetComponent<Image>();

        try{
            StartCoroutine( DelayFlameEnd(()=>{
                Color onColorCode = DataManager.colorDict[onColor];
            }));
            
        }catch{
            Debug.Log("CreateError:" + gameObject.name);
            Debug.Log( onColor + " NotFound");
        }

        StartCoroutine( DelayNFlameEnd(2,()=>{
            OnValueChange();
        }));
        
    }

    void Update()
    {
        if(Time.timeScale == 0){
            OnValueChange();
        }
    }

    void OnEnable()
    {
        OnValueChange();
    }

    public void OnValueChange()
    {
        // A missing key, an unset targetTgl or a null image before Start leaves the color
        // unchanged.
        try{
            if(targetTgl.isOn){
                image.color = DataManager.colorDict[onColor];
            }else{
                image.color = DataManager.colorDict[offColor];
            }
        }catch{
            
        }
    }
}
