/*
 * Shows one reward with its frame, icon, name and count, and opens a tip for it on click. InitItem
 * stores the reward, makes sure the UI references are copied, and lets UIUtils.SetIconFrame fill
 * the common parts. For glyph fragments, it then sets the glyph-specific icon. CopyField is called
 * from both Awake and InitItem, so InitItem works even if it runs before Awake.
 */
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using config;

public class PlayerUpgradeRewardItem : UnityEngine.MonoBehaviour {
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UISprite SpriteIcon;
    public UILabel LabelItemNum;
    public UILabel LabelItemName;
    public GameObject ArtSide;
    public GameObject ArtFrg;
    public UISprite GlyphSpeBoard;
    public UISprite GlyphSpeIcon;
    private PBViewReward Curreward;
    /// <summary>
    /// Set only after a successful copy. Until an XDataPlayerUpgradeRewardItem is found, each
    /// CopyField call tries again.
    /// </summary>
    private bool Assigned;

    // Use this for initialization
    private void Start() {
    }

    private void Awake() {
        CopyField();
    }

    public void InitItem(PBViewReward reward) {
        Curreward = reward;
        CopyField();
        UIUtils.SetIconFrame(reward, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelItemName, LabelItemNum, null, ArtSide, ArtFrg, null);

        var type = (GlobalType)reward.type;
        // Goes from the fragment config to its glyph id, then to the glyph config, so the glyph
        // board and icon sprites can be set on top of the generic icon.
        if (type.IsGlyphFragment()) {
            var pieceConf = LittleEmpire2.App.Game.ConfigureMgr.GetGlyphFragmentConf(reward.type);
            var conf = LittleEmpire2.App.Game.ConfigureMgr.GetGlyphConf(pieceConf.glyphId);
            UIUtils.SetGlyphIconInfo(conf, SpriteIcon, GlyphSpeBoard, GlyphSpeIcon);
        }
    }

    private void OnClick() {
        // Needs InitItem to have run first, since Curreward is only set there.
        UIUtils.OnIconClickShowTips(Curreward.type, Curreward.level, false);
    }

    private void CopyField() {
        if (Assigned) return;
        var orign = GetComponent<XDataPlayerUpgradeRewardItem>();
        if (orign != null) {
            enabled = orign.enabled;
            SpriteIconFrame = orign.SpriteIconFrame;
            SpriteIconFrameBg = orign.SpriteIconFrameBg;
            SpriteIcon = orign.SpriteIcon;
            LabelItemNum = orign.LabelItemNum;
            LabelItemName = orign.LabelItemName;
            ArtSide = orign.ArtSide;
            ArtFrg = orign.ArtFrg;
            GlyphSpeBoard = orign.GlyphSpeBoard;
            GlyphSpeIcon = orign.GlyphSpeIcon;
            Assigned = true;
        }
    }
}
