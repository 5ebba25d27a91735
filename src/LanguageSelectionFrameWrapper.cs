/*
 * Lets the player choose a game language from those the config marks active, and applies the
 * choice. Start builds one LanguageItem row per defined language under baseType.Grid and checks
 * the row matching the saved setting. Clicks then move the single check mark. OnOK compares the
 * checked language with the saved one and tries to switch when they differ. If switching fails, it
 * downloads the language base file, writes it to disk and tries again. A successful switch saves
 * the setting, re-enters the building state and closes the frame.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using view;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.InfiniteList;


using config;
using LittleEmpire2.GameLogic.GameState;

public class LanguageSelectionFrameWrapper : MonoBehaviour 
{
	public XDataLanguageSelectionFrameWrapper baseType;
	private static System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> bem;

	private List<LanguageItem> languageItems = new List<LanguageItem>(); 

	private readonly MultilanguageMgr.LanguageID[] InterestedLanguageID = new MultilanguageMgr.LanguageID[]
	{
		MultilanguageMgr.LanguageID.Auto,
		MultilanguageMgr.LanguageID.en_US,
		MultilanguageMgr.LanguageID.fr,
		MultilanguageMgr.LanguageID.ger,
	};

	void Awake() 
	{
		// Start reads Grid and LanguageItemObj through this field, so it requires the component to
		// be found.
		baseType = GetComponent<XDataLanguageSelectionFrameWrapper>();
		if(baseType != null)
		{
			enabled = baseType.enabled;
		}
	}

	/// <summary>
	///   Use this for initialization
	/// </summary>
	void Start() 
	{
		languageItems.Clear();

		var language = MultilanguageMgr.LoadLanguageIDSetting();
 
		var appConf = App.Game.ConfigureMgr.Cfg;
		var acLangs = appConf.globalConf.newActiveL10nSet;
		Logger.Log("Active language count: " + acLangs.Count);
		foreach (MultilanguageMgr.LanguageID e in acLangs)
		{
			Logger.LogYellow("Active Language: " + System.Enum.GetName(typeof(MultilanguageMgr.LanguageID), e));
			// Undefined entries in the active set get no row.
			if (e != MultilanguageMgr.LanguageID.Undefined) 
			{
				// AddChild clones the template under the grid. The template may be inactive, so
				// the clone is activated.
				GameObject langItemObj = NGUITools.AddChild(baseType.Grid.gameObject, baseType.LanguageItemObj);
				langItemObj.SetActive(true);

				LanguageItem langItem = langItemObj.EnsureComponent<LanguageItem>();
				langItem.SetLanguageID(e);
				// At most the row matching the saved setting is checked. If that language is not
				// in the active set, no row is checked and OnOK treats the choice as Auto.
				langItem.SetCheckState(e == language);
				languageItems.Add(langItem);
			}
		}

		baseType.Grid.repositionNow = true;
	}
	
	public void OnLanguageItemClick() 
	{
		// UIEventTrigger.current is the object that raised the click, so this works only when
		// wired to a row's trigger.
		LanguageItem langItem = UIEventTrigger.current.GetComponent<LanguageItem>();
		if (langItem != null) 
		{
			for (int i = 0; i < languageItems.Count; ++i) 
			{
				// Leaves exactly the clicked row checked, like a radio group.
				languageItems[i].SetCheckState(languageItems[i] == langItem);
			}
		} 
		else 
		{
			Logger.LogWarning("Received OnLanguageItemClick invoke from non-language item object.");
		}
	}

	/// <summary>
	/// Returns the first checked row's language, or Auto when no row is checked.
	/// </summary>
	private MultilanguageMgr.LanguageID GetCurrentSelectedLanguageID()
	{
		MultilanguageMgr.LanguageID languageID = MultilanguageMgr.LanguageID.Auto;
		for (int i = 0; i < languageItems.Count; ++i)
		{
			if (languageItems[i].Check) 
			{
				languageID = languageItems[i].LanguageID;
				break;
			}
		}
		return languageID;
	}

	/// <summary>
	/// Returns without effect if the game, its config, the config's extra string section, the local
	/// account data system or the stored local configure is missing. Only the locally stored extra
	/// strings are applied.
	/// </summary>
	private void PerformStringExtraUpdate()
	{
		if (LittleEmpire2.App.Game == null)
			return;
		if (LittleEmpire2.App.Game.ConfigureMgr == null)
			return;
		if (LittleEmpire2.App.Game.ConfigureMgr.Cfg == null)
			return;

		if (LittleEmpire2.App.Game.ConfigureMgr.Cfg.strExtraConf == null)
			return;
		var dslocalAcc = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
		if (dslocalAcc == null)
			return;

		var localConf = dslocalAcc.LoadStringExtraConfigure();
		if (localConf == null)
			return;
		
		// perform string extra update.
		LittleEmpire2.MultilanguageMgr.PerformStringUpdateFromConfig(localConf.strExtraConf);
	}

	/// <summary>
	/// Performs ok button click.
	/// </summary>
	public void OnOK() 
	{
		// Compares against the saved setting, not the language in use, so choosing the saved one
		// just closes the frame.
		MultilanguageMgr.LanguageID language = MultilanguageMgr.LoadLanguageIDSetting();
		MultilanguageMgr.LanguageID newLanguage = GetCurrentSelectedLanguageID();
		if (newLanguage != language) 
		{
			// Try switch.
			if (MultilanguageMgr.TrySwitchingToLanguage(newLanguage))
			{
				MultilanguageMgr.StoreLanguageIDSetting(newLanguage);
				// Re-enters the building state with a normal battle type and a single-play tween
				// style, then closes this frame.
				LittleEmpire2.App.Game.GameStateMgr.ForceSwitch(GameStateID.ST_BUILDING, 
				                                                new BuildingStateParam(EBattle3DType.eNormal, false,(int)UITweener.Style.Once));
				LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.LanguageSelectionFrame, false);
			}
			else 
			{
				// try downloading the language base config file to the local storage. 
				// May be the base config not exist on local storage. 
				LittleEmpire2.GameLogic.HttpMsgSender.HttpLanguageSender.SendGetLanguageBaseConfMessage((int)newLanguage, 
				                                                                                        delegate (rpc.PBBaseMessage req, rpc.PBBaseMessage resp) 
				{
					// Runs when the download succeeds. The directory must exist before the
					// response bytes are written to the language's base file path.
					MultilanguageMgr.EnsureLanguageDirectory();
					Logger.LogMagenta("Serializing language to local storage, lang ID: " + 
						System.Enum.GetName(typeof(MultilanguageMgr.LanguageID), newLanguage) 
						+ ", path: " + MultilanguageMgr.GetLanguageBaseFilePath(newLanguage));
					// A failed switch after a successful write only logs a warning. An exception
					// from the write or the switch is caught and logged. In both cases the frame
					// stays open.
					try 
					{
						System.IO.File.WriteAllBytes(MultilanguageMgr.GetLanguageBaseFilePath(newLanguage), 
						                             resp.getLanguageBaseConf.response.conf);
						if (MultilanguageMgr.TrySwitchingToLanguage(newLanguage)) 
						{
							MultilanguageMgr.StoreLanguageIDSetting(newLanguage);
							LittleEmpire2.App.Game.GameStateMgr.ForceSwitch(
								GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false,(int)UITweener.Style.Once));
							LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.LanguageSelectionFrame, false);
						}
						else 
						{
							Logger.LogWarning("Failed to switch to target language: " + System.Enum.GetName(typeof(MultilanguageMgr.LanguageID), newLanguage));
						}

					}
					catch (Exception) 
					{
						Logger.Log("Error when storage language to local.");
					}
				},
						delegate (rpc.PBBaseMessage req, rpc.PBBaseMessage resp) 
				{
				});
			}
		} 
		else 
		{
			// The chosen language equals the saved one, so there is nothing to switch.
			LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.LanguageSelectionFrame, false);
		}
	}
}
