/*
 * A modal dialog that shows a text with an optional title. ShowDescriptionDialog stores both
 * strings and activates frame 731, and Active then runs the view's ShowDescription. The close
 * message deactivates frame 731 and plays the bubble sound, while OnClkDesc only logs the current
 * text.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    public class DescriptionDialogFrame : GUIFrame
    {
		public string TextText;
		public string TextTitle;
        public DescriptionDialogFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
			needBlurScene = false;
			needResBarType = ENeedResBarType.eIgnore;
        }

		public static DescriptionDialogFrame Instance=null;
		
		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);
			mgr.RegisterHandler (SysUtil.StringToHash("DescriptionDialogClose"), HandleDescriptionDialogClose);
			mgr.RegisterHandler (SysUtil.StringToHash("OnClkDesc"), HandleOnClkDesc);
		}
		
		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);
			mgr.UnRegisterHandler (SysUtil.StringToHash("DescriptionDialogClose"), HandleDescriptionDialogClose);
			mgr.UnRegisterHandler (SysUtil.StringToHash("OnClkDesc"), HandleOnClkDesc);
		}

		private void HandleDescriptionDialogClose (GUIMsg msg)
		{
			// Closes by the literal id 731, the same id ShowDescriptionDialog activates.
			App.Game.GUIFrameMgr.DeActive (731);
			App.SoundMgr.Play(AudioResources.bubble);
		}

		private void HandleOnClkDesc(GUIMsg msg)
		{
			Logger.Log(TextText);
		}

		/// <summary>
		/// Both strings are stored before the frame is activated, because activation is what shows
		/// them; omitting the title leaves TextTitle as the default argument.
		/// </summary>
		public void ShowDescriptionDialog(string text,string title="")
		{
			TextText = text;
			TextTitle = title;
			App.Game.GUIFrameMgr.Active (731);
		}

		public override void Active ()
		{
			base.Active ();
			CallWapperFunction("ShowDescription");
		}
    }
}
