/*
 * Modal frame that fills its wrapper with either hero mastery rows or a glyph list each time it
 * becomes active. The mode comes from the static HeroInformationFrame.masterDetailUseType and the
 * hero from HeroInformationFrame.Hero, so both must be set before the frame is activated. Refresh
 * clears the wrapper's items, adds items for the chosen mode, and then asks the wrapper to
 * reposition in every mode.
 */
using System;
using System.Collections.Generic;
using config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using Object = UnityEngine.Object;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    public class MasterDetailFrame : GUIFrame
    {
        /// <summary>
        /// Glyphs supplied from outside. When this is non-null they are shown instead of the
        /// current hero's glyphs, and the wrapper is also moved to its left-side position.
        /// </summary>
        public List<PBViewGlyph> OtherGlyph;

        public MasterDetailFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
        }


        public static MasterDetailFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();

            Refresh();
        }

        private void Refresh()
        {
            CallWapperFunction("MasterItemClear", null);

            if (HeroInformationFrame.masterDetailUseType == MasterDetailFrameWrapper.UseType.MaseterDetail)
            {
                var heroConfig = App.Game.ConfigureMgr.GetWarriorConf(HeroInformationFrame.Hero.gid);
                // typeConf is indexed by masteryType - 1, so mastery types are 1-based here, and a
                // type of 0 would give index -1.
                var values = App.Game.ConfigureMgr.Cfg.heroMasterConf.typeConf[heroConfig.masteryType - 1].value;
                var abilities = App.Game.ConfigureMgr.Cfg.heroMasterConf.typeConf[heroConfig.masteryType - 1].ability;

                var maxMasterLevel = App.Game.ConfigureMgr.Cfg.globalConf.maxUserLevel;
                // The number of rows is the hero's mastery level plus 10, capped at the configured
                // max user level. With a cap of 60, level 5 gives 15 rows (indexes 0 to 14), and
                // level 55 gives 65, which is cut to 60.
                var currentHeroMasterLevel = HeroInformationFrame.Hero.masteryLevel + 10;
                if(currentHeroMasterLevel > maxMasterLevel)
                {
                    currentHeroMasterLevel = maxMasterLevel;
                }
                
                for (var i = 0; i < currentHeroMasterLevel; i++)
                {
                    CallWapperFunction("AddDetailItem", i);
                }
            }
            else if (HeroInformationFrame.masterDetailUseType == MasterDetailFrameWrapper.UseType.Glyph)
            {
                var dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
               
                if (OtherGlyph != null)
                {
                    CallWapperFunction("InitGlyph", OtherGlyph);
                    CallWapperFunction("OnLeftSideShowPosition", null);
                }
                else if(HeroInformationFrame.Hero != null)
                {
                    var viewGlyphs = dataSysUser.GetGlyphsWithHeroId(HeroInformationFrame.Hero.id);
                    CallWapperFunction("InitGlyph", viewGlyphs);
                }
            }

            CallWapperFunction("RepositionNow", null);
        }
    }
}
