/*
 * Keeps an Inspector-assigned player name label and, on Awake, registers its GameObject with the
 * CodeUpdateManager singleton under the class name.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
	public class XDataSocialDialogFrameWrapper : MonoBehaviour
	{
		public UILabel PlayerNameLabel;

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
