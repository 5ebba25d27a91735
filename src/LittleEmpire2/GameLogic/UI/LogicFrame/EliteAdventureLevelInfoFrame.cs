/*
 * A modal adventure level popup without a show animation. Callers assign Config, and Active passes
 * it to the view's SetConfig, so Config must be set before each activation or the view receives
 * the previous level's config.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Util;
using view;
using config;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// 冒险关卡浮层.
    /// </summary>
	public class EliteAdventureLevelInfoFrame : GUIFrame
    {
		public LittleEmpire2.GameLogic.Conf.EliteInstanceConfig Config;
        public EliteAdventureLevelInfoFrame(int id)
            : base(id)
        {
			isModal = true;
			haveShowAnimation = false;
        }

		public override void Active ()
		{
			base.Active ();
			CallWapperFunction("SetConfig",Config);
		}
    }
}
