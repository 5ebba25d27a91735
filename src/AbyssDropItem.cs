/*
 * Renders one droppable reward icon from a global ID. SetGid casts the ID to GlobalType and splits
 * on glyph types. Glyphs and glyph fragments take their art from the glyph config, with a fragment
 * first resolved to its parent glyph. Other items set the icon, background, soul marker and
 * artifact view from their type. Both branches then set the frame and the fragment marker.
 * EnsureComponents adds the ItemFrame, ItemIcon and ItemBackground helpers on first use, so SetGid
 * works even when BaseType is still unset.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using view;

public class AbyssDropItem : UnityEngine.MonoBehaviour
{
    public XDataAbyssDropItem BaseType;

    ItemFrame frame;
    ItemIcon icon;
    ItemBackground background;

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        this.BaseType = GetComponent<XDataAbyssDropItem>();
        if (this.BaseType != null)
        {
            this.enabled = this.BaseType.enabled;
        }
    }

    /// <summary>
    /// Each helper is fetched or added on the child named in BaseType only once and is then cached
    /// in its field; BaseType itself is looked up again if Awake did not set it.
    /// </summary>
    void EnsureComponents()
    {
        if (BaseType == null)
        {
            BaseType = GetComponent<XDataAbyssDropItem>();
        }

        if (frame == null)
        {
            frame = BaseType.XFrame.gameObject.EnsureComponent<ItemFrame>();
        }

        if (icon == null)
        {
            icon = BaseType.XIcon.gameObject.EnsureComponent<ItemIcon>();
        }

        if (background == null)
        {
            background = BaseType.XBackground.gameObject.EnsureComponent<ItemBackground>();
        }
    }

    public void SetGid(int gid)
    {
        EnsureComponents();

        GlobalType gidType = (GlobalType)gid;

        if (gidType.IsGlyph() || gidType.IsGlyphFragment())
        {
            UISprite iconSprite = this.icon.GetComponent<UISprite>();
            // For glyphs the sprite is switched to the icon helper's HeadAtlas before
            // SetGlyphIconInfo fills it in, instead of going through SetIconType as other items
            // do.
            iconSprite.atlas = this.icon.HeadAtlas;

            config.PBGlyphConf pbGlyphConf = null;
            if (gidType.IsGlyphFragment())
            {
                config.PBGlyphPieceConf pbPieceConf = App.Game.ConfigureMgr.GetGlyphFragmentConf(gid);
                // A fragment's config gives only the ID of its parent glyph, and the art comes
                // from that glyph's config.
                pbGlyphConf = App.Game.ConfigureMgr.GetGlyphConf(pbPieceConf.glyphId);
            }
            else
            {
                pbGlyphConf = App.Game.ConfigureMgr.GetGlyphConf(gid);
            }
            this.BaseType.SpecialGlyphBoard.gameObject.SetActive(true);
            this.BaseType.SpecialGlyphIcon.gameObject.SetActive(true);
            UIUtils.SetGlyphIconInfo(pbGlyphConf, iconSprite, this.BaseType.SpecialGlyphBoard, this.BaseType.SpecialGlyphIcon);
        }
        else
        {
            this.BaseType.SpecialGlyphBoard.gameObject.SetActive(false);
            this.BaseType.SpecialGlyphIcon.gameObject.SetActive(false);
            icon.SetIconType(gidType);
            background.SetItemType(gidType);
            BaseType.SoulIndicator.SetActive(gidType.IsHeroSoul());
            BaseType.ArtifactView.SetActive(gidType.IsArtifact());
        }
        frame.SetItemType(gidType);
        // The fragment marker covers four fragment kinds; glyph fragments have also passed through
        // the glyph branch above.
        BaseType.FragmentIndicator.SetActive(gidType.IsArtifactFragment() || gidType.IsEquipFragment() || gidType.IsGemFragment() || gidType.IsGlyphFragment());
    }
}
