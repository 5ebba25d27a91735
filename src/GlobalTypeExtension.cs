/// <summary>
/// Classifies GlobalType IDs by numeric range and resolves a display name and a quality for them.
/// Each Is check casts the enum to int and tests one inclusive block of a million IDs, so an ID's
/// category follows from its leading digits. GetName and GetQuality use those checks to choose
/// which ConfigureMgr table to read. Fragment-like types follow an ID field on their config to the
/// config of the whole item. Names come from MultilanguageMgr text keys, and qualities come
/// straight from config fields.
/// </summary>
public static class GlobalTypeExtension
{
    /// <summary>
    /// A building menu button's 0-based slot, as ShowBuildingIndicatorByTypeEvent sends it and
    /// IndicatorMgr.GetBuildingButtonFlag reads it.
    /// </summary>
    public const int SoldierUpgradeBuildingBtnIndex = 3;
    public const int GemFactoryGemShopBuildingBtnIndex = 1;
    public const int ExpeditionCampBuildingBtnIndex = 0;
    public const int AncientBattleGBuildingBtnIndex = 0;
    public const int MysteryLandBuildingLandBtnIndex = 0;

    /// <summary>
    /// Inclusive range 10000000 to 10999999; for example, 10100042 passes here and also passes
    /// IsDecoBuilding, because the decoration block lies inside the building block.
    /// </summary>
    public static bool IsBuilding(this GlobalType type)
    {
        return (int)type >= 10000000 && (int)type <= 10999999;
    }

    public static bool IsDecoBuilding(this GlobalType type)
    {
        // Sub-block of IsBuilding, so any ID that is true here is also true there; telling a plain
        // building apart needs both checks.
        return (int)type >= 10100000 && (int)type <= 10199999;
    }

    /// <summary>
    /// The hero, soldier and monster blocks (20, 21 and 22 million) are adjacent but disjoint, so
    /// at most one of the three is true for an ID.
    /// </summary>
    public static bool IsHero(this GlobalType type)
    {
        return (int)type >= 20000000 && (int)type <= 20999999;
    }

    public static bool IsSoldier(this GlobalType type)
    {
        return (int)type >= 21000000 && (int)type <= 21999999;
    }

    public static bool IsMonster(this GlobalType type)
    {
        return (int)type >= 22000000 && (int)type <= 22999999;
    }

    public static bool IsRunes(this GlobalType type)
    {
        return (int)type >= 27000000 && (int)type <= 27999999;
    }

    /// <summary>
    /// Hero souls sit in the 28 million block, apart from heroes, so IsHero is false for a soul ID
    /// such as 28000007.
    /// </summary>
    public static bool IsHeroSoul(this GlobalType type)
    {
        return (int)type >= 28000000 && (int)type <= 28999999;
    }

    public static bool IsHeroName(this GlobalType type)
    {
        return (int)type >= 29000000 && (int)type <= 29999999;
    }

    public static bool IsEquip(this GlobalType type)
    {
        return (int)type >= 30000000 && (int)type <= 30999999;
    }

    public static bool IsArtifact(this GlobalType type)
    {
        return (int)type >= 31000000 && (int)type <= 31999999;
    }

    public static bool IsArtifactFragment(this GlobalType type)
    {
        return (int)type >= 32000000 && (int)type <= 32999999;
    }

    public static bool IsEquipFragment(this GlobalType type)
    {
        return (int)type >= 33000000 && (int)type <= 33999999;
    }

    public static bool IsScroll(this GlobalType type)
    {
        return (int)type >= 34000000 && (int)type <= 34999999;
    }

    public static bool IsGlyph(this GlobalType type)
    {
        return (int)type >= 35000000 && (int)type <= 35999999;
    }

    /// <summary>
    /// Glyph fragments use the 38 million block, not the one right after glyphs; IDs from 36000000
    /// to 37999999 match no check in this class.
    /// </summary>
    public static bool IsGlyphFragment(this GlobalType type)
    {
        return (int)type >= 38000000 && (int)type <= 38999999;
    }

    public static bool IsSkill(this GlobalType type)
    {
        return (int)type >= 40000000 && (int)type <= 40999999;
    }

    public static bool IsCursadeBuff(this GlobalType type)
    {
        return (int)type >= 44000000 && (int)type <= 44999999;
    }

    public static bool IsItem(this GlobalType type)
    {
        return (int)type >= 50000000 && (int)type <= 50999999;
    }

    public static bool IsGem(this GlobalType type)
    {
        return (int)type >= 55000000 && (int)type <= 55999999;
    }

    public static bool IsGemFragment(this GlobalType type)
    {
        return (int)type >= 56000000 && (int)type <= 56999999;
    }

    public static bool IsAdventureChapter(this GlobalType type)
    {
        return (int)type >= 81000000 && (int)type <= 81999999;
    }

    public static bool IsAdventureLevel(this GlobalType type)
    {
        return (int)type >= 89000000 && (int)type <= 89999999;
    }

    /// <summary>
    /// IDs outside every block here, such as 99000000, make every Is check false; GetQuality then
    /// returns null, and GetName returns empty unless the ID equals one of its four fixed types.
    /// </summary>
    public static bool IsPlayerProp(this GlobalType type)
    {
        return (int)type >= 98000000 && (int)type <= 98999999;
    }

