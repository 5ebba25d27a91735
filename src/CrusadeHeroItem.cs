/*
 * Draws one hero portrait for the crusade screens. RefreshHero takes the icon from the warrior
 * config and the frame, background and decoration from the upgrade grade, and shows the level,
 * star, hp and energy bars and a dead mask. The star, level, mask and energy bar are optional.
 * Awake makes sure each progress bar object carries a ProgressBarView, adding one when it is
 * missing.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using config;
using UnityEngine;

public class CrusadeHeroItem : MonoBehaviour {

    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UISprite IconDecoration;
    public UILabel Level;
    public UISprite StarSprite;

    public ProgressBarView hpProgress;
    public ProgressBarView energyProgress;

    public GameObject Mask;

    // Use this for initialization
    void Start() {

    }


    /// <summary>
    /// gid must have a warrior config, as conf is used without a check. The level is shown plus
    /// one, e.g. lv 9 shows "Lv.10".
    /// </summary>
    public void RefreshHero(int gid, int lv, float hpRate, float enRate, bool isDead, int upgrade, int star = 0) {
        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(gid);
        Icon.spriteName = conf.icon;
        IconBackGound.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(upgrade);
        IconBackGoundTex.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(upgrade);
        IconDecoration.spriteName = UIUtils.GetFrameDecorationByHeroGrade(upgrade);

        if (null != StarSprite) {
            StarSprite.spriteName = UIUtils.GetStarSpriteByHeroStar(star);
        }

        if (null != Level) {
            Level.text = "Lv." + (lv + 1);
        }

        // A dead hero shows the mask and both bars at 0, whatever the rates passed.
        if (isDead) {
            if (null != Mask) {
                Mask.SetActive(true);
            }
            hpProgress.SetProgress(0, 0);
            if (null != energyProgress) {
                energyProgress.SetProgress(0, 0);
            }
        } else {
            if (null != Mask) {
                Mask.SetActive(false);
            }
            if (null != hpProgress) {
                // Rates above 1 are capped, e.g. 1.3 shows as a full bar; values below 0 are
                // passed through unchanged.
                hpProgress.SetProgress(hpRate > 1 ? 1 : hpRate, 0);
            }
            if (null != energyProgress) {
                energyProgress.SetProgress(enRate > 1 ? 1 : enRate, 0);
            }
        }
    }

    void Awake() {
        XDataCrusadeHeroItem data = GetComponent<XDataCrusadeHeroItem>();
        if (data != null) {
            enabled = data.enabled;
            Icon = data.Icon;
            IconBackGoundTex = data.IconBackGoundTex;
            IconBackGound = data.IconBackGound;
            IconDecoration = data.IconDecoration;
            Level = data.Level;
            // The bar component is looked up on the object of the data's bar reference, so the bar
            // used is always a ProgressBarView on that object.
            if (data.hpProgress != null) {
                hpProgress = data.hpProgress.gameObject.GetComponent<ProgressBarView>();
                if (hpProgress == null) {
                    hpProgress = data.hpProgress.gameObject.AddComponent<ProgressBarView>();
                }
            }
            if (data.energyProgress != null) {
                energyProgress = data.energyProgress.gameObject.GetComponent<ProgressBarView>();
                if (energyProgress == null) {
                    energyProgress = data.energyProgress.gameObject.AddComponent<ProgressBarView>();
                }
            }
            Mask = data.Mask;
            StarSprite = data.StarSprite;
        }
    }
}
