/*
 * Packs the eleven colors set in the inspector into a Theme and writes it as pretty-printed JSON
 * to color.txt under Application.dataPath. This is the same format DataManager reads from
 * Config/Theme/white.txt and black.txt.
 */
using UnityEngine;
using System.IO;
public class ThemePacker : MonoBehaviour
{

    //色テーマ
    public Color BGColor;
    public Color baseColor;
    public Color accentColor;
    public Color iconColor;
    public Color sliderHandleColor;
    public Color textColor;
    public Color impactColor;
    public Color elementColor;
    public Color coverScreenColor;
    public Color warningColor;
    public Color lineColor;
    Theme theme = new Theme();
    // Start is called before the first frame update
    void Start()
    {
        theme.BGColor = BGColor;
        theme.baseColor = baseColor;
        theme.accentColor = accentColor;
        theme.iconColor = iconColor;
        theme.sliderHandleColor = sliderHandleColor;
        theme.textColor = textColor;
        theme.impactColor = impactColor;
        theme.elementColor = elementColor;
        theme.coverScreenColor = coverScreenColor;
        theme.warningColor = warningColor;
        theme.lineColor = lineColor;

        // JSON keys follow the Theme field names, so JsonUtility.FromJson<Theme> can load this
        // output; each run overwrites color.txt.
        string json = JsonUtility.ToJson(theme, true);
        Debug.Log(json);
        Debug.Log(Application.dataPath + "/color.txt");
        File.WriteAllText(Application.dataPath + "/color.txt",json);

    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