    /// <summary>
    /// Returns the localized display name, or string.Empty when the type matches no branch. The
    /// four fixed currency types are compared by equality first. Every other branch looks up the
    /// type's config by its int ID and passes that config's nameId to GetMutiText. These branches
    /// read conf directly, so the ID must exist in its table.
    /// </summary>
    public static string GetName(this GlobalType type, int level = 0)
    {
        string result = string.Empty;

        if (type == GlobalType.Gold)
        {
            result = LittleEmpire2.MultilanguageMgr.GetMutiText("text_475");
        }
        else if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
        {
            result = LittleEmpire2.MultilanguageMgr.GetMutiText("text_685");
        }
        else if (type == GlobalType.ArenaScore)
        {
            result = LittleEmpire2.MultilanguageMgr.GetMutiText("text_880");
        }
        else if (type == GlobalType.GemDust)
        {
            result = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1070");
        }
        else if (type.IsArtifact())
        {
            // Since the range blocks are disjoint, the order of these range branches does not
            // change the result; only the equality checks above take priority.
            config.PBArtifactConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsEquip())
        {
            config.PBEquipConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsEquipFragment())
        {
            config.PBEquipFragmentConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetEquipFragmentConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsGlyph())
        {
            config.PBGlyphConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetGlyphConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsGlyphFragment())
        {
            // A glyph fragment's own name text is a format string whose placeholder is filled with
            // the name of the glyph that glyphId points to, so both configs must be present.
            config.PBGlyphPieceConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetGlyphFragmentConf((int)type);
            config.PBGlyphConf gConf = LittleEmpire2.App.Game.ConfigureMgr.GetGlyphConf(conf.glyphId);
            result = string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId), LittleEmpire2.MultilanguageMgr.GetMutiText(gConf.nameId));
        }
        else if (type.IsItem())
        {
            config.PBItemConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetItemConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsGem())
        {
            config.PBGemConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetGemConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsGemFragment())
        {
            config.PBGemFragmentConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetGemFragmentConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsArtifactFragment())
        {
            config.PBArtifactFragmentConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactFragmentConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsHeroSoul())
        {
            config.PBSoulFragmentConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsHero())
        {
            config.PBWarriorItemConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }
        else if (type.IsScroll())
        {
            config.PBScrollConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf((int)type);
            result = LittleEmpire2.MultilanguageMgr.GetMutiText(conf.nameId);
        }

        return result;
    }

    /// <summary>
    /// Returns the quality number from the type's config, or null when the type matches no branch
    /// or when a null-checked lookup finds nothing. Fragments report the quality of the whole item
    /// they build: equip fragments through equipGid, glyph fragments through glyphId, gem fragments
    /// through gemGid, and hero souls through recruitHeroId. The hero, soul, artifact, scroll, gem
    /// and gem fragment branches need their config to exist.
    /// </summary>
    public static int? GetQuality(this GlobalType type, int level = 0)
    {
        int? result = null;

        int gid = (int)type;

        if (type.IsEquip())
        {
            config.PBEquipConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(gid);
            if (null != conf)
            {
                result = conf.quality;
            }
        }
        else if (type.IsEquipFragment())
        {
            config.PBEquipFragmentConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetEquipFragmentConf(gid);
            // The conditional keeps equipGid from being read off a missing fragment config; a miss
            // at either step leaves result null.
            config.PBEquipConf equipConf = null != conf ? LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(conf.equipGid) : null;
            if (null != equipConf)
            {
                result = equipConf.quality;
            }
        }
        else if (type.IsGlyph())
        {
            config.PBGlyphConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetGlyphConf(gid);
            if (null != conf)
            {
                result = conf.quality;
            }
        }
        else if (type.IsGlyphFragment())
        {
            config.PBGlyphPieceConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetGlyphFragmentConf(gid);
            config.PBGlyphConf glyphConf = null != conf ? LittleEmpire2.App.Game.ConfigureMgr.GetGlyphConf(conf.glyphId) : null;
            if (null != glyphConf)
            {
                result = glyphConf.quality;
            }
        }
        else if (type.IsItem())
        {
            config.PBItemConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetItemConf(gid);
            if (null != conf)
            {
                result = conf.quality;
            }
        }
        else if (type.IsHero())
        {
            config.PBWarriorItemConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(gid);
            result = conf.quality;
        }
        else if (type.IsHeroSoul())
        {
            config.PBSoulFragmentConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf(gid);
            config.PBWarriorItemConf heroConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(conf.recruitHeroId);
            result = heroConf.quality;
        }
        else if (type.IsArtifact())
        {
            config.PBArtifactConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(gid);
            result = conf.quality;
        }
        else if (type.IsScroll())
        {
            config.PBScrollConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(gid);
            result = conf.quality;
        }
        else if (type.IsGem())
        {
            config.PBGemConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetGemConf(gid);
            result = conf.quality;
        }
        else if (type.IsGemFragment())
        {
            config.PBGemFragmentConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetGemFragmentConf(gid);
            config.PBGemConf gemConf = LittleEmpire2.App.Game.ConfigureMgr.GetGemConf(conf.gemGid);
            result = gemConf.quality;
        }
        else if (type.IsArtifactFragment())
        {
            // An artifact fragment's synthesisArtifactGid may name either an artifact or a scroll,
            // so the artifact table is tried first and the scroll table is then tried with the
            // same ID.
            config.PBArtifactFragmentConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactFragmentConf(gid);
            config.PBArtifactConf artifactConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(conf.synthesisArtifactGid);
            if (null != artifactConf)
            {
                result = artifactConf.quality;
            }
            else
            {
                config.PBScrollConf scrollConf = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(conf.synthesisArtifactGid);
                if (null != scrollConf)
                {
                    result = scrollConf.quality;
                }
                else
                {
                    // When neither table has the ID, a warning is logged and the method returns
                    // null instead of throwing.
                    Logger.LogWarning("Fail to find fragment's synthesis artifact GID: " + conf.synthesisArtifactGid + ", fragment GID: " + conf.gid);
                }
            }
        }

        return result;
    }
}
