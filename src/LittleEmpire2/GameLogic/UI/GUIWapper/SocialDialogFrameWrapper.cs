/*
 * Copies its enabled state and the player name label from an XDataSocialDialogFrameWrapper
 * component on the same object during Awake, if one is present; Start and Update are empty.
 */
using UnityEngine;
using config;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;


namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
	public class SocialDialogFrameWrapper : MonoBehaviour
	{
	public UILabel PlayerNameLabel;


		void Start()
		{
		}

		void Update()
		{
		}


		//Awake
		private void Awake()
		{
			XDataSocialDialogFrameWrapper xData = base.GetComponent<XDataSocialDialogFrameWrapper>();
			if(xData != null)
			{
				this.enabled = xData.enabled;

				PlayerNameLabel = xData.PlayerNameLabel;

			}
		}
	}
}
