/*
 * A modal email binding frame over a blurred scene; beyond storing the static Instance, its
 * handler registration and activation add nothing to the base frame.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
namespace LittleEmpire2.GameLogic.UI
{
    public class EmailBindingFrame : GUIFrame
    {
        public EmailBindingFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
			needBlurScene = true;

        }

		public static EmailBindingFrame Instance=null;
		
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
			base.Active ();
		}
    }
}
