/*
 * Shows one reward from an adventure sweep, with its icon, frame, background, count and type
 * indicators, and opens the item tips when tapped. Awake looks up the
 * XDataAdventureSweepRewardItem on the same object and keeps it in BaseType. It then makes sure
 * the icon, frame and background objects each carry an ItemIcon, ItemFrame or ItemBackground,
 * adding one where missing. SetData decides by the reward's GlobalType between the glyph path and
 * the regular icon path, and it relies on BaseType for the special glyph widgets. OnClick reads
 * the reward stored by SetData.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using view;
using config;

public class AdventureSweepRewardItem : MonoBehaviour
{
    public ItemIcon RewardIcon;
    public ItemFrame FrameSprite;
    public ItemBackground BackgroundSprite;
    public UILabel RewardLabel;
    public GameObject SoulIndicatorObj;
    public GameObject EquipFragmentIndicatorObj;
    public GameObject ArtifactIndicatorObj;
    private PBViewReward reward;
    public XDataAdventureSweepRewardItem BaseType;

    public void SetData(PBViewReward reward)
    {
        this.reward = reward;
        // The reward's numeric type is treated as a GlobalType, and the type predicates on it
        // drive every branch below.
        var globalType = (GlobalType) reward.type;

        if (globalType.IsGlyph() || globalType.IsGlyphFragment())
        {
            PBGlyphConf glyphConf;
            // A glyph fragment is resolved in two steps, fragment config then its glyphId, while a
            // whole glyph looks up its glyph config by the type id directly.
            if (globalType.IsGlyphFragment())
            {
                var glyphFragmentConf = App.Game.ConfigureMgr.GetGlyphFragmentConf((int)globalType);
                glyphConf = App.Game.ConfigureMgr.GetGlyphConf(glyphFragmentConf.glyphId);
            }
            else
            {
                glyphConf = App.Game.ConfigureMgr.GetGlyphConf((int)globalType);
            }
            // On this path the glyph helper draws the icon with the special glyph frame and icon.
            // BackgroundSprite is not set here.
            UIUtils.SetGlyphIconInfo(glyphConf, RewardIcon.GetComponent<UISprite>(), BaseType.SpecialGlyphFrame, BaseType.SpecialGlyphIcon);
        }
        else
        {
            // Non-glyph rewards hide the special glyph frame and icon so only the regular icon,
            // level and background show.
            BaseType.SpecialGlyphIcon.gameObject.SetActive(false);
            BaseType.SpecialGlyphFrame.gameObject.SetActive(false);

            RewardIcon.SetIconType(globalType, reward.level);
            BackgroundSprite.SetItemType(globalType, false);
        }

        // The count text is set every time but only shown when the count is not exactly 1; for
        // example, 3 shows "3", while 1 hides the label.
        RewardLabel.gameObject.SetActive(reward.count != 1);
        RewardLabel.text = reward.count.ToString();
        FrameSprite.SetItemType(globalType, false);
        // Each indicator object is optional, and an unassigned one is skipped. An artifact
        // fragment turns on both the fragment and artifact indicators.
        if (EquipFragmentIndicatorObj != null)
        {
            EquipFragmentIndicatorObj.SetActive(globalType.IsEquipFragment() ||
                                                globalType.IsGemFragment() ||
                                                globalType.IsArtifactFragment()||
                                                globalType.IsGlyphFragment());
        }

        if (SoulIndicatorObj != null)
        {
            SoulIndicatorObj.SetActive(globalType.IsHeroSoul());
        }

        if (ArtifactIndicatorObj != null)
        {
            ArtifactIndicatorObj.SetActive(globalType.IsArtifact() || globalType.IsArtifactFragment());
        }
    }

    #region Component Events

    /// <summary>
    /// Receives the tap on this widget and needs SetData to have run first, because it reads the
    /// stored reward.
    /// </summary>
    private void OnClick()
    {
        Logger.Log(string.Format("Reward item clicked, type: {0}, level: {1}, count: {2}",
            reward.type,
            reward.level,
            reward.count));

        UIUtils.OnIconClickShowTips(reward.type, reward.level, false, 0, 0);
    }

    #endregion

    private void Awake()
    {
        BaseType = GetComponent<XDataAdventureSweepRewardItem>();
        if (BaseType != null)
        {
            // The component copies its enabled state from the data component, so disabling one
            // disables the other at startup.
            enabled = BaseType.enabled;

            if (BaseType.RewardIcon != null)
            {
                RewardIcon = BaseType.RewardIcon.gameObject.GetComponent<ItemIcon>();
                if (RewardIcon == null)
                {
                    RewardIcon = BaseType.RewardIcon.gameObject.AddComponent<ItemIcon>();
                }
            }

            if (BaseType.FrameSprite != null)
            {
                FrameSprite = BaseType.FrameSprite.gameObject.GetComponent<ItemFrame>();
                if (FrameSprite == null)
                {
                    FrameSprite = BaseType.FrameSprite.gameObject.AddComponent<ItemFrame>();
                }
            }

            if (BaseType.BackgroundSprite != null)
            {
                BackgroundSprite = BaseType.BackgroundSprite.gameObject.GetComponent<ItemBackground>();
                if (BackgroundSprite == null)
                {
                    BackgroundSprite = BaseType.BackgroundSprite.gameObject.AddComponent<ItemBackground>();
                }
            }
            RewardLabel = BaseType.RewardLabel;
            SoulIndicatorObj = BaseType.SoulIndicatorObj;
            EquipFragmentIndicatorObj = BaseType.EquipFragmentIndicatorObj;
            ArtifactIndicatorObj = BaseType.ArtifactIndicatorObj;
        }
    }
}
