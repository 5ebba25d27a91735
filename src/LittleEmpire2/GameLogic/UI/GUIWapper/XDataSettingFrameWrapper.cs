using LittleEmpire2.GameLogic.Data;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
	/// <summary>
	/// Holds the settings screen's toggles, quality icons, language and notification widgets.
	/// </summary>
	public class XDataSettingFrameWrapper : MonoBehaviour
	{
		public UILabel Mail;
		/// <summary>
		/// Each setting has an open sprite and a close sprite, so both of a pair must be assigned.
		/// </summary>
		public UISprite MusicOpen;
		public UISprite MusicClose;
		public UISprite SoundOpen;
		public UISprite SoundClose;
		public UISprite SendOpen;
		public UISprite SendClose;
        public UISprite HighIcon;
        public UISprite MidIcon;
        public UISprite LowIcon;
		public UISprite LowFpsIcon;
		public GameObject BtnGameCenter;
		public GameObject LanguageSettingObj;
		/// <summary>
		/// Check buttons and check objects are indexed per notification, so keep equal lengths.
		/// </summary>
		public GameObject[] NotificationCheckButtons;
		public GameObject[] NotificationCheckObjs;
		public GameObject GroupSetting;
		public UILabel CurrentLanguageLabel;
		public GameObject PushNoDist;

		/// <summary>
		/// Binds under GetType().Name, the short name without the namespace.
		/// </summary>
		void Awake()
		{
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
		}
		// Use this for initialization
		void Start()
		{
		}

        public void OnNotificationShowState()
		{
		}

		// The notification buttons call this half; the wrapper reads UIButton.current, so the call is
		// handed on while the button runs.
		public void OnNotificationCheckButton()
		{
			GetComponent<SettingFrameWrapper>().OnNotificationCheckButton();
		}

		public void OnChangeLanguageButton()
		{
		}
	}
}
