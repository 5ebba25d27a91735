/*
 * A modal friend-suggestion frame for the crusade with no blurred scene; it exposes itself through
 * the static Instance and sets up its view when activated.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
namespace LittleEmpire2.GameLogic.UI
{
    public class CrusadeSuggestFriendFrame : GUIFrame
    {
        public CrusadeSuggestFriendFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
			needBlurScene = false;
        }

		public static CrusadeSuggestFriendFrame Instance=null;
		
		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);			
		}
		
		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);

		}

		public override void Active  ()
		{
			// InitUI is called before base.Active here, so the view is prepared before the base
			// activation runs.
			CallWapperFunction("InitUI");
			base.Active ();
		}
    }
}
