/*
 * Paints the attached camera's background with the theme's BGColor key. It reapplies the color on
 * enable, in a deferred action at start, and on every frame while Time.timeScale is 0, which
 * DataManager.SetDictionary sets during a theme change.
 */
using UnityEngine;

public class BGColor : MonoBehaviourCustom
{
    Camera cam;

    void Start()
    {
        cam = GetComponent<Camera>();

    	StartCoroutine( DelayFlameEnd(()=>{
            cam.backgroundColor = DataManager.colorDict["BGColor"];
        }));
    }

    void Update()
    {
        if(Time.timeScale == 0){
            OnPause();
        }
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so cam is still null on the first enable and the catch
        // absorbs the error.
        try{
            cam.backgroundColor =  DataManager.colorDict["BGColor"];
        }catch{

        }
    }

    public void OnPause(){
    	StartCoroutine( DelayFlameEnd(()=>{
            cam.backgroundColor = DataManager.colorDict["BGColor"];
        }));
    }
}
