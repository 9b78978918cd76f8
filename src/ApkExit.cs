/*
 * Intercepts every quit request and asks for confirmation first: Unity's quit is cancelled unless
 * requestThis is set, and the confirmation window's yes action calls Application.Quit and sets the
 * flag.
 */
using UnityEngine;

public class ApkExit : MonoBehaviourCustom
{
    void Start()
    {

    }
    void Update()
    {
    
    }

    /// <summary>
    /// Set only by the confirmation's yes action, and cleared again the next time OnApplicationQuit
    /// sees it.
    /// </summary>
    bool requestThis = false;
    void OnApplicationQuit()
    {
        if(requestThis){ 
            requestThis = false;
        }else{
            Application.CancelQuit();
        }
        // The window opens only if it is not already showing, so repeated quit requests don't
        // stack prompts.
        if(!DataManager.confilmationWindowObj.activeSelf){
            DataManager.confilmationWindowObj.SetActive(true);
            StartCoroutine( DelayFlameEnd(()=>{
                DataManager.confilmationWindowObj.GetComponent<ConfilmationManager>().SetData2("アプリケーションを\n終了しますか？",()=>{
                    Application.Quit();
                    requestThis = true;
                },()=>{

                });
            }));
        }
    }
}
