/*
 * Fills a soul's name and icon from its fragment config, with references copied from
 * XDataRecruitSoulFrameWrapper in Awake.
 */
using UnityEngine;

public class RecruitSoulFrameWrapper : MonoBehaviour
{

    public UILabel name;

    public UISprite icon;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// The name is looked up through the multilanguage table by the config's nameId; the icon uses
    /// the config's sprite name directly.
    /// </summary>
    void SetSoulInfomation(int soulID)
    {
        config.PBSoulFragmentConf info = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf(soulID);
        name.text = LittleEmpire2.MultilanguageMgr.GetMutiText(info.nameId);
        icon.spriteName = info.icon;
    }
    void Awake()
    {
        XDataRecruitSoulFrameWrapper xData = gameObject.GetComponent<XDataRecruitSoulFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            name = xData.name;
            icon = xData.icon;
        }
    }
}
