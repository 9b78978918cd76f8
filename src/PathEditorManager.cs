/*
 * Runs a path-entry form used in place of the system file dialog. GetPath fills the form and
 * stores a callback, OK checks the extension and invokes the callback, and Cancel closes the form
 * without invoking it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PathEditorManager : MonoBehaviour {
    private System.Action action;
    private Pathd pathd;
    private InputField savePathIF;
    private InputField fileNameIF;
    private string extension;
    private Text messageText;
	// Start is called before the first frame update
	void Start () {
        savePathIF = transform.Find("Form").Find("FilePath").GetComponent<InputField>();
        fileNameIF = transform.Find("Form").Find("FileName").GetComponent<InputField>();
        messageText = transform.Find("Form").Find("Text").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void GetPath(Pathd inpathd,string extenStr, string message, System.Action inaction)
    {
        extension = extenStr;

        //パスデータがないときの初期化と確認;

        if (inpathd.path == null||inpathd.path=="")
        {
            inpathd.path = Application.dataPath;
            Debug.Log("null" + inpathd.path);
        }

        if (inpathd.fileName == null||inpathd.fileName=="" )
        {
            inpathd.fileName = "example." + extension;
        }




        Debug.Log("text" + savePathIF.text);

        //テキスト等の設定;

        savePathIF.text = inpathd.path;
        fileNameIF.text = inpathd.fileName;

        messageText.text = message;

        //他の関数からのアクションを読み取る;
        action = inaction;

        pathd = inpathd;

    }

    public void OK()
    {
        string[] splitStr = fileNameIF.text.Split('.');

        string extText = splitStr[splitStr.Length-1]; 

        Debug.Log("extText:" + extText);

        // The extension is the text after the last dot; an empty required extension accepts any
        // name.
        if (extText == extension || extension=="")
        {
            pathd.path = savePathIF.text;
            pathd.fileName = fileNameIF.text;

            //ここで、小さなアクション起こす（座標設定とか,Setとか）（セットした上で、Callbackするじゃないと行けないので、指定する;
            action();

            gameObject.SetActive(false);
        }
        else
        {
            // A wrong extension is replaced rather than accepted, and the user must press OK
            // again. With extension mmsd, notes becomes notes.mmsd, and notes.txt drops 4
            // characters to notes and then becomes notes.mmsd.
            if (splitStr.Length == 1)
            {
                fileNameIF.text += "."+ extension;
            }
            else
            {
                fileNameIF.text = fileNameIF.text.Substring(0, fileNameIF.text.Length - extText.Length - 1) +"."+extension;
            }


        }
    }

    public void Cancel()
    {
        // Clears the defaults set by GetPath if they were left unchanged.
        if(pathd.path== Application.dataPath)
        {
            pathd.path = null;
        }

        if(pathd.fileName == "example.mmsd")
        {
            pathd.fileName = null;
        }

        gameObject.SetActive(false);
    }
}
