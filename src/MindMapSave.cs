/*
 * Serializes a mind map view to a .mmsd JSON file. Save resolves the location the same way the
 * memo saver does: a Windows Forms dialog, or the in-app PathEditor with an overwrite
 * confirmation, or the PathEditor again on any exception. SaveAt gathers the view position, every
 * direct child tagged Element and every direct child tagged Link into a MindmapData, writes it
 * pretty-printed and marks the tab saved under its file name.
 */
using UnityEngine;
using System.IO;
using System.Windows.Forms;

public class MindMapSave : MonoBehaviourCustom
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Save()
    {
        // The window is four parents up. It is reached by parent steps, because a nearer
        // GetComponent lookup would see child objects.
        TabDataManager tabDataManager = transform.parent.parent.parent.parent.GetComponent<WindowDataManager>().tabDataManager;//隣のgetcomponentだと子オブジェクト見るので。
		try{

			// A null or missing folder sends the save to a location prompt; an existing folder is
			// written immediately.
			if(!Directory.Exists(tabDataManager.pathd.path)){
				if(GlobalData.useDialog){
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.AddExtension = true;
					saveFileDialog.Filter = "MMSDファイル(*.mmsd)|*.mmsd";
					saveFileDialog.ShowDialog();
					saveFileDialog.Dispose();

                    Pathd pathd = Fullpath2PathFile(saveFileDialog.FileName);
                    SaveAt(pathd);
				}else{
					DataManager.PathEditorObj.SetActive(true);
                    StartCoroutine(DelayFlameEnd(() =>
                    {
                        //エディター表示・パスの入力を委託
                        DataManager.PathEditorObj.GetComponent<PathEditorManager>().GetPath(tabDataManager.pathd,"mmsd","保存先を指定してください。\n設定から変更できます。",()=>{
                            //上書き検知
                            if(File.Exists(PathFile2Fullpath(tabDataManager.pathd))){
                                Debug.Log("Concrift");

                                DataManager.confilmationWindowObj.SetActive(true);
                                StartCoroutine(DelayFlameEnd(() =>
                                {
                                    //はい押下→ファイルを作成・保存準備
                                    DataManager.confilmationWindowObj.GetComponent<ConfilmationManager>().SetData2("ファイルは既に存在します。\n上書きしますか？",()=>{
                                        SaveAt(tabDataManager.pathd);
                                    },()=>{
                                        // Declining the overwrite clears the folder so the next
                                        // Save asks again.
                                        tabDataManager.pathd.path = null;
                                    });
                                }));
                            }else{
                                SaveAt(tabDataManager.pathd);
                                Debug.Log("OK");
                            }
                        });
                    }));
				}
			}else{
                SaveAt(tabDataManager.pathd);
            }
        }catch{
			DataManager.PathEditorObj.SetActive(true);
            StartCoroutine(DelayFlameEnd(() =>
            {
                //エディター表示・パスの入力を委託
                DataManager.PathEditorObj.GetComponent<PathEditorManager>().GetPath(tabDataManager.pathd,"mmsd","保存先を指定してください。\n設定から変更できます。",()=>{
                    SaveAt(tabDataManager.pathd);
                });
            }));
        }
    }

    void SaveAt(Pathd pathd)
    {
        //TabDataManagerを取得
        TabDataManager tabDataManager = transform.parent.parent.parent.parent.GetComponent<WindowDataManager>().tabDataManager;

        //TabDataManagerからデータをセット
        MindmapData md = new MindmapData();
        md.pathd = pathd;

        //順に代入していく
        int elementHierarchy = 0;//要素の番号用変数

        //分かりやすくするためにViewに近い側から命名受付でいこうぜ

        //Viewのポジションを保存---MindmapData.viewPos
        md.viewPos = GetComponent<RectTransform>().anchoredPosition;

        //本文と座標を格納---MindmapData.elements
        System.Collections.Generic.List<Element> elementList = new System.Collections.Generic.List<Element>();

		// Only direct children are visited, in sibling order. Each Element child is renamed to its
		// index, so three elements become 0, 1 and 2, matching their positions in md.elements.
		foreach(Transform tf in transform){
			if(tf.tag == "Element"){ 

				tf.gameObject.name = elementHierarchy.ToString();

                ElementManager em = tf.gameObject.GetComponent<ElementManager>();
                elementList.Add(em.GetElement());

                Debug.Log("SaveElement:" + elementHierarchy);
                elementHierarchy += 1;
            }
		}
        md.elements = elementList.ToArray();


        int LinkHierarchy = 0;//リンクの番号用挿入

        //リンクの情報を保存---MindmapData.links
        System.Collections.Generic.List<Link> linkList = new System.Collections.Generic.List<Link>();

        // Links are collected in a second pass, after every element has been renamed; they become
        // Link:0, Link:1 and so on in sibling order.
        foreach(Transform tf in transform){
            if(tf.tag == "Link"){
                LinkManager lm = tf.gameObject.GetComponent<LinkManager>();

                linkList.Add(lm.GetLink());
                tf.gameObject.name = "Link:"+ LinkHierarchy.ToString();
                LinkHierarchy++;
            }
        }
        md.links = linkList.ToArray();


        Debug.Log("Write:" + PathFile2Fullpath(pathd));

        // The second argument pretty-prints the JSON.
        string json = JsonUtility.ToJson(md,true);
        File.WriteAllText(PathFile2Fullpath(pathd),json);

        //保存したという情報をセット
        tabDataManager.saved = true;

        // Saved and tabTitle change only after WriteAllText returns, so a failed write leaves the
        // tab unsaved.
        tabDataManager.tabTitle = pathd.fileName;
        Debug.Log(json);
    }
}
