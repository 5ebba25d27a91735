/*
 * Maps game item ids, qualities and hero grades to NGUI sprite names, colors and localized text,
 * fills reward-icon widgets, and opens the right info frame when an item icon is clicked. Most
 * lookups are either switch statements over a quality number or arrays indexed by a grade that is
 * clamped to the last entry. The arrays, GetUpgradeName, GetEquipGrade and GetHeroGradePostfix
 * share the same grade bands: 0, 1–3, 4–7, 8–12, and 13 and up. SetAtlas must run with the loaded
 * atlases before SetIconFrame draws anything, because the atlas fields are static state that the
 * method reads. Item ids are classified by GlobalType and DataSysUser checks, and config and user
 * data come from App.Game's managers.
 */
using System;
using UnityEngine;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using JsonFx.Json;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.UI.Utils
{
    /// <summary>
    /// All members are static, so every caller shares the atlas fields and lookup tables below.
    /// </summary>
    public class UIUtils
    {
        /// <summary>
        /// These text colors are public and mutable. GradeTextColors copies their values when the
        /// class initializes, because Color is a struct and static initializers run in textual
        /// order, so later changes to these fields do not reach that table.
        /// </summary>
        public static Color TextWhite = Color.white;
        public static Color TextGreen = new Color(0.447058825f, 0.7490196f, 0.0392156876f);
        public static Color TextBlue = new Color(0.384313732f, 0.7333334f, 0.8784314f);
        public static Color TextPurple = new Color(0.780392158f, 0.3294118f, 0.807843149f);
        public static Color TextRed = Color.red;

        /// <summary>
        /// The atlases stay null until SetAtlas runs, and SetIconFrame returns early while
        /// HeadAtlas is null.
        /// </summary>
        public static UIAtlas UICommonAtlas = null;
        public static UIAtlas HeadAtlas = null;
        public static UIAtlas ItemAtlas = null;
        public static UIAtlas ArtifactAtlas = null;
        public static UIAtlas SkillAtlas = null;
        public static UIAtlas GlyphAtlas = null;

        /// <summary>
        /// These are NGUI inline color tags with the same RGB values as the matching Text* colors.
        /// For example, the red channel of green is 0x72 = 114, and 114/255 ≈ 0.447, which matches
        /// TextGreen.
        /// </summary>
        private const string Color16_White = "[ffffff]";
        private const string Color16_Green = "[72BF0A]";
        private const string Color16_Blue = "[62BBE0]";
        private const string Color16_Purple = "[C754CE]";

        /// <summary>
        /// The table is indexed by hero grade: 0 is white, 1–3 green, 4–7 blue, 8–12 purple and 13
        /// cyan. The getters clamp larger grades to index 13. Each band starts at a value listed in
        /// ColorUpgradeLevel.
        /// </summary>
        private static Color[] GradeTextColors = new Color[] 
        {
            TextWhite,
            TextGreen, TextGreen, TextGreen,
            TextBlue,  TextBlue,  TextBlue, TextBlue,
            TextPurple, TextPurple, TextPurple, TextPurple, TextPurple,Color.cyan
        };

        /// <summary>
        /// This holds one frame sprite per grade, in the same bands as the color table. Both 12 and
        /// 13 are purple, so grades past the end of the table keep the purple frame.
        /// </summary>
        private static string[] GradeFrameSpriteNames = new string[]
        {
            "panel_white",
            "panel_green", "panel_green", "panel_green",
            "panel_blue", "panel_blue", "panel_blue", "panel_blue",
            "panel_purple", "panel_purple", "panel_purple", "panel_purple", "panel_purple","panel_purple" 
        };

        /// <summary>
        /// The literal string "null" is a sprite name here, not a C# null. It sits at the first
        /// grade of each band (0, 1, 4, 8) and at 13, and the other entries count up within their
        /// band. GetFrameDecorationForEquip indexes this table with GetEquipGrade's result.
        /// </summary>
        private static string[] DecorationSpriteNames = new string[]
        {
            "null",
            "null","icon_equiplv1", "icon_equiplv2",
            "null","icon_equiplan1","icon_equiplan2", "icon_equiplan3",
            "null","icon_equipzi1","icon_equipzi2", "icon_equipzi3","icon_equipzi4","null"
        };

        /// <summary>
        /// The table is indexed by star count from 0 to 6, and higher stars clamp to the last
        /// entry.
        /// </summary>
        private static string[] HeroStarSpriteNames = new string[]
        {
            "icon_b",
            "icon_a","icon_aa", "icon_aaa",
            "icon_s","icon_ss","icon_sss"
        };

        /// <summary>
        /// This has the same layout as HeroStarSpriteNames and is used only when the current
        /// language is ger.
        /// </summary>
        private static string[] HeroStarSpriteNamesForGermany = new string[]
        {
            "icon_b",
            "icon_a","icon_2a", "icon_3a",
            "icon_s","icon_2s","icon_3s"
        };

        /// <summary>
        /// This holds one background per grade, in the same bands as GradeFrameSpriteNames.
        /// GetBackgroundNameByQuality returns the same four names keyed by quality instead of
        /// grade.
        /// </summary>
        private static string[] GradeBackgroundSpriteNames = new string[]
        {
            "icon_baidi",
            "icon_lvdi", "icon_lvdi", "icon_lvdi",
            "icon_landi","icon_landi","icon_landi", "icon_landi",
            "icon_zidi", "icon_zidi", "icon_zidi", "icon_zidi", "icon_zidi","icon_zidi"

        };

        /// <summary>
        /// The last entry is an empty string, so grade 13, and every larger grade clamped onto it,
        /// gets no card sprite name.
        /// </summary>
        private static string[] GradeCardSpriteNames = new string[]
        {
            "card_white",
            "card_green", "card_green", "card_green",
            "card_blue", "card_blue", "card_blue", "card_blue",
            "card_purple", "card_purple", "card_purple", "card_purple","card_purple", string.Empty
        };

        /// <summary>
        /// This table is indexed by quality rather than grade, so index 1 is white, 2 green and 3
        /// blue. Index 0 is the sprite name "null", and 4–6 are all purple.
        /// </summary>
        private static string[] QualityCardSpriteNames = new string[]
        {
            "null",
            "card_white", "card_green", "card_blue",
            "card_purple", "card_purple", "card_purple",
        };

        /// <summary>
        /// Each value is the start grade of a color band. int.MaxValue is a sentinel that stops
        /// GetHeroGradePostfix's forward search for any grade below it.
        /// </summary>
        private static int[] ColorUpgradeLevel = { 0, 1, 4, 8, 13, int.MaxValue };
        /// <summary>
        /// The guard checks HeadAtlas alone, so only the first call with a non-null headAtlas takes
        /// effect and later calls are ignored. A call that passes a null headAtlas still stores
        /// every atlas, but the next call then overwrites all of them.
        /// </summary>
        public static void SetAtlas(UIAtlas uiAtlas, UIAtlas headAtlas, UIAtlas itemAtlas,
            UIAtlas artifactAtlas, UIAtlas skillAtlas, UIAtlas glyphAtlas)
        {
            if (HeadAtlas == null)
            {  
                UICommonAtlas = uiAtlas;
                HeadAtlas = headAtlas;
                ItemAtlas = itemAtlas;
                ArtifactAtlas = artifactAtlas;
                SkillAtlas = skillAtlas;
                GlyphAtlas = glyphAtlas;
            }
        }

        /// <summary>
        /// 用于修改Artifact的Icon
        /// </summary>
        public static void ChangeArtifactIconByIndex(ref UISprite icon, int iconIndex)
        {
            // Index 0 returns before touching the sprite, so its UV offsets stay as they were and
            // a reused sprite keeps any crop from its previous use.
            if (iconIndex == 0)
            {
                return;
            }
            int atlasCol = 3;
            float iconSize = 12;

            // Icons are numbered from 1 on a 3-column grid of 12-unit cells. The four values are
            // the cell's distance from the left, top, right and bottom edges. Example: index 5
            // becomes 4, x = 1, and y = 4 / 3 = 1 (integer division happens before the float
            // store). That gives right = 1 and bottom = 1, so the offsets are 12, 12, 12, 12.
            // Bottom also uses the column count, so the grid is treated as three rows.
            iconIndex -= 1;
            float x = iconIndex % atlasCol;
            float y = iconIndex / atlasCol;
            float right = (atlasCol - 1) - x;
            float bottom = (atlasCol - 1) - y;
            icon.ChangeUVRectOffset((int)(x * iconSize), (int)(y * iconSize), (int)(right * iconSize), (int)(bottom * iconSize));
        }

        public static string GetUserIcon(int iconId)
        {
			
			// The id is cast to GlobalType to classify it. Hero ids take their icon from the
			// warrior config, or an empty name when there is no config. Every other id goes to the
			// avatar table.
			if(((GlobalType)iconId).IsHero())
			{
				config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(iconId);
				return warriorConf != null ? warriorConf.icon : string.Empty;
			}
			else
			{
				return App.Game.ConfigureMgr.GetAvatarIconName(iconId);
			}
        }

        public static string GetNoFirstIcon(int i)
        {
            // This returns the tens-digit sprite: 37 gives "icon_3", and anything under 10 gives
            // an empty name so no leading digit shows. Numbers of 100 or more keep all their
            // higher digits, so 123 gives "icon_12".
            if (i < 10)
                return string.Empty;
            return "icon_" + (i / 10); 
        }

        public static string GetNoSecIcon(int i)
        {
            // This returns the units-digit sprite, so 37 gives "icon_7". It pairs with
            // GetNoFirstIcon to draw a number as two sprites.
            int digit = i % 10;
            return "icon_" + digit;
        }

        public static void CreateStarsByQuality(int quality, Transform parent, GameObject starTemplate, float starDisRate)
        {
            // Old stars are destroyed first so that repeated calls replace them rather than stack
            // them.
            NGUITools.DestroyChildren(parent);

            // Qualities 1–3 get quality + 1 stars, and 4 and 5 both get five. Any other quality
            // leaves the parent empty. Stars sit 20 units apart, centered on x = 0, before AddStar
            // scales their x.
            switch (quality)
            {
                case 1:
                    AddStar(new Vector3(-10f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(10f, 0f, 0f), parent, starTemplate, starDisRate);
                    break;
                case 2:
                    AddStar(new Vector3(-20f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(0f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(20f, 0f, 0f), parent, starTemplate, starDisRate);
                    break;
                case 3:
                    AddStar(new Vector3(-30f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(-10f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(10f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(30f, 0f, 0f), parent, starTemplate, starDisRate);
                    break;
                case 4:
                case 5:
                    AddStar(new Vector3(-40f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(-20f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(0f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(20f, 0f, 0f), parent, starTemplate, starDisRate);
                    AddStar(new Vector3(40f, 0f, 0f), parent, starTemplate, starDisRate);
                    break;
                default:
                    break;
            }
        }

        private static void AddStar(Vector3 pos, Transform parent, GameObject starTemplate, float starDisRate)
        {
            // The template is cloned, not moved, so it can be reused for every star.
            // SetActive(true) makes the clone visible even when the template itself is kept
            // inactive.
            var go = UnityEngine.Object.Instantiate(starTemplate);
            go.SetActive(true);
            // Assigning parent this way keeps the world transform, so scale and local position are
            // set again afterwards. Only x is multiplied by starDisRate; for example, -20 with a
            // rate of 1.5 lands at -30.
            go.transform.parent = parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(pos.x * starDisRate, pos.y, pos.z);
        }

        public static string GetQualityColorName(int quality)
        {
            string qualityName = string.Empty;
            // Qualities 4 and 5 share one name, and anything outside 1–5 returns an empty string.
            switch (quality)
            {
                case 1:
                    qualityName = MultilanguageMgr.GetMutiText("text_1107");
                    break;
                case 2:
                    qualityName = MultilanguageMgr.GetMutiText("text_1102");
                    break;
                case 3:
                    qualityName = MultilanguageMgr.GetMutiText("text_1103");
                    break;
                case 4:
                case 5:
                    qualityName = MultilanguageMgr.GetMutiText("text_1104");
                    break;
                default:
                    break;
            }
            return qualityName;
        }

        public static string GetUpgradeName(int Upgrade)
        {
            string qualityName = string.Empty;
            // Upgrade levels follow the grade bands: 0 alone, then 1–3, 4–7 and 8–12. Each band
            // uses its base text and appends "+n" for the offset within the band, so 6 gives the
            // text for text_1103 followed by "+2". Values outside 0–12 return an empty string.
            // Unlike GetHeroGradePostfix, no space comes before the plus sign.
            switch (Upgrade)
            {
                case 0:
                    qualityName = MultilanguageMgr.GetMutiText("text_1107");
                    break;
                case 1:
                    qualityName = MultilanguageMgr.GetMutiText("text_1102");
                    break;
                case 2:
                    qualityName = MultilanguageMgr.GetMutiText("text_1102")+"+1";
                    break;
                case 3:
                    qualityName = MultilanguageMgr.GetMutiText("text_1102")+"+2";
                    break;
                case 4:
                    qualityName = MultilanguageMgr.GetMutiText("text_1103");
                    break;
                case 5:
                    qualityName = MultilanguageMgr.GetMutiText("text_1103") + "+1";
                    break;
                case 6:
                    qualityName = MultilanguageMgr.GetMutiText("text_1103") + "+2";
                    break;
                case 7:
                    qualityName = MultilanguageMgr.GetMutiText("text_1103") + "+3";
                    break;
                case 8:
                    qualityName = MultilanguageMgr.GetMutiText("text_1104");
                    break;
                case 9:
                    qualityName = MultilanguageMgr.GetMutiText("text_1104") + "+1";
                    break;
                case 10:
                    qualityName = MultilanguageMgr.GetMutiText("text_1104") + "+2";
                    break;
                case 11:
                    qualityName = MultilanguageMgr.GetMutiText("text_1104") + "+3";
                    break;
                case 12:
                    qualityName = MultilanguageMgr.GetMutiText("text_1104") + "+4";
                    break;
            }
            return qualityName;
        }

        public static string GetQualityColor16String(int quality)
        {
            // Unknown qualities fall back to the white tag. The result is meant to be prefixed
            // onto label text so that NGUI colors what follows.
            string color16 = Color16_White;
            switch (quality)
            {
                case 1:
                    color16 = Color16_White;
                    break;
                case 2:
                    color16 = Color16_Green;
                    break;
                case 3:
                    color16 = Color16_Blue;
                    break;
                case 4:
                case 5:
                    color16 = Color16_Purple;
                    break;
                default:
                    break;
            }
            return color16;
        }

        public static Color GetQualityColor(int quality)
        {
            // This is the same quality mapping as GetQualityColor16String, but it returns Color
            // values; unknown qualities give white.
            Color color = Color.white;
            switch (quality)
            {
                case 1:
                    color = UIUtils.TextWhite;
                    break;
                case 2:
                    color = UIUtils.TextGreen;
                    break;
                case 3:
                    color = UIUtils.TextBlue;
                    break;
                case 4:
                case 5:
                    color = UIUtils.TextPurple;
                    break;
                default:
                    break;
            }
            return color;
        }

        public static string GetSpriteNameByQuality(int quality)
        {
            // White, green and blue must match exactly, while any quality from Purple up returns
            // the purple frame. Any other value below Purple gets an empty name.
            if (quality == EQuality.White)
            {
                return "panel_white";
            }
            else if (quality == EQuality.Green)
            {
                return "panel_green";
            }
            else if (quality == EQuality.Blue)
            {
                return "panel_blue";
            }
            else if (quality >= EQuality.Purple)
            {
                return "panel_purple";
            }
            return string.Empty;
        }
        /// <summary> 符文技能的stype图片名 </summary>
        public static string GetGlyphQualitySpriteName(int quality)
        {
            string spriteName = string.Empty;
            // White and any other unlisted quality give an empty name, which leaves the frame
            // sprite name empty in SetIconFrame's glyph branches.
            switch (quality)
            {
                case EQuality.Green:
                    spriteName = "icon_d_lv";
                    break;
                case EQuality.Blue:
                    spriteName = "icon_d_lan";
                    break;
                case EQuality.Purple:
                    spriteName = "icon_d_zi";
                    break;
                case EQuality.Orange:
                    spriteName = "icon_d_cheng";
                    break;
                default:
                    break;
            }
            return spriteName;
        }
        /// <summary>显示符文图标，特性 </summary>
        public static void SetGlyphIconInfo(config.PBGlyphConf conf, UISprite icon, UISprite speBoard, UISprite speIcon)
        {
            // A glyph tied to heroes shows the first listed hero's portrait as its main icon and
            // moves its own icon onto the badge; later heroIds entries are ignored. With no heroes
            // the badge is hidden and speIcon is left untouched.
            bool isSpecialAssign = conf.heroIds.Count > 0;
            //设置符文本体的icon
            if (isSpecialAssign)
            {
				int heroId = conf.heroIds[0];
				config.PBWarriorItemConf wrConfig = App.Game.ConfigureMgr.GetWarriorConf(heroId);
				icon.spriteName = wrConfig.icon;
            }
            else
            {
                icon.spriteName = conf.icon;
            }
            //特性板
            speBoard.gameObject.SetActive(isSpecialAssign);
            if (isSpecialAssign)
            {
                // The badge sprite name is a fixed prefix followed by subType, so each subtype
                // value needs a sprite with that name in the badge's atlas.
                speBoard.spriteName = "icon_d_pro" + conf.subType;
                //特性图标图片
                speIcon.spriteName = conf.icon;
            }
        }
        #region 英雄UI展示
        /// <summary> 返回英雄名字等级颜色 </summary>
        public static Color GetTextColorByHeroGrade(int grade)
        {
            // Grades above the table clamp to its last entry. A negative grade is not clamped and
            // throws IndexOutOfRangeException, and the same holds for the other array getters
            // below.
            return GradeTextColors[Mathf.Min(grade, GradeTextColors.Length - 1)];
        }
        /// <summary> 返回英雄角色边框，没有升过级的是白色 </summary>
        public static string GetSpriteFrameNameByHeroGrade(int grade)
        {
            return GradeFrameSpriteNames[Mathf.Min(grade, GradeFrameSpriteNames.Length - 1)];
        }
        /// <summary> 返回英雄星级 </summary>
        public static string GetStarSpriteByHeroStar(int star)
        {
            // German uses the alternative star sprite names, and every other language uses the
            // default set.
            if (MultilanguageMgr.CurrentLanguageID == MultilanguageMgr.LanguageID.ger)
            {
                return HeroStarSpriteNamesForGermany[Mathf.Min(star, HeroStarSpriteNamesForGermany.Length - 1)];
            }
            return HeroStarSpriteNames[Mathf.Min(star, HeroStarSpriteNames.Length - 1)];
        }
        /// <summary> 返回英雄角色边框的装饰框 </summary>
        public static string GetFrameDecorationByHeroGrade(int grade)
        {
            return DecorationSpriteNames[Mathf.Min(grade, DecorationSpriteNames.Length - 1)];
        }
        /// <summary> 返回装备的边框图片，分等级 </summary>
        public static string GetFrameDecorationForEquip(int quality, int distinctionLevel)
        {
            // Example: quality 3 with distinctionLevel 2 gives grade 4 + 2 = 6, which selects
            // "icon_equiplan2".
            int grade = GetEquipGrade(quality, distinctionLevel);
            return DecorationSpriteNames[Mathf.Min(grade, DecorationSpriteNames.Length - 1)];
        }
        /// <summary> 返回等级 </summary>
        public static int GetEquipGrade(int quality, int distinctionLevel)
        {
            // The base grade is the start of the quality's band (quality 1 → 0, 2 → 1, 3 → 4, 4 →
            // 8), which equals ColorUpgradeLevel[quality - 1]. Unlisted qualities use 0 before
            // distinctionLevel is added.
            int grade = 0;
            switch (quality)
            {
                case 1:
                    grade = 0;
                    break;
                case 2:
                    grade = 1;
                    break;
                case 3:
                    grade = 4;
                    break;
                case 4:
                    grade = 8;
                    break;
                default:
                    break;
            }
            grade = grade + distinctionLevel;
            return grade;
        }
        /// <summary> 获取英雄等级名称级别对应的颜色 </summary>
        public static Color GetLvQualityColor(int Quality)
        {
            // These RGB values differ from the Text* colors. Qualities 0 and 1 give white, 4 and 5
            // share a color, and unlisted values also give white.
            Color color = Color.white;
            switch (Quality)
            {
                case 0:
                case 1:
                    color = new Color(1.0f, 1.0f, 1.0f);
                    break;
                case 2:
                    color = new Color(0x57 / 255.0f, 0xb8 / 255.0f, 0);
                    break;
                case 3:
                    color = new Color(0x10 / 255.0f, 0x59 / 255.0f, 0x99 / 255.0f);
                    break;
                case 4:
                case 5:
                    color = new Color(0xb7 / 255.0f, 0, 0xe0 / 255.0f);
                    break;
                default:
                    break;
            }
            return color;
        }
        /// <summary> 申请购买钻石 </summary>
        public static void ShowBuyDiamondFrame()
        {
            // The purchase frame opens only when the static CanBuyDiamond flag allows it;
            // otherwise a localized toast appears instead.
            if (DataSysUser.CanBuyDiamond)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.BuyDiamondFrame);
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1113"));
            }
        }


        /// <summary> 返回角色背景图，分等级 </summary>
        public static string GetSpriteBackgroundNameByHeroGrade(int grade)
        {
            return GradeBackgroundSpriteNames[Mathf.Min(grade, GradeBackgroundSpriteNames.Length - 1)];
        }

        /// <summary> 返回背景图，分品质 </summary>
        public static string GetBackgroundNameByQuality(int quality)
        {
            // This returns the same four names as GradeBackgroundSpriteNames, keyed by quality;
            // unlisted qualities return an empty name.
            string spriteName = string.Empty;
            switch (quality)
            {
                case 1:
                    spriteName = "icon_baidi";
                    break;
                case 2:
                    spriteName = "icon_lvdi";
                    break;
                case 3:
                    spriteName = "icon_landi";
                    break;
                case 4:
                case 5:
                    spriteName = "icon_zidi";
                    break;
                default:
                    break;
            }
            return spriteName;
        }

        /// <summary> 获取卡牌图片，分品质 </summary>
        public static string GetSpriteCardNameByHeroGrade(int grade)
        {
            return GradeCardSpriteNames[Mathf.Min(grade, GradeCardSpriteNames.Length - 1)];
        }

        /// <summary> 获取卡牌图片，分品质 </summary>
        public static string GetSpriteCardNameByQuality(int quality)
        {
            // Quality indexes the table directly, so 3 gives "card_blue", and anything above 6
            // clamps to the last purple entry.
            return QualityCardSpriteNames[Mathf.Min(quality, QualityCardSpriteNames.Length - 1)];
        }

        /// <summary> 伪造服务器数据 </summary>
        public static PBViewHeroArtifact CreateArtifactByGid(int gid)
        {
            // Only gid is set. OnIconClickShowTips calls this when the user's data holds no
            // artifact with that gid.
            return new PBViewHeroArtifact() { gid = gid };
        }
        /// <summary> 获取服务端传来的阶数 </summary>
        public static string GetHeroGradePostfix(int grade)
        {
            // This finds the band that contains the grade by walking ColorUpgradeLevel from index
            // 1 until a start exceeds the grade, then returns the offset within that band.
            // Example: grade 6 passes 1 and 4 and stops at 8 with level 3, and 6 - 4 = 2 gives "
            // +2". Grades 0, 1, 4, 8 and 13 start a band, so they give an empty string.
            int level = 1;
            while (grade >= ColorUpgradeLevel[level])
                level++;
            int colorgrade = grade - ColorUpgradeLevel[level - 1];
            return (colorgrade == 0) ? string.Empty : " +" + colorgrade;
        }
        /// <summary> 返回带+号的英雄名字,注意：参数为LvUpHero.Grade </summary>
        public static string GetHeroNameWithGrade(string name, int grade)
        {
            // grade is the raw grade number, not a band offset, so 9 turns "Name" into "Name +1".
            return name + GetHeroGradePostfix(grade);
        }
        /// <summary> 根据碎片取到拥有对应属性的英雄 </summary>
        public static PBViewHero CreatePBViewHeroBySoulGid(int soulGid)
        {
            // The soul config's recruitHeroId picks the hero, so the view shows the hero that this
            // soul recruits.
            var soulConf = App.Game.ConfigureMgr.GetSoulConf(soulGid);
            return CreatePBViewHeroByHeroGid(soulConf.recruitHeroId);
        }
        /// <summary> 创建镜像显示英雄 </summary>
        public static PBViewHero CreatePBViewHeroByHeroGid(int heroGid)
        {
            // This builds a level-0 view with four fixed skill ids, the first skill at level 0 and
            // the other three at -1.
            PBViewHero viewHero = new PBViewHero()
            {                
                level = 0,
                gid = heroGid,
                skill1Gid = 40000005,
                skill2Gid = 40000006,
                skill3Gid = 40000007,
                skill4Gid = 40000008,
                skill1Level = 0,
                skill2Level = -1,
                skill3Level = -1,
                skill4Level = -1
            };
            return viewHero;
        }
        /// <summary>返回pbViewEquip </summary>
        private static PBViewEquip CreatePBViewEquipByGid(int equipGid)
        {
            config.PBEquipConf equipConfig = App.Game.ConfigureMgr.GetEquipConf(equipGid);
            PBViewEquip viewEquip= new PBViewEquip();
            viewEquip.gid = equipGid;
            viewEquip.level = 0;
            // Slots from gemSlot up to 3 are set to -1, and lower slots keep the new object's
            // defaults; for example, gemSlot 2 sets only slot2Gid and slot3Gid. Slots 4 and 5 are
            // never set here, and a gemSlot of 4 or more sets none.
            if (equipConfig.gemSlot == 0)
            {
                viewEquip.slot0Gid = -1;
                viewEquip.slot1Gid = -1;
                viewEquip.slot2Gid = -1;
                viewEquip.slot3Gid = -1;
                
            }
            else if (equipConfig.gemSlot == 1)
            {
                viewEquip.slot1Gid = -1;
                viewEquip.slot2Gid = -1;
                viewEquip.slot3Gid = -1;
            }
            else if (equipConfig.gemSlot == 2)
            {
                viewEquip.slot2Gid = -1;
                viewEquip.slot3Gid = -1;
            }
            else if (equipConfig.gemSlot == 3)
            {
                viewEquip.slot3Gid = -1;
            }
            return viewEquip;
        }

        public static bool EquipGemCanSys(PBViewEquip viewEquip)
        {
            return true;
        }

        /// <summary>
        /// 返回联盟buff不同状态对应的图片
        /// </summary>
        public static string GetAllicanceStateIcon(int State)
        {
            // State 0 returns the sprite name "null", while states outside 0–4 return an empty
            // string.
            string spriteName = string.Empty;
            switch (State)
            {
                case 0://不显示
                    spriteName = "null";
                    break;
                case 1://匹配中
                    spriteName = "icon_guild_match";
                    break;
                case 2://匹配成功，等待战斗
                    spriteName = "icon_guild_lock";
                    break;
                case 3://战斗中
                    spriteName = "icon_guild_battle";
                    break;
                case 4://战斗结束
                    spriteName = "icon_guild_end";
                    break;
                default:
                    break;
            }
            return spriteName;
        }

        /// <summary>
        /// 变量形式的查看装备可否镶嵌宝石
        /// </summary>
        public static bool CanEquipInlayGem(PBViewEquip Equip, int GemGid)
        {
            // A null equipment view returns false before any config lookup.
            if (Equip == null)
                return false;

            bool result = false;
            config.PBEquipConf ec = App.Game.ConfigureMgr.GetEquipConf(Equip.gid);
            // materialList[i] is the gem that slot i accepts. A slot whose gid is above 0 is
            // already filled and is skipped, and slots up to index 5 are recognized.
            for (int i = 0; i < ec.gemSlot; i++)
            {
                int gem = ec.materialList[i];
                //GemID存在就不能镶嵌
                if ((i == 0 && Equip.slot0Gid > 0) || (i == 1 && Equip.slot1Gid > 0) || (i == 2 && Equip.slot2Gid > 0) || (i == 3 && Equip.slot3Gid > 0) || (i == 4 && Equip.slot4Gid > 0) || (i == 5 && Equip.slot5Gid > 0))
                {
                    continue;
                }
                else
                {
                    // The result is true as soon as one open slot wants this gem (its entry in the
                    // material list) and the gem's required level is at or below the equipment level.
                    config.PBGemConf GemConf = App.Game.ConfigureMgr.GetGemConf(GemGid);
                    if (GemConf!=null && gem == GemGid)
                    {
                        if (GemConf.equipLevel <= Equip.level)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        ///  返回当前的物品是否需要，符文升阶属性有材料符文所以能点击
        /// </summary>
        public static bool NeedThisItem(int Gid)
        {
            return GameLogicUtil.NeedThisItemRightNow(Gid);
        }

        /// <summary> 装备的镶嵌状态 0：不可镶嵌  1：可镶嵌 2：满空槽 </summary>
        public static int GetEquipState(PBViewEquip viewEquip)
        {
            // A null view or a missing equipment config both give 0.
            if (viewEquip == null)
                return 0;

            config.PBEquipConf ec = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);

            if (ec == null)
                return 0;
            
            // Owned gems and fragments are read from DataSysUser's ViewUser lists.
            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            int LockGemCount = 0;
            int CanInLayGemCount = 0;

            // Each slot counts as locked when it is already filled. It counts as inlayable when
            // its gem is owned or can be crafted and the gem's level requirement is met. Slots
            // that fail both stay uncounted.
            for (int i = 0; i < ec.gemSlot; i++)
            {
                int gem = ec.materialList[i];
                if ((i == 0 && viewEquip.slot0Gid > 0) || (i == 1 && viewEquip.slot1Gid > 0) || (i == 2 && viewEquip.slot2Gid > 0) || (i == 3 && viewEquip.slot3Gid > 0) || (i == 4 && viewEquip.slot4Gid > 0) || (i == 5 && viewEquip.slot5Gid > 0))
                {
                    LockGemCount++;
                    continue;
                }
                //查看主宝石是否存在
                config.PBGemConf mainGemConf = App.Game.ConfigureMgr.GetGemConf(gem);

                //查看主宝石的数量
                int index = dsUser.ViewUser.gem.FindIndex((Gem) => { return Gem.gid == gem; });
                // Owning the gem decides the slot here. If the gem's equipLevel is above the
                // equipment level, the slot is skipped without checking whether it could be
                // crafted.
                if (index != -1)
                {
                    //代表存在
                    if (mainGemConf.equipLevel <= viewEquip.level)
                    {
                        CanInLayGemCount++;
                        continue;
                    }
                    continue;
                }

                //判断主宝石是需要碎片合成还是需要材料合成
                bool bCanMake = true;

                // A gem with no materials is crafted from its fragments. It counts as makeable
                // only when the user holds at least needCount of them.
                if (mainGemConf.material.Count == 0)
                {
                    //碎片合成
                    config.PBGemFragmentConf GemFragConfig = App.Game.ConfigureMgr.GetGemFragmentConfByGemID(gem);
                    if (GemFragConfig != null)
                    {
                        //查找用户是否有碎片                              
                        int GemFragIndex = dsUser.ViewUser.gemFragment.FindIndex((gemFragment) => { return gemFragment.gid == GemFragConfig.gid; });

                        //判断数量是否够
                        if (GemFragIndex == -1 || dsUser.ViewUser.gemFragment[GemFragIndex].count < GemFragConfig.needCount)
                        {
                            bCanMake = false;
                        }
                    }
                    else
                    {
                        //不存在
                        bCanMake = false;
                    }
                }
                else
                {
                    //材料合成
                    for (int mainGemMatIndex = 0; mainGemMatIndex < mainGemConf.material.Count; mainGemMatIndex++)
                    {
                        //从主宝石的宝石材料列表中查找相应的数据
                        int GemIndex = dsUser.ViewUser.gem.FindIndex((Gem) => { return Gem.gid == mainGemConf.material[mainGemMatIndex].type; });
                        if (GemIndex == -1)
                        {
                            //如果没有宝石材料，继续查看碎片
                            config.PBGemFragmentConf GemFragConfig = App.Game.ConfigureMgr.GetGemFragmentConfByGemID(mainGemConf.material[mainGemMatIndex].type);
                            if (GemFragConfig != null)
                            {
                                int GemFragIndex = dsUser.ViewUser.gemFragment.FindIndex((gemFragment) => { return gemFragment.gid == GemFragConfig.gid; });
                                //判断碎片是否存在
                                if (GemFragIndex == -1 || dsUser.ViewUser.gemFragment[GemFragIndex].count < GemFragConfig.needCount)
                                {
                                    bCanMake = false;
                                }
                            }
                            else
                            {
                                //数据错误
                                bCanMake = false;
                            }
                        }
                    }
                }
                //对应主宝石可以合成就放在可以镶嵌的宝石列表里
                if (bCanMake && mainGemConf.equipLevel <= viewEquip.level)
                {
                    CanInLayGemCount++;
                    continue;
                }
            }
            // Full slots take priority over inlayable ones. Equipment with gemSlot 0 also returns
            // 2, because the loop never runs and LockGemCount stays 0, equal to gemSlot.
            if (LockGemCount == ec.gemSlot)
                return 2;
            if (CanInLayGemCount > 0)
                return 1;
            return 0;
        }


        private static void ShowEquipTipsDialog(int itemGid)
        {
            // Fragments are replaced by the equipment they build, so the tips show the full item
            // at level 0. The static mode and view fields are set before the frame is activated.
            if (((GlobalType)itemGid).IsEquipFragment())
            {
                var fragConf = App.Game.ConfigureMgr.GetEquipFragmentConf(itemGid);
                itemGid = fragConf.equipGid;
            }
            
            var viewEquip = CreatePBViewEquipByGid(itemGid);
            EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeShowTipsInfo;
            EquipInformationFrame.viewEquip = viewEquip;
			EquipInformationFrame eif = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipInformationFrame) as EquipInformationFrame;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipInformationFrame);
        }

        public static int GetHeroAdvItemCount(int itemGid)
        {
            // Equipment counts come from DataSysUser's hero-advance check, plain items come from
            // the item data system, and any other kind of id returns 0.
            int count = 0;
            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (((GlobalType)itemGid).IsEquip())
            {
                count = dsUser.GetHeroAdvCanUseEquip(itemGid);// 材料
            }
            else if (((GlobalType)itemGid).IsItem())
            {
                DataSysItem dsItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                count = dsItem.GetItemCount(itemGid);// 材料
            }
            return count;
        }

        public static string GetHeroNewTypeIcon(int i)
        {
            // This three-entry table differs from GetHeroTypeIcon: here 2 is "icon_rod" and 3 is
            // "icon_quarterstaff", which are GetHeroTypeIcon's 4 and 5. Unknown values return an
            // empty name.
            string icon = string.Empty;
            switch (i)
            {
                case 1:
                    icon = "icon_sinker";
                    break;
                case 2:
                    icon = "icon_rod";
                    break;
                case 3:
                    icon = "icon_quarterstaff";
                    break;
            }
            return icon;
        }

        public static string GetHeroTypeIcon(int i)
        {
            // This maps six hero types, and unknown values return an empty name.
            string icon = string.Empty;
            switch (i)
            {
                case 1:
                    icon = "icon_sinker";
                    break;
                case 2:
                    icon = "icon_dagger";
                    break;
                case 3:
                    icon = "icon_shield";
                    break;
                case 4:
                    icon = "icon_rod";
                    break;
                case 5:
                    icon = "icon_quarterstaff";
                    break;
                case 6:
                    icon = "icon_arrow01";
                    break;
            }
            return icon;
        }

        public static string GetHeroTypeText(int i)
        {
            // This returns a text id, not translated text, so callers pass it through
            // MultilanguageMgr.GetMutiText. Only types 1–3 are mapped, and others give an empty
            // id.
            string textId = string.Empty;
            switch (i)
            {
                case 1:
                    textId = "text_1073";
                    break;
                case 2:
                    textId = "text_1074";
                    break;
                case 3:
                    textId = "text_1075";
                    break;
            }
            return textId;
        }

        public static void OnIconClickShowTips(int itemGid,int level = 0,bool needShowNum = false, int upgrade = 0, int star=0)
        {
            // The checks run in order and the first match wins. Soul ids are handled before the
            // GlobalType hero check, and equipment before the later catch-all list of item kinds.
            if(DataSysUser.IsSoul(itemGid))
            {
                ItemInteractionUIFrame.Instance.ShowItemInteractionUIFrame(itemGid,level,needShowNum);
            }
            else if(((GlobalType)itemGid).IsHero())
            {
                // The popup is a shared singleton, so upgrade and star are stored on it before it
                // is shown. The monster branch sets only heroUpgrade, which leaves heroStar at
                // whatever was last stored.
                ItemInteractionUIFrame.Instance.heroUpgrade = upgrade;
                ItemInteractionUIFrame.Instance.heroStar = star;
                ItemInteractionUIFrame.Instance.ShowItemInteractionUIFrame(itemGid, level,needShowNum);
            }
            else if(((GlobalType)itemGid).IsMonster())
            {
                ItemInteractionUIFrame.Instance.heroUpgrade = upgrade;
                ItemInteractionUIFrame.Instance.ShowItemInteractionUIFrame(itemGid, level, needShowNum);
            }
            else if (((GlobalType)itemGid).IsArtifact())
            {
                var dsUser = App.Game.DataSysMgr.DataSysUser;
                // The user's own artifact is preferred so that its state shows; otherwise a view
                // with only the gid is built.
                var artifact = dsUser.GetViewHeroArtifact(itemGid);
                if (artifact == null)
                {
                    artifact = UIUtils.CreateArtifactByGid(itemGid);
                }
                
                // The artifact's config type picks one of three displays. For ArtifactInfoFrame,
                // count display, artifact, plain mode and preview mode are set before Active.
                // Unlisted types show nothing.
                switch (artifact.GetConfType())
                {
                    case config.PBArtifactConf.ARTIFACT:
                        var artifactFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactInfoFrame) as ArtifactInfoFrame;
                        artifactFrame.ShowCount = needShowNum;
                        artifactFrame.Artifact = artifact;
                        artifactFrame.IsRichMode = false;
                        artifactFrame.IsPreview = true;
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactInfoFrame);
                        break;
                    case config.PBArtifactConf.SYN_MATERIAL:
                        LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactMaterialInfoFrame.ShowFrame(artifact,needShowNum);
                        break;
                    case config.PBArtifactConf.ATTRCLASS:
                        ItemInteractionUIFrame.Instance.ShowItemInteractionUIFrame(itemGid, 0,needShowNum);
                        break;
                    default:
                        break;
                }
            }
            else if (((GlobalType)itemGid).IsArtifactFragment())
            {
                var pieceConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(itemGid);
                // The fragment's synthesisArtifactGid is classified to check whether it builds a
                // scroll.
                GlobalType synArtifactType = (GlobalType)pieceConf.synthesisArtifactGid;
                if(synArtifactType.IsScroll())
                {
                    ItemInteractionUIFrame.Instance.ShowItemInteractionUIFrame(itemGid, level,needShowNum);
                }
                else
                {
                    ItemInteractionUIFrame.Instance.ShowItemInteractionUIFrame(itemGid, level,needShowNum);
                }
            }
            else if (DataSysUser.IsEquip(itemGid) || ((GlobalType)itemGid).IsEquipFragment())
            {
                // Equipment and equipment fragments both go through ShowEquipTipsDialog, which
                // resolves a fragment to its equipment.
                ShowEquipTipsDialog(itemGid);
            }
            else if (((GlobalType)itemGid).IsGlyph())
            {
                // Static fields on HeroInformationFrame are set before HeroGlyphInfoFrame opens:
                // the glyph id, HeroID 0, and polish and recast turned off.
                HeroInformationFrame.operGlyphId = itemGid;
                HeroInformationFrame.HeroID = 0;
                HeroInformationFrame.EnableGlyphPolishAndReCast = false;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroGlyphInfoFrame);
            }
            else if (((GlobalType)itemGid).IsGem() || ((GlobalType)itemGid).IsGemFragment() || ((GlobalType)itemGid).IsItem() || ((GlobalType)itemGid).IsArtifactFragment()
                || ((GlobalType)itemGid).IsCursadeBuff() || ((GlobalType)itemGid).IsScroll() || ((GlobalType)itemGid).IsGlyphFragment())
            {
                ItemInteractionUIFrame.Instance.ShowItemInteractionUIFrame(itemGid, level,needShowNum);
            }
            else 
            {
                // Ids that match none of the checks only produce a log line; no frame opens.
                Logger.Log("Unsupported item to show info panel.");
            }
            // This line runs for every id, including unsupported ones.
            Logger.Log("\t\tItemGid = " + itemGid+"  level:"+level);
        }

        /// <summary>
        /// 获取扫荡卷轴数量
        /// </summary>
        public static int GetSweepItemCount()
        {
            // A missing item data system gives 0. The id to count is the global config's
            // sweepItemId.
            DataSysItem itemDS = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
            if (itemDS == null) return 0;

            return itemDS.GetItemCount(App.Game.ConfigureMgr.Cfg.globalConf.sweepItemId);
        }
        public static string ParseTime(int second)
        {
            int hour, minute, sec;
            // Example: 3725 seconds gives sec 5, minute 62 % 60 = 2 and hour 1, shown as
            // "01:02:05". "d2" pads each field to at least two digits.
            sec = second % 60;
            minute = (second / 60) % 60;
            // Hours do not wrap: 219600 seconds is 61 hours and shows as "61:00:00".
            // Negative input gives negative fields.
            hour = second / 3600;
            return hour.ToString("d2") + ":" + minute.ToString("d2") + ":" + sec.ToString("d2");
        }
        public static void SetIconFrame(PBViewReward reward, UISprite spriteFrame, UISprite spriteFrameBg, UISprite spriteIcon, UILabel labelName, UILabel labelNum, UILabel labelDescription = null, GameObject ArtSide = null, GameObject ArtFrg = null,GameObject SoulFrg=null)
        {
            // Nothing is drawn until SetAtlas has stored the atlases.
            if (HeadAtlas == null)
                return;

            //清除特性   碎片显示符号
            if (ArtSide != null)
            {
                ArtSide.SetActive(false);
            }

            if (ArtFrg != null)
            {
                ArtFrg.SetActive(false);
            }
			
			if(SoulFrg != null)
			{
				SoulFrg.SetActive(false);	
			}
				
            // The frame and background always use the common atlas, while each branch picks the
            // atlas for its icon.
            spriteFrame.atlas = UICommonAtlas;
            spriteFrameBg.atlas = UICommonAtlas;

            // Text is gathered in these strings and written once at the end. Branches without a
            // description, and unsupported types, therefore clear that label to empty.
            string labelNameStr = string.Empty;
            string labelDescriptionStr = string.Empty;

            // The first matching check decides how the slot is drawn, so the order of these checks
            // matters when one id could satisfy more than one of them.
            if (DataSysUser.IsEquip(reward.type))
            {
                config.PBEquipConf equip = App.Game.ConfigureMgr.GetEquipConf(reward.type);
                spriteFrame.spriteName = GetSpriteNameByQuality(equip.quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(equip.quality);
                spriteIcon.spriteName = equip.icon;
                spriteIcon.atlas = ItemAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(equip.nameId);
                labelDescriptionStr = MultilanguageMgr.GetMutiText(equip.information);
            }
            else if (((GlobalType)reward.type).IsEquipFragment())
            {
                // A fragment borrows its equipment's quality and icon but keeps its own name and
                // description, and it turns on the fragment marker.
                config.PBEquipFragmentConf equipFrag = App.Game.ConfigureMgr.GetEquipFragmentConf(reward.type);
                config.PBEquipConf equip = App.Game.ConfigureMgr.GetEquipConf(equipFrag.equipGid);
                spriteFrame.spriteName = GetSpriteNameByQuality(equip.quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(equip.quality);
                spriteIcon.spriteName = equip.icon;
                spriteIcon.atlas = ItemAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(equipFrag.nameId);
                labelDescriptionStr = MultilanguageMgr.GetMutiText(equipFrag.info);

                if (ArtFrg != null)
                {
                    ArtFrg.SetActive(true);
                }
            }
            else if (DataSysUser.IsGem(reward.type))
            {
                config.PBGemConf gem = App.Game.ConfigureMgr.GetGemConf(reward.type);
                spriteFrame.spriteName = GetSpriteNameByQuality(gem.quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(gem.quality);
                spriteIcon.spriteName = gem.icon;
                spriteIcon.atlas = ItemAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(gem.nameId);

                //装备宝石增加的属性：
                config.PBAttributeConf attribute = App.Game.ConfigureMgr.GetAttributeConf(gem.ability);
                // The localized format receives the attribute name and the value. Percentage
                // attributes show abilityValue / 100 with a percent sign, so 1250 shows as
                // "12.5%"; others show the raw number.
                labelDescriptionStr = string.Format(MultilanguageMgr.GetMutiText("gem_020000"), MultilanguageMgr.GetMutiText(attribute.nameId), DataSysUser.IsAbilityTypePercentageShow(gem.ability) ? (gem.abilityValue / 100f).ToString() + "%" : gem.abilityValue.ToString());
            }
            else if (DataSysUser.IsGemFrag(reward.type))
            {
                config.PBGemFragmentConf gemFrag = App.Game.ConfigureMgr.GetGemFragmentConf(reward.type);
                config.PBGemConf gem = App.Game.ConfigureMgr.GetGemConf(gemFrag.gemGid);
                spriteFrame.spriteName = GetSpriteNameByQuality(gem.quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(gem.quality);
                spriteIcon.spriteName = gem.icon;
                spriteIcon.atlas = ItemAtlas;
                // The description below fills in the fragment's needCount and the name of the gem
                // it makes.
                labelNameStr = MultilanguageMgr.GetMutiText(gemFrag.nameId);

                //查找对应的主宝石能加什么属性
                config.PBAttributeConf attribute = App.Game.ConfigureMgr.GetAttributeConf(gem.ability);
                //装备宝石说明：20个（key）*XX
                labelDescriptionStr = string.Format(MultilanguageMgr.GetMutiText("text_1125"), gemFrag.needCount, MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetGemConf(gemFrag.gemGid).nameId));                     
                if (ArtFrg != null)
                {
                    ArtFrg.SetActive(true);
                }
            }
            else if (DataSysUser.IsGlyph(reward.type))
            {
                // The glyph branch sets no background name, so it keeps its value from the slot's
                // last use.
                config.PBGlyphConf glyph = App.Game.ConfigureMgr.GetGlyphConf(reward.type);
                spriteFrame.spriteName = GetGlyphQualitySpriteName(glyph.quality);
                spriteIcon.spriteName = glyph.icon;
                spriteIcon.atlas = HeadAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(glyph.nameId);
            }
            else if (DataSysUser.IsGlyphFrag(reward.type))
            {
                // The name comes from GlobalTypeExtension.GetName, and the description formats the
                // piece's information text with its quantity. Like the glyph branch, no background
                // name is set.
                config.PBGlyphPieceConf glyphFrag = App.Game.ConfigureMgr.GetGlyphFragmentConf(reward.type);
                config.PBGlyphConf glyph = App.Game.ConfigureMgr.GetGlyphConf(glyphFrag.glyphId);
                spriteFrame.spriteName = GetGlyphQualitySpriteName(glyph.quality);
                spriteIcon.spriteName = glyph.icon;
                spriteIcon.atlas = HeadAtlas;
                labelNameStr = GlobalTypeExtension.GetName((GlobalType)reward.type, reward.type);
                labelDescriptionStr = string.Format(MultilanguageMgr.GetMutiText(glyphFrag.information), glyphFrag.quantity);
            }
            else if (DataSysUser.IsItem(reward.type))
            {
                config.PBItemConf item = App.Game.ConfigureMgr.GetItemConf(reward.type);
                spriteFrame.spriteName = GetSpriteNameByQuality(item.quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(item.quality);
                spriteIcon.spriteName = item.icon;
                spriteIcon.atlas = UICommonAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(item.nameId);
                labelDescriptionStr = MultilanguageMgr.GetMutiText(item.descId);
            }
			else if(DataSysUser.IsSoul(reward.type))
			{
				// A soul shows the recruited hero's quality frame and portrait, and turns on the
				// soul marker.
				config.PBSoulFragmentConf soulFrag = App.Game.ConfigureMgr.GetSoulConf(reward.type);
				config.PBWarriorItemConf warrior = App.Game.ConfigureMgr.GetWarriorConf(soulFrag.recruitHeroId);
				spriteFrame.spriteName = GetSpriteNameByQuality(warrior.quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(warrior.quality);
				spriteIcon.spriteName = warrior.icon;
				spriteIcon.atlas = HeadAtlas;
				labelNameStr = MultilanguageMgr.GetMutiText(soulFrag.nameId);
                // The description fills in recruitCost and the recruited hero's name.
                labelDescriptionStr = string.Format(MultilanguageMgr.GetMutiText("text_1124"), soulFrag.recruitCost, MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetWarriorConf(soulFrag.recruitHeroId).nameId));

				if (SoulFrg != null)
				{
					SoulFrg.SetActive(true);
				}
			}
            else if( ((GlobalType)reward.type).IsHero() || ((GlobalType)reward.type).IsMonster() )
            {
                // Heroes and monsters always use the white frame and background, whatever their
                // config says.
                config.PBWarriorItemConf WarriorItem = App.Game.ConfigureMgr.GetWarriorConf(reward.type);
                spriteFrame.spriteName = GetSpriteNameByQuality(EQuality.White);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(EQuality.White);
                spriteIcon.spriteName = WarriorItem.icon;
                spriteIcon.atlas = HeadAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(WarriorItem.nameId);
                labelDescriptionStr = MultilanguageMgr.GetMutiText(WarriorItem.descId);
            }
            else if (((GlobalType)reward.type).IsSoldier())
            {
                // Soldiers always use the green frame and set no description.
                config.PBWarriorItemConf WarriorItem = App.Game.ConfigureMgr.GetWarriorConf(reward.type);
                spriteFrame.spriteName = GetSpriteNameByQuality(EQuality.Green);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(EQuality.Green);
                spriteIcon.spriteName = WarriorItem.icon;
                spriteIcon.atlas = HeadAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(WarriorItem.nameId);
            }
            else if (DataSysUser.IsArtifact(reward.type))
            {
                config.PBArtifactConf artifact = App.Game.ConfigureMgr.GetArtifactConf(reward.type);
                spriteFrame.spriteName = GetSpriteNameByQuality(artifact.quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(artifact.quality);
                spriteIcon.spriteName = artifact.icon;
                spriteIcon.atlas = ArtifactAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(artifact.nameId);
                labelDescriptionStr = MultilanguageMgr.GetMutiText(artifact.info);
                if (ArtSide != null)
                {
                    ArtSide.SetActive(true);
                }
            }
            else if (GlobalTypeExtension.IsScroll((GlobalType)reward.type))
            {
                config.PBScrollConf scroll = App.Game.ConfigureMgr.GetScrollConf(reward.type);
                spriteFrame.spriteName = GetSpriteNameByQuality( scroll.quality) ;
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(scroll.quality);
                spriteIcon.spriteName = scroll.icon;
                spriteIcon.atlas = ArtifactAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(scroll.nameId);
                labelDescriptionStr = MultilanguageMgr.GetMutiText(scroll.info);
            }
            else if(DataSysUser.IsArtifactFragment(reward.type))
            {
                config.PBArtifactFragmentConf artifactFrg = App.Game.ConfigureMgr.GetArtifactFragmentConf(reward.type);
                // Quality comes from what the fragment builds. A scroll gives its quality and the
                // fragment's own description. An artifact gives its quality, turns on the fragment
                // marker, and builds the description from synConf[0].count and the artifact name.
                int Quality = 0;
                if (DataSysUser.IsScorll(artifactFrg.synthesisArtifactGid))
                {
                    config.PBScrollConf scroll = App.Game.ConfigureMgr.GetScrollConf(artifactFrg.synthesisArtifactGid);
                    Quality = scroll.quality;
                    labelDescriptionStr = MultilanguageMgr.GetMutiText(artifactFrg.desc);
                }
                else
                {
                    config.PBArtifactConf artifact = App.Game.ConfigureMgr.GetArtifactConf(artifactFrg.synthesisArtifactGid);
                    Quality = artifact.quality;

                    if (ArtFrg != null)//碎片需要符号显示
                    {
                        ArtFrg.SetActive(true);
                    }                        
                    labelDescriptionStr = string.Format(MultilanguageMgr.GetMutiText("text_1125"), artifact.synConf[0].count, MultilanguageMgr.GetMutiText(artifact.nameId));
                }
                spriteFrame.spriteName = GetSpriteNameByQuality(Quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(Quality);
                spriteIcon.spriteName = artifactFrg.icon;
                spriteIcon.atlas = ArtifactAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(artifactFrg.nameId);
                // cutId picks the cell inside the shared icon image. A cutId of 0 leaves the UV
                // offsets from the sprite's earlier use.
                ChangeArtifactIconByIndex(ref spriteIcon,artifactFrg.cutId);
                if (ArtSide != null)
                {//去掉特性
                    ArtSide.SetActive(false);
                }
            }
            else if (((GlobalType)reward.type).IsCursadeBuff())
            {
                config.PBCrusadeBonus crusadeBonus = App.Game.ConfigureMgr.GetCrusadeBonusConf(reward.type);
                spriteFrame.spriteName = GetSpriteNameByQuality(crusadeBonus.quality);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(crusadeBonus.quality);
                spriteIcon.spriteName = crusadeBonus.icon;
                spriteIcon.atlas = SkillAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText(crusadeBonus.nameId);
                labelDescriptionStr = MultilanguageMgr.GetMutiText(crusadeBonus.descriptionId);
            }
            else if (reward.type == (int)GlobalType.Mojo || reward.type == (int)GlobalType.BindMojo)
            {
                // Both mojo types share one purple-framed icon and name, and they set no
                // description.
                spriteFrame.spriteName = GetSpriteNameByQuality(EQuality.Purple);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(EQuality.Purple);
                spriteIcon.spriteName = "icon_mojo";
                spriteIcon.atlas = UICommonAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText("text_685");
            }
            else if (reward.type == (int)GlobalType.Gold)
            {
                // Gold uses a fixed green frame and its own icon and name, with no description.
                spriteFrame.spriteName = GetSpriteNameByQuality(EQuality.Green);
                spriteFrameBg.spriteName = GetBackgroundNameByQuality(EQuality.Green);
                spriteIcon.spriteName = "icon_gold";
                spriteIcon.atlas = UICommonAtlas;
                labelNameStr = MultilanguageMgr.GetMutiText("text_475");
            }
            else
            {
                // Unsupported ids leave the sprite names and atlases as they were, but the labels
                // below are still set to empty.
                Logger.Log("Unsupported Item Gid: " + reward.type);
            }
            // Labels are optional, and a null label is simply skipped.
            if (labelName != null)
            {
                labelName.text = labelNameStr;
            }
            if (labelDescription != null)
            {
                labelDescription.text = labelDescriptionStr;
            }

            if (labelNum != null)
            {
                // A count of 1 or less shows no number, so single rewards show only the icon.
                if (reward.count > 1)
                {
                    labelNum.text = reward.count.ToString();
                }
                else
                {
                    labelNum.text = string.Empty;
                }
            }
        }
        #endregion
    }
}
