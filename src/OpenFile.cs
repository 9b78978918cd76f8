/*
 * Loads a file into the window this component is attached to. Open gets a path either from the
 * system file dialog or, when GlobalData.useDialog is off, from the shared path editor, and hands
 * it to OpenAt. OpenAt sends .mmsd files to OpenMind and any other file to OpenText. OpenText puts
 * the file's text into the InputField child, while OpenMind rebuilds the mind map from JSON by
 * recreating the element and link objects. Both record the path on the tab and mark it saved, with
 * the file name as the tab title.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenFile : MonoBehaviourCustom {
    public string extension;
	// Start is called before the first frame update
	void Start () {
        if(extension=="")
        {
            Debug.Log(this.gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Open()
    {
        Pathd pathd = new Pathd();
        if(GlobalData.useDialog)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();

            string filter="";

            // The filter starts with the extension's own entry and always ends with an all-files
            // entry; for txt this gives two choices in the dialog.
            if (extension == "txt")
            {
                filter += "テキストファイル(*.txt)|*.txt";
            }
            if (extension == "mmsd")
            {
                filter += "MMSDファイル(*.mmsd)|*.mmsd";
            }

            filter += "|すべてのファイル(*.*) | *.*";

            ofd.Filter = filter;
           
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            pathd = Fullpath2PathFile(ofd.FileName);

            OpenAt(pathd);
        }
        else
        {
            DataManager.PathEditorObj.SetActive(true);

            StartCoroutine(DelayFlameEnd(() => {
                // This callback runs from PathEditorManager.OK after OK has written the entered
                // path and file name into pathd.
                DataManager.PathEditorObj.GetComponent<PathEditorManager>().GetPath(pathd, extension, "開くファイルのパスを指定してください。", () => {
                    OpenAt(pathd);
                });
            }));
        }
    }
    /// <summary>
    /// Defers OpenAt with DelayFlameEnd; OpenNewWindow calls this right after creating a tab.
    /// </summary>
    public void OpenAtReserv(Pathd pathd)
    {
        StartCoroutine(DelayFlameEnd(()=> {
            OpenAt(pathd);
        }));
    }

    public void OpenAt(Pathd pathd)
    {
        if (FileNameToExtension(pathd.fileName) == "mmsd")
        {
            OpenMind(pathd);
        }
        else
        {
            OpenText(pathd);

        }
    }

    private void OpenText(Pathd pathd)
    {
        TabDataManager tabDataManager = GetComponent<WindowDataManager>().tabDataManager;

        tabDataManager.pathd = pathd;
        tabDataManager.saved = true;
        tabDataManager.tabTitle = pathd.fileName;
        transform.Find("InputField").gameObject.GetComponent<InputField>().text = System.IO.File.ReadAllText(pathd.path + "/" + pathd.fileName);
    }

    private void OpenMind(Pathd pathd)
    {
        // Here the tab data lives four parents up, whereas OpenText reads it from this object's
        // WindowDataManager.
        TabDataManager tabDataManager = transform.parent.parent.parent.parent.GetComponent<WindowDataManager>().tabDataManager;

        //ファイルを読み込んで、構造体に格納;
        MindmapData mindmapData = JsonUtility.FromJson<MindmapData>(System.IO.File.ReadAllText(PathFile2Fullpath(pathd)));

        //一度子オブジェクトを全て消す;
        for (int i = 0; i < transform.childCount; i++)
        {
            // Old children are only removed at the end of the frame, so new objects are placed by
            // sibling index rather than simply appended.
            Destroy(transform.GetChild(i).gameObject);
        }

        //その他設定;
        GetComponent<RectTransform>().anchoredPosition = mindmapData.viewPos;
        tabDataManager.pathd = pathd;

        //要素のオブジェクトを生成;
        int count = 0;
        Dictionary<int, GameObject> dict = new Dictionary<int, GameObject>();
        foreach (Element element in mindmapData.elements)
        {
            //生成（親設定とその他設定(name,siblingindex)）;
            GameObject el = Instantiate(DataManager.elementObj, transform);
            // Each element object is named and indexed by its position in the file, and that
            // position is also its key in dict for resolving links.
            el.name = count.ToString();
            el.transform.SetSiblingIndex(count);

            //要素設定（遅延させ）;
            StartCoroutine(DelayFlameEnd(() => {
                el.GetComponent<ElementManager>().SetElement(element);
            }));

            dict.Add(count, el);

            count++;

        }

        //リンクを作成（リンクオブジェクトを生成（紐付け解決リストはDictionaryで））;
        //リンクオブジェクトを設定;
        count = 0;
        Debug.Log("LinksCount;" + mindmapData.links.Length);
        foreach (Link link in mindmapData.links)
        {
            //生成（親設定とその他設定(name,siblingindex)）;
            GameObject el = Instantiate(DataManager.linkObj, transform);
            el.name = "Link" + count;
            // Link indexes restart at 0, which moves the links ahead of the elements in sibling
            // order, so links draw beneath the elements.
            el.transform.SetSiblingIndex(count);

            //リンク設定;
            

            Debug.Log(linkSetObj(link, dict).rt1);
            el.GetComponent<LinkManager>().SetLink(linkSetObj(link, dict));

            count++;
        }

        //SavedをTrueに
        tabDataManager.saved = true;
        tabDataManager.tabTitle = pathd.fileName;

        StartCoroutine(DelayFlameEnd(()=> {
            tabDataManager.window.transform.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content").gameObject.GetComponent<FitterScrollView>().UpdateSize();
        }));

        // The size is refitted after the first deferral and again ten frames later.
        StartCoroutine(DelayNFlameEnd(10, () => {
            tabDataManager.window.transform.Find("Scroll View").Find("Viewport").Find("Scaler").Find("Content").gameObject.GetComponent<FitterScrollView>().UpdateSize();
        }));

        //フレーム終了後Savedをtrueに;
        StartCoroutine(DelayFlameEnd(() => {
            // saved and tabTitle are set again in deferred callbacks queued after the element
            // setup.
            tabDataManager.saved = true;
        }));

        //フレーム終了後にタブネームを変える;
        StartCoroutine(DelayFlameEnd(() =>
        {
            tabDataManager.tabTitle = pathd.fileName;
        }));
    }

    private Link linkSetObj(Link link, Dictionary<int, GameObject> dict)
    {
        // Looks up both endpoints by element index; an id missing from dict throws
        // KeyNotFoundException. The passed link is filled in and returned.
        link.rt1 = dict[link.id1].GetComponent<RectTransform>();
        link.rt2 = dict[link.id2].GetComponent<RectTransform>();
        return link;
    }
    
}
