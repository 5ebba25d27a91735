/*
 * Holds Inspector-assigned references to a mail view's labels, sprites and reply button, and on
 * Awake registers its GameObject with the CodeUpdateManager singleton; it never touches those
 * fields itself.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
	public class XDataPlayerMailContentFrameWrapper : MonoBehaviour
	{
		public UILabel TitleLabel;
		public UILabel SenderLabel;
		public UILabel ContentLabel;
		public UILabel DateTimeLabel;
		public UISprite AvatarSprite;
		public UISprite FavoriteIcon;
		public UISprite VisitIcon;
		public GameObject ReplyButtonObj;
		public UILabel ReplyLabel;

		void Awake()
		{
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
		}
		// Use this for initialization
		void Start ()
		{

		}
	}
}
