/*
 * Every frame copies rus or eng into the Text based on the shared language id; any other id, such
 * as 2, leaves the last text shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalization : MonoBehaviour
{
    public Text text;
    public string rus;
    public string eng;
    public int LangId;
    GameObject Localization;

    void Start()
    {
        Localization = GameObject.FindGameObjectWithTag("localize");

    }
    void Update()
    {
        LangId = Localization.GetComponent<LcalizationId>().Id_Lang;
        if (LangId == 0)
        {
            text.text = rus;

        }
        if (LangId == 1)
        {
            text.text = eng;
        }
    }
}
