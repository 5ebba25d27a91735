/*
 * A modal troop dispatch frame shown over a blurred scene. OpenFrame records a mode in OpenModel
 * and activates frame 93; Active calls Refresh, which runs the view's InitDispatch. DeActive puts
 * OpenModel back to 0, so the next opening uses mode 0 unless OpenFrame sets another.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
namespace LittleEmpire2.GameLogic.UI
{
    public class DispatchTroopsFrame : GUIFrame
    {
		public int OpenModel=0;

		public DispatchTroopsFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
			needBlurScene = true;
        }

		public static DispatchTroopsFrame Instance=null;
		
		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);
		}
		
		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);

		}

		public override void Active ()
		{
			base.Active ();
			Refresh ();
		}

		public void Refresh()
		{
			CallWapperFunction("InitDispatch");
		}

		public override void DeActive ()
		{
			OpenModel = 0;
			base.DeActive ();
		}

		public void  OpenFrame   (int model)
		{
			// The mode is set before activation so it is already in place when InitDispatch runs.
			OpenModel = model;
			App.Game.GUIFrameMgr.Active (93);
		}
    }
}
