/*
 * One selectable language row whose label and check mark live on the XDataLanguageItem found in
 * Awake, so that component must exist before Start or the setters run. SetLanguageID shows the
 * language's display name. SetCheckState toggles CheckObj only when the value changes, and Start
 * applies the current value.
 */
using LittleEmpire2;
using UnityEngine;

public class LanguageItem : MonoBehaviour
{
    public XDataLanguageItem baseType;

    public bool Check
    {
        get;
        private set;
    }



    public MultilanguageMgr.LanguageID LanguageID
    {
        get;
        private set;
    }

    // Use this for initialization
    void Awake()
    {
        baseType = this.GetComponent<XDataLanguageItem>();

        if (baseType != null)
        {
            this.enabled = baseType.enabled;
        }
    }

    void Start()
    {
        baseType.CheckObj.SetActive(Check);
    }

    public void SetLanguageID(MultilanguageMgr.LanguageID languageID)
    {
        LanguageID = languageID;
        baseType.LanguageLabel.text = MultilanguageMgr.GetLanguageName(LanguageID);
    }

    public void SetCheckState(bool check)
    {
        if (Check != check)
        {
            Check = check;
            baseType.CheckObj.SetActive(Check);
        }
    }

}
