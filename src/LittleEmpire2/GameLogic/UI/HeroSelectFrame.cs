/*
 * Declares a modal frame without scene blur that records itself in the static Instance. Its
 * handler registration and activation overrides only call the GUIFrame base.
 */
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
	public class HeroSelectFrame : GUIFrame 
	{
		public static HeroSelectFrame Instance = null;

		#region life cycle

		public HeroSelectFrame(int id) : base(id) 
		{
			Instance = this;

			isModal = true;

			needBlurScene = false;
		}
		override internal void RegisterHandlers(GUIMsgMgr mgr) 
		{
			base.RegisterHandlers(mgr);         
		}
		override internal void UnRegisterHandlers(GUIMsgMgr mgr) 
		{
			base.UnRegisterHandlers(mgr);
		}

		public override void Active()
		{
			base.Active();
		}

		#endregion
	}
}
