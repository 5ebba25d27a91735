/*
 * Drives an equipment detail panel. Awake can take its widget references from an
 * XDataEquipInformationFrameWapper on the same object, and InitUI then fills the icon, name,
 * level, gem ring, attribute rows, upgrade gold cost and hero-type icons for one PBViewEquip. Each
 * gem slot gets a state worked out from the user's gems and gem fragments, and slots that an owned
 * gem could fill now are gathered into haveGems and slotsHaveGems for the one-key inlay request.
 * UpgradeEquip raises the level of the batch equipment held by EquipInformationFrame.Instance,
 * deducts gold on the client and sets BoolBatchMessage. A one-key inlay started while that flag is
 * set waits until CheckWaitSendOneKeyInlay is called. Most shared state lives in
 * EquipInformationFrame's static members, such as OpenModel, viewEquip and Instance.
 */
using config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using System;
using System.Collections.Generic;
using UnityEngine;
using view;
namespace LittleEmpire2.GameLogic.UI
{
	/// <summary>
	/// When Awake finds an XDataEquipInformationFrameWapper on the same GameObject, it overwrites
	/// the public widget fields below. The private fields hold the gem ring layout and the one-key
	/// inlay state.
	/// </summary>
	public class EquipInformationFrameWapper : MonoBehaviour
	{
		public UISprite Icon;
		public UISprite IconBackGound;
		public UISprite IconBackGoundTex;
		public UISprite IconDecoration;
		public UILabel Desc;
		public UILabel EquipName;
		public UILabel Level;
		public UILabel User;
		public UILabel[] Atts;
		public GameObject[] AttObject;
		public GameObject Star;
		public GameObject StarParent;
		public GameObject[] GemSlots;
		public GameObject[] GemIcons;
		public UILabel[] GemAtts;
		public UILabel[] GemUnloadLabel;
		public GameObject ChangeButton;
		public GameObject UnloadButton;
		public GameObject StrengthButton;
		public GameObject UpgradeButton;
		public GameObject InlayButton;
		public GameObject StrengthButton2;
		public GameObject InlayButton2;
		public UILabel superValue;
		public GameObject effect;
		public GameObject effectStrength;
		/// <summary>
		/// Start fills this from the children of effect and stops every system. RealPlay restarts
		/// them later.
		/// </summary>
		private ParticleSystem[] particleSystem;
		private ParticleSystem[] particleSystemStrength;
		public Transform GemParent;
		public GameObject GemItem;
		public UIGrid AttGrid;
		public GameObject AttItem;
		public UIGrid HeroTypeGrid;
		public GameObject HeroTypeItem;
		public GameObject EquipUpgradeShowMark;
		public GameObject HeroWearBackGround;
		public GameObject leftEquipButton;
		public GameObject rightEquipButton;
		public UILabel Gold;
		public GameObject OneKeyInlayButton;
		public TweenPosition[] WeaponAttTweens;
		/// <summary>
		/// The ring layout values. InitEquipGems overwrites TotalNum and AngleInterval from the
		/// equipment config, so only Radius and StartAngel keep their initial values.
		/// </summary>
		private float Radius = 150f;
		private float AngleInterval = 60f;
		private int TotalNum = 6;
		/// <summary>
		/// Used only to turn degrees into radians as angle * pie / 180.
		/// </summary>
		private float pie = 3.14f;
		/// <summary>
		/// Never assigned here, so it stays 0 and slot 0 sits straight above the ring centre at (0,
		/// Radius).
		/// </summary>
		private float StartAngel;
		private int totalComponents = 6;
		private List<GameObject> combineComponents = new List<GameObject>();
		/// <summary>
		/// Set when a one-key inlay has to wait for pending batch upgrade messages.
		/// CheckWaitSendOneKeyInlay sends the inlay and clears this flag.
		/// </summary>
		private bool bOneKeyInlaySendBatUpgradeFirst;
		/// <summary>
		/// The equipment that the last InitEquipGems call built the slots for. Its id is the target
		/// of the one-key inlay request.
		/// </summary>
		private PBViewEquip cachedViewEquip;
		/// <summary>
		/// Maps an attribute type to its description label. RefreshEquipAtt rebuilds it and
		/// RefreshNewAtt rewrites the labels. If the same attrType appears twice across attrList
		/// and powerupAttrList, Dictionary.Add throws.
		/// </summary>
		public Dictionary<string, UILabel> attLabelDic = new Dictionary<string, UILabel>();
		/// <summary>
		/// Kept parallel to slotsHaveGems: entry k is the gem id to put into slot slotsHaveGems[k].
		/// The same id can appear once for each copy the user owns.
		/// </summary>
		private List<long> haveGems = new List<long>();
		private List<int> slotsHaveGems = new List<int>();
		/// <summary>
		/// Set by UpgradeEquip and reset by CloseIgnore 0.2 s later, so repeated presses inside
		/// that window are dropped.
		/// </summary>
		private bool ignoreMessage;
		/// <summary>
		/// Effects start stopped so that they play only when PlayEffect or UpgradeEquip triggers
		/// them. The previous and next arrows are hidden when EquipInformationFrame has no list of
		/// hero equipment to step through.
		/// </summary>
		private void Start()
		{
			this.particleSystem = this.effect.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < this.particleSystem.Length; i++)
			{
				this.particleSystem[i].Stop();
			}
			this.particleSystemStrength = this.effectStrength.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < this.particleSystemStrength.Length; i++)
			{
				this.particleSystemStrength[i].Stop();
			}
			if (EquipInformationFrame.allHeroViewEquips.Count == 0)
			{
				this.leftEquipButton.SetActive(false);
				this.rightEquipButton.SetActive(false);
			}
		}
		/// <summary>
		/// The left arrow passes true and the right arrow passes false to ChangeToNextEquip.
		/// </summary>
		private void OnLeftEquip()
		{
			EquipInformationFrame.Instance.ChangeToNextEquip(true);
		}
		private void OnRightEquip()
		{
			EquipInformationFrame.Instance.ChangeToNextEquip(false);
		}
		/// <summary>
		/// Rebuilds the gem ring from scratch: it clears the one-key lists, destroys the old slot
		/// objects, then creates one GemItem per configured slot and gives each slot a state. In
		/// tips mode only inlaid or not-inlaid preview states are used. Otherwise an empty slot is
		/// checked against owned gems, equipment level and whether the gem could be synthesized.
		/// </summary>
		public void InitEquipGems(PBViewEquip viewEquip)
		{
			this.cachedViewEquip = viewEquip;
			this.haveGems.Clear();
			this.slotsHaveGems.Clear();
			// Old slot objects must go first, or slots from the previously shown equipment would
			// remain under GemParent.
			NGUITools.DestroyChildren(this.GemParent);
			PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
			this.TotalNum = equipConf.gemSlot;
			// Example: gemSlot 4 gives AngleInterval 90, placing the slots at 0, 90, 180 and 270
			// degrees around the ring.
			this.AngleInterval = 360f / TotalNum;
			int inlaidCount = 0;
			for (int i = 0; i < equipConf.gemSlot; i++)
			{
				// materialList[i] is the gem gid that slot i accepts, so materialList needs at
				// least gemSlot entries.
				int gid = equipConf.materialList[i];
				GameObject slotObject = UnityEngine.Object.Instantiate(this.GemItem);
				slotObject.name = "Gem" + i;
				slotObject.SetActive(true);
				slotObject.transform.parent = this.GemParent.transform;
				slotObject.transform.localScale = Vector3.one;
				// x = Radius*sin(angle) and y = Radius*cos(angle), so slots run clockwise from the
				// top. With 6 slots, slot 1 is at 60 degrees, which gives about (129.9, 75) for
				// Radius 150.
				slotObject.transform.localPosition = new Vector3(this.Radius * Mathf.Sin((this.StartAngel + i * this.AngleInterval) * this.pie / 180f), this.Radius * Mathf.Cos((this.StartAngel + i * this.AngleInterval) * this.pie / 180f), 0f);
				GemInlayItem inlayItem = slotObject.GetComponent<GemInlayItem>();
				// Occupancy is read from the six slotNGid fields. A slot index of 6 or more
				// matches none of them and is treated as empty.
				if (i == 0 && viewEquip.slot0Gid > 0 || (i == 1 && viewEquip.slot1Gid > 0) || (i == 2 && viewEquip.slot2Gid > 0) || (i == 3 && viewEquip.slot3Gid > 0) || (i == 4 && viewEquip.slot4Gid > 0) || (i == 5 && viewEquip.slot5Gid > 0))
				{
					if (EquipInformationFrame.OpenModel == EquipInformationFrame.OpenModeShowTipsInfo)
					{
						inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.ePreviewInlayed);
					}
					else
					{
						inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.eAlreadyInlayed);
					}
					inlaidCount++;
				}
				else
				{
					if (EquipInformationFrame.OpenModel == EquipInformationFrame.OpenModeShowTipsInfo)
					{
						inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.ePreviewNotInlayed);
					}
					else
					{
						PBGemConf mainGemConf = App.Game.ConfigureMgr.GetGemConf(gid);
						DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
						// -1 means the user owns no gem with this slot's gid, which leads to the
						// synthesis check below.
						int gemListIndex = dataSysUser.ViewUser.gem.FindIndex((PBViewGem Gem) => Gem.gid == gid);
						if (gemListIndex == -1)
						{
							// A gem without materials can be synthesized only if its fragment
							// config exists and the user holds at least needCount fragments. A gem
							// with materials needs every material gem to be either owned (any
							// count) or buildable from its fragments in the same way.
							bool canSynthesize = true;
							if (mainGemConf.material.Count == 0)
							{
								PBGemFragmentConf GemFragConfig = App.Game.ConfigureMgr.GetGemFragmentConfByGemID(gid);
								if (GemFragConfig != null)
								{
									int fragmentIndex = dataSysUser.ViewUser.gemFragment.FindIndex((PBViewGemFragment gemFragment) => gemFragment.gid == GemFragConfig.gid);
									if (fragmentIndex == -1 || dataSysUser.ViewUser.gemFragment[fragmentIndex].count < GemFragConfig.needCount)
									{
										canSynthesize = false;
									}
								}
								else
								{
									canSynthesize = false;
								}
							}
							else
							{
								int mainGemMatIndex;
								for (mainGemMatIndex = 0; mainGemMatIndex < mainGemConf.material.Count; mainGemMatIndex++)
								{
									// The lambda captures the loop variable, but FindIndex runs it
									// immediately, so it always reads the current index.
									int materialGemIndex = dataSysUser.ViewUser.gem.FindIndex((PBViewGem Gem) => Gem.gid == mainGemConf.material[mainGemMatIndex].type);
									if (materialGemIndex == -1)
									{
										PBGemFragmentConf GemFragConfig = App.Game.ConfigureMgr.GetGemFragmentConfByGemID(mainGemConf.material[mainGemMatIndex].type);
										if (GemFragConfig != null)
										{
											int fragmentIndex = dataSysUser.ViewUser.gemFragment.FindIndex((PBViewGemFragment gemFragment) => gemFragment.gid == GemFragConfig.gid);
											if (fragmentIndex == -1 || dataSysUser.ViewUser.gemFragment[fragmentIndex].count < GemFragConfig.needCount)
											{
												canSynthesize = false;
											}
										}
										else
										{
											canSynthesize = false;
										}
									}
								}
							}
							if (canSynthesize)
							{
								// The equipment level requirement is checked after synthesis. A
								// gem that can be synthesized can still show a level-not-enough
								// state.
								if (mainGemConf.equipLevel > viewEquip.level)
								{
									inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.eCanSynThesisButLevelNotEnough);
								}
								else
								{
									inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.eCanSynThesis);
								}
							}
							else if (mainGemConf.equipLevel > viewEquip.level)
							{
								inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.eNoGemFitAndLevelNotEnough);
							}
							else
							{
								inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.eNoGemFit);
							}
						}
						else
						{
							if (mainGemConf.equipLevel > viewEquip.level)
							{
								inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.eLevelNotEnough);
							}
							else
							{
								inlayItem.Init(gid, i, XDataGemInlayItem.EGemSoltCurState.eCanInlay);
								PBViewGem Gem = dataSysUser.ViewUser.gem[gemListIndex];
								long targetId = Gem.id;
								// Counts how many slots in this pass have already claimed this gem
								// id. Example: the user owns 2 of a gem and three empty slots
								// accept it; the first two are queued for one-key inlay, and the
								// third still shows eCanInlay but is left out of the request.
								List<long> claimedCopies = this.haveGems.FindAll((long e) => e == targetId);
								int usedCount = (claimedCopies != null) ? claimedCopies.Count : 0;
								if (usedCount < Gem.count)
								{
									this.haveGems.Add(dataSysUser.ViewUser.gem[gemListIndex].id);
									this.slotsHaveGems.Add(i);
								}
							}
						}
					}
				}
				this.combineComponents.Add(slotObject);
				// ShowEffectSlots marks slots that should flash the strength effect on this build.
				// It is cleared after the loop, so the effect plays only once.
				if (EquipInformationFrame.Instance.ShowEffectSlots.Contains(i))
				{
					GameObject effectObject = UnityEngine.Object.Instantiate(this.effectStrength);
					effectObject.transform.parent = slotObject.transform;
					effectObject.transform.localPosition = Vector3.zero;
					ParticleSystem[] effectParticles = effectObject.GetComponentsInChildren<ParticleSystem>();
					for (int j = 0; j < effectParticles.Length; j++)
					{
						effectParticles[j].Play();
					}
				}
			}
			EquipInformationFrame.Instance.ShowEffectSlots.Clear();
			// The one-key button appears only when at least one slot could be filled from owned
			// gems.
			this.OneKeyInlayButton.SetActive(this.haveGems.Count > 0);
			// The upgrade mark shows only when every configured slot already holds a gem.
			this.EquipUpgradeShowMark.SetActive(equipConf.gemSlot == inlaidCount);
		}
		/// <summary>
		/// After asking the frame to check its batch upgrade messages, this reads BoolBatchMessage.
		/// If it is false, the inlay is sent at once; otherwise it is held until
		/// CheckWaitSendOneKeyInlay runs.
		/// </summary>
		private void OneKeyInlay()
		{
			EquipInformationFrame.Instance.CheckUpgradeBatchMessages();
			this.bOneKeyInlaySendBatUpgradeFirst = EquipInformationFrame.Instance.BoolBatchMessage;
			if (!this.bOneKeyInlaySendBatUpgradeFirst)
			{
				this.SendOneKeyInlay();
			}
		}
		private void SendOneKeyInlay()
		{
			// The request is sent only when there is something to inlay and the two parallel lists
			// line up entry for entry.
			if (this.haveGems.Count > 0 && this.haveGems.Count == this.slotsHaveGems.Count)
			{
				HttpItemSender.SendGemInlayRequset(this.cachedViewEquip.id, this.haveGems, this.slotsHaveGems);
			}
		}
		/// <summary>
		/// Does nothing unless OneKeyInlay deferred a send. In that case it sends once and clears
		/// the flag, so a second call sends nothing.
		/// </summary>
		public void CheckWaitSendOneKeyInlay()
		{
			if (this.bOneKeyInlaySendBatUpgradeFirst)
			{
				this.SendOneKeyInlay();
				this.bOneKeyInlaySendBatUpgradeFirst = false;
			}
		}
		/// <summary>
		/// Rebuilds the attribute rows. Gem bonuses are summed per ability across the six slots
		/// first. Each base or power-up attribute then gets a row showing initValue +
		/// level*attrGrowth, plus the matching gem total if there is one. Gem abilities that match
		/// no equipment attribute get rows of their own with a base of "+0".
		/// </summary>
		private void RefreshEquipAtt(PBViewEquip viewEquip)
		{
			int gid = viewEquip.gid;
			int level = viewEquip.level;
			PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(gid);
			// An unknown gid leaves the existing rows and attLabelDic untouched.
			if (equipConf == null)
			{
				return;
			}
			// The old rows are deactivated before being destroyed, because
			// NGUITools.DestroyChildren goes through Unity's Destroy, which only removes objects
			// at the end of the frame.
			Radical.DeactivateChildren(this.AttGrid.transform);
			NGUITools.DestroyChildren(this.AttGrid.transform);
			// Two gems with the same ability add together. Example: two slots each worth 50 give a
			// single entry of 100.
			Dictionary<string, float> gemBonuses = new Dictionary<string, float>();
			if (viewEquip.slot0Gid > 0)
			{
				PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(viewEquip.slot0Gid);
				if (gemBonuses.ContainsKey(gemConf.ability))
				{
					gemBonuses[gemConf.ability] += gemConf.abilityValue;
				}
				else
				{
					gemBonuses.Add(gemConf.ability, gemConf.abilityValue);
				}
			}
			if (viewEquip.slot1Gid > 0)
			{
				PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(viewEquip.slot1Gid);
				if (gemBonuses.ContainsKey(gemConf.ability))
				{
					gemBonuses[gemConf.ability] += gemConf.abilityValue;
				}
				else
				{
					gemBonuses.Add(gemConf.ability, gemConf.abilityValue);
				}
			}
			if (viewEquip.slot2Gid > 0)
			{
				PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(viewEquip.slot2Gid);
				if (gemBonuses.ContainsKey(gemConf.ability))
				{
					gemBonuses[gemConf.ability] += gemConf.abilityValue;
				}
				else
				{
					gemBonuses.Add(gemConf.ability, gemConf.abilityValue);
				}
			}
			if (viewEquip.slot3Gid > 0)
			{
				PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(viewEquip.slot3Gid);
				if (gemBonuses.ContainsKey(gemConf.ability))
				{
					gemBonuses[gemConf.ability] += gemConf.abilityValue;
				}
				else
				{
					gemBonuses.Add(gemConf.ability, gemConf.abilityValue);
				}
			}
			if (viewEquip.slot4Gid > 0)
			{
				PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(viewEquip.slot4Gid);
				if (gemBonuses.ContainsKey(gemConf.ability))
				{
					gemBonuses[gemConf.ability] += gemConf.abilityValue;
				}
				else
				{
					gemBonuses.Add(gemConf.ability, gemConf.abilityValue);
				}
			}
			if (viewEquip.slot5Gid > 0)
			{
				PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(viewEquip.slot5Gid);
				if (gemBonuses.ContainsKey(gemConf.ability))
				{
					gemBonuses[gemConf.ability] += gemConf.abilityValue;
				}
				else
				{
					gemBonuses.Add(gemConf.ability, gemConf.abilityValue);
				}
			}
			List<PBEquipAttributeConf> attrConfs = new List<PBEquipAttributeConf>();
			attrConfs.AddRange(equipConf.attrList);
			attrConfs.AddRange(equipConf.powerupAttrList);
			this.attLabelDic.Clear();
			foreach (PBEquipAttributeConf equipAttr in attrConfs)
			{
				GameObject row = UnityEngine.Object.Instantiate(this.AttItem);
				row.SetActive(true);
				row.transform.parent = this.AttGrid.transform;
				row.transform.localPosition = Vector3.zero;
				row.transform.localScale = Vector3.one;
				PBAttributeConf attributeConf = App.Game.ConfigureMgr.GetAttributeConf(equipAttr.attrType);
				row.GetComponent<UISprite>().spriteName = attributeConf.icon;
				string attrName = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(equipAttr.attrType).nameId);
				// Example: initValue 100, attrGrowth 20 and level 3 give 160. A percentage-type
				// attribute shows this as "1.6%", any other type as "160".
				string attrText = attrName + "+" + (DataSysUser.IsAbilityTypePercentageShow(equipAttr.attrType) ? ((float)((double)(equipAttr.initValue + level * equipAttr.attrGrowth) / 100.0)).ToString() + "%" : (equipAttr.initValue + level * equipAttr.attrGrowth).ToString());
				if (gemBonuses.ContainsKey(equipAttr.attrType))
				{
					string gemText = "+";
					gemText += (DataSysUser.IsAbilityTypePercentageShow(equipAttr.attrType) ? (gemBonuses[equipAttr.attrType] / 100f).ToString() + "%" : gemBonuses[equipAttr.attrType].ToString());
					row.transform.FindChild("gemAtt").GetComponent<UILabel>().text = gemText;
					// Removing the matched ability leaves only unmatched gem bonuses for the loop
					// below.
					gemBonuses.Remove(equipAttr.attrType);
				}
				else
				{
					row.transform.FindChild("gemAtt").GetComponent<UILabel>().text = string.Empty;
				}
				row.transform.FindChild("attDesc").GetComponent<UILabel>().text = attrText;
				this.attLabelDic.Add(equipAttr.attrType, row.transform.FindChild("attDesc").GetComponent<UILabel>());
			}
			foreach (string ability in gemBonuses.Keys)
			{
				GameObject row = UnityEngine.Object.Instantiate(this.AttItem);
				row.SetActive(true);
				row.transform.parent = this.AttGrid.transform;
				row.transform.localPosition = Vector3.zero;
				row.transform.localScale = Vector3.one;
				PBAttributeConf attributeConf = App.Game.ConfigureMgr.GetAttributeConf(ability);
				row.GetComponent<UISprite>().spriteName = attributeConf.icon;
				row.transform.FindChild("attDesc").GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(ability).nameId) + "+0";
				row.transform.FindChild("gemAtt").GetComponent<UILabel>().text = "+" + (DataSysUser.IsAbilityTypePercentageShow(ability) ? (gemBonuses[ability] / 100f).ToString() + "%" : gemBonuses[ability].ToString());
			}
			// ForceReposition lays the grid out straight away, so the new rows are placed in this
			// same frame.
			this.RepositionAttGrid();
		}
		private void RepositionAttGrid()
		{
			this.AttGrid.ForceReposition();
		}
		/// <summary>
		/// RealPlay is scheduled by name through Invoke, so renaming that method would silently
		/// stop the effect.
		/// </summary>
		public void PlayEffect()
		{
			base.Invoke("RealPlay", 0.1f);
		}
		public void RealPlay()
		{
			for (int i = 0; i < this.particleSystem.Length; i++)
			{
				// Simulate(0f) with its default restart resets each system to time zero, so Play
				// always starts the effect from the beginning, even if it is already running.
				this.particleSystem[i].Simulate(0f);
				this.particleSystem[i].Play();
			}
		}
		private void Update()
		{
		}
		/// <summary>
		/// Each widget is null-checked, so panels without some of these sprites or labels still
		/// work. The name gets a "+N" suffix only when distinctionLevel is above 0.
		/// </summary>
		private void RefreshIcon(string icon, string name, int quality, int distinctionLevel)
		{
			if (null != this.Icon)
			{
				this.Icon.spriteName = icon;
			}
			if (null != this.IconBackGound)
			{
				this.IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
			}
			if (null != this.IconBackGoundTex)
			{
				this.IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
			}
			if (null != this.IconDecoration)
			{
				this.IconDecoration.spriteName = UIUtils.GetFrameDecorationForEquip(quality, distinctionLevel);
			}
			if (null != this.EquipName)
			{
				this.EquipName.text = MultilanguageMgr.GetMutiText(name) + ((distinctionLevel > 0) ? ("+" + distinctionLevel) : string.Empty);
				this.EquipName.color = UIUtils.GetQualityColor(quality);
			}
		}
		/// <summary>
		/// Sets the button visibility for the current open mode. For any mode other than the three
		/// checked here, the buttons keep their previous states. The upgrade button is then hidden
		/// for equipment that has no power-up target. After that it fills the texts, gem ring,
		/// attribute rows, gold cost and hero-type icons.
		/// </summary>
		public void InitUI(PBViewEquip viewEquip)
		{
			if (EquipInformationFrame.OpenModel == EquipInformationFrame.OpenModeDefault)
			{
				this.ChangeButton.SetActive(true);
				this.UnloadButton.SetActive(true);
				this.StrengthButton.SetActive(true);
				this.UpgradeButton.SetActive(true);
				this.StrengthButton2.SetActive(false);
			}
			else
			{
				if (EquipInformationFrame.OpenModel == EquipInformationFrame.OpenModeShowTipsInfo)
				{
					this.ChangeButton.SetActive(false);
					this.UnloadButton.SetActive(false);
					this.StrengthButton.SetActive(false);
					this.UpgradeButton.SetActive(false);
					this.StrengthButton2.SetActive(false);
				}
				else
				{
					if (EquipInformationFrame.OpenModel == EquipInformationFrame.OpenModeOnlyStrength)
					{
						this.ChangeButton.SetActive(false);
						this.UnloadButton.SetActive(false);
						this.StrengthButton.SetActive(true);
						this.UpgradeButton.SetActive(true);
						this.StrengthButton2.SetActive(false);
					}
				}
			}
			PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
			if (equipConf.powerUpEquipGid <= 0)
			{
				this.UpgradeButton.SetActive(false);
			}
			this.RefreshIcon(equipConf.icon, equipConf.nameId, equipConf.quality, equipConf.distinctionLevel);
			this.Desc.text = MultilanguageMgr.GetMutiText(equipConf.information);
			// The stored level starts at 0, so level 0 displays as "Lv.1".
			this.Level.text = "Lv." + (viewEquip.level + 1);
			this.InitEquipGems(viewEquip);
			this.RefreshEquipAtt(viewEquip);
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			this.RefreshGold(dataSysUser.ViewUser.gold, equipConf.type, equipConf.quality, viewEquip.level);
			Radical.DeactivateChildren(this.HeroTypeGrid.gameObject.transform);
			NGUITools.DestroyChildren(this.HeroTypeGrid.gameObject.transform);
			foreach (int heroType in equipConf.heroTypeList)
			{
				GameObject typeIcon = UnityEngine.Object.Instantiate(this.HeroTypeItem);
				typeIcon.SetActive(true);
				// Stores the hero type on the icon's QuickIntMessage component.
				typeIcon.GetComponent<QuickIntMessage>().param = heroType;
				typeIcon.GetComponent<UISprite>().spriteName = UIUtils.GetHeroTypeIcon(heroType);
				typeIcon.transform.parent = this.HeroTypeGrid.transform;
				typeIcon.transform.localScale = Vector3.one;
				typeIcon.transform.localPosition = Vector2.zero;
			}
			// Unlike ForceReposition in RepositionAttGrid, this asks the grid to lay itself out on
			// its next update.
			this.HeroTypeGrid.repositionNow = true;
			if (EquipInformationFrame.OpenModel == EquipInformationFrame.OpenModeShowTipsInfo)
			{
				this.User.text = string.Empty;
			}
			this.superValue.text = string.Format(MultilanguageMgr.GetMutiText("text_819"), equipConf.distinctionLevel);
		}
		/// <summary>
		/// A heroID of 0 gives an empty string. Any other id gives the localized label followed by
		/// the hero's localized name.
		/// </summary>
		public static string GetWearerString(long heroID)
		{
			return (heroID == 0L) ? string.Empty : (MultilanguageMgr.GetMutiText("text_349") + ": " + MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetHeroConf(heroID).nameId));
		}
		/// <summary>
		/// Clears the stars and adds quality + 1 of them, 20 units apart and centred on 0.
		/// Qualities 4 and 5 both get five stars, and any other quality gets none.
		/// </summary>
		private void RefreshStar(int Quality)
		{
			NGUITools.DestroyChildren(this.StarParent.transform);
			switch (Quality)
			{
			case 1:
				this.AddStar(new Vector3(-10f, 0f, 0f));
				this.AddStar(new Vector3(10f, 0f, 0f));
				break;
			case 2:
				this.AddStar(new Vector3(-20f, 0f, 0f));
				this.AddStar(new Vector3(0f, 0f, 0f));
				this.AddStar(new Vector3(20f, 0f, 0f));
				break;
			case 3:
				this.AddStar(new Vector3(-30f, 0f, 0f));
				this.AddStar(new Vector3(-10f, 0f, 0f));
				this.AddStar(new Vector3(10f, 0f, 0f));
				this.AddStar(new Vector3(30f, 0f, 0f));
				break;
			case 4:
			case 5:
				this.AddStar(new Vector3(-40f, 0f, 0f));
				this.AddStar(new Vector3(-20f, 0f, 0f));
				this.AddStar(new Vector3(0f, 0f, 0f));
				this.AddStar(new Vector3(20f, 0f, 0f));
				this.AddStar(new Vector3(40f, 0f, 0f));
				break;
			}
		}
		private void AddStar(Vector3 pos)
		{
			GameObject star = UnityEngine.Object.Instantiate(this.Star);
			star.SetActive(true);
			star.transform.parent = this.StarParent.transform;
			star.transform.localScale = Vector3.one;
			// Only x is multiplied by GameItem.starDisRate, so the spacing scales while the row
			// stays centred.
			star.transform.localPosition = new Vector3(pos.x * GameItem.starDisRate, pos.y, pos.z);
		}
		/// <summary>
		/// gemID -1 hides the slot. gemID 0 shows an empty slot with its unload label. Any other id
		/// shows that gem's icon and its ability text. If that gem's config is missing, the slot
		/// stays visible but its icon and text keep their previous values.
		/// </summary>
		public void RefreshSlot(int Index, int gemID)
		{
			if (gemID == -1)
			{
				this.GemAtts[Index].text = string.Empty;
				this.GemUnloadLabel[Index].gameObject.SetActive(false);
				this.GemSlots[Index].SetActive(false);
				return;
			}
			if (gemID == 0)
			{
				this.GemSlots[Index].SetActive(true);
				this.GemIcons[Index].SetActive(false);
				this.GemUnloadLabel[Index].gameObject.SetActive(true);
				this.GemAtts[Index].text = string.Empty;
				return;
			}
			this.GemSlots[Index].SetActive(true);
			PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gemID);
			if (gemConf == null)
			{
				return;
			}
			this.GemIcons[Index].SetActive(true);
			this.GemIcons[Index].GetComponent<UISprite>().spriteName = gemConf.icon;
			this.GemUnloadLabel[Index].gameObject.SetActive(false);
			// Percentage-type abilities are divided by 100, so an abilityValue of 250 reads as
			// "2.5%".
			this.GemAtts[Index].text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(gemConf.ability).nameId) + "+" + (DataSysUser.IsAbilityTypePercentageShow(gemConf.ability) ? (gemConf.abilityValue / 100f).ToString() + "%" : gemConf.abilityValue.ToString());
		}
		/// <summary>
		/// Opens the gem chooser for one slot, except in tips mode. It shows a toast instead when
		/// the slot is empty and no gem in the bag has a gid outside the other slots. An occupied
		/// slot always opens the chooser, even with an empty bag.
		/// </summary>
		public void GemInlay(int index)
		{
			if (EquipInformationFrame.OpenModel == EquipInformationFrame.OpenModeShowTipsInfo)
			{
				return;
			}
			(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem).ReBuildBagList();
			List<UIGameItem> gemList = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem).GetGemList();
			long slotGid = 0L;
			List<int> otherSlotGids = new List<int>();
			// Only slots 0 to 3 are mapped. For any other index, slotGid stays 0 and the list of other
			// slots stays empty.
			if (index == 0)
			{
				slotGid = EquipInformationFrame.viewEquip.slot0Gid;
				otherSlotGids.Add(EquipInformationFrame.viewEquip.slot1Gid);
				otherSlotGids.Add(EquipInformationFrame.viewEquip.slot2Gid);
				otherSlotGids.Add(EquipInformationFrame.viewEquip.slot3Gid);
			}
			else
			{
				if (index == 1)
				{
					slotGid = EquipInformationFrame.viewEquip.slot1Gid;
					otherSlotGids.Add(EquipInformationFrame.viewEquip.slot0Gid);
					otherSlotGids.Add(EquipInformationFrame.viewEquip.slot2Gid);
					otherSlotGids.Add(EquipInformationFrame.viewEquip.slot3Gid);
				}
				else
				{
					if (index == 2)
					{
						slotGid = EquipInformationFrame.viewEquip.slot2Gid;
						otherSlotGids.Add(EquipInformationFrame.viewEquip.slot0Gid);
						otherSlotGids.Add(EquipInformationFrame.viewEquip.slot1Gid);
						otherSlotGids.Add(EquipInformationFrame.viewEquip.slot3Gid);
					}
					else
					{
						if (index == 3)
						{
							slotGid = EquipInformationFrame.viewEquip.slot3Gid;
							otherSlotGids.Add(EquipInformationFrame.viewEquip.slot0Gid);
							otherSlotGids.Add(EquipInformationFrame.viewEquip.slot1Gid);
							otherSlotGids.Add(EquipInformationFrame.viewEquip.slot2Gid);
						}
					}
				}
			}
			if (gemList.Count != 0)
			{
				bool hasUsableGem = false;
				foreach (UIGameItem gem in gemList)
				{
					// A gem counts as usable only if its gid is not already set in one of the
					// other mapped slots.
					if (!otherSlotGids.Contains(gem.ViewGem.gid))
					{
						hasUsableGem = true;
						break;
					}
				}
				if (!hasUsableGem && slotGid <= 0L)
				{
					UICommon.ShowToast(MultilanguageMgr.GetMutiText("gem_inlay_no_gem"), 0f);
					return;
				}
			}
			if (gemList.Count == 0 && slotGid <= 0L)
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("gem_inlay_no_gem"), 0f);
				return;
			}
			// The chooser reads these static fields when it opens, so they have to be set before
			// Active.
			GemChooseFrame.ViewEquip = EquipInformationFrame.viewEquip;
			GemChooseFrame.SourceFrameId = (int)GameFrameID.EquipInformationFrame;
			GemChooseFrame.SlotIndex = index;
			App.Game.GUIFrameMgr.Active((int)GameFrameID.GemChooseFrame);
		}
		/// <summary>
		/// After closing, the newbie guide advances only when its current arrow points at the Close
		/// button path.
		/// </summary>
		public void CloseUI()
		{
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipInformationFrame, false);
			if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Camera/Anchor/Panel/Close")
			{
				App.Game.NewbieGuideMgr.NextStep();
			}
		}
		public void HeroTypeMsg(int type)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText(UIUtils.GetHeroTypeText(type)), 0f);
		}
		/// <summary>
		/// The target of the Invoke in UpgradeEquip, which refers to it by name.
		/// </summary>
		private void CloseIgnore()
		{
			this.ignoreMessage = false;
		}
		/// <summary>
		/// Raises the level of EquipInformationFrame.Instance.BatchViewEquip by one on the client.
		/// The first press of a batch stores the equipment and its starting level, and later
		/// presses keep raising the same equipment. The cost is enhanceGold[level] at the current
		/// level, and the equipment level must stay below the hero's level. Gold is deducted
		/// locally and BoolBatchMessage is set, which is what makes OneKeyInlay defer its request.
		/// </summary>
		public void UpgradeEquip()
		{
			if (this.ignoreMessage)
			{
				return;
			}
			this.ignoreMessage = true;
			base.Invoke("CloseIgnore", 0.2f);
			if (EquipInformationFrame.Instance.BatchViewEquip == null)
			{
				EquipInformationFrame.Instance.BatchViewEquip = EquipInformationFrame.viewEquip;
				EquipInformationFrame.Instance.BatchOriginalLv = EquipInformationFrame.viewEquip.level;
			}
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(EquipInformationFrame.Instance.BatchViewEquip.gid);
			PBEquipEnhanceConf equipEnhanceConfs = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;
			// Example: at level 4 the press costs enhanceGold[4]. If the user has less gold than
			// that, the shop's insufficient-gold handling runs and nothing changes.
			if (equipEnhanceConfs.enhanceGold[EquipInformationFrame.Instance.BatchViewEquip.level] > dataSysUser.ViewUser.gold)
			{
				ShopFrame.Instance.DealInsufficientGold();
				return;
			}
			if (EquipInformationFrame.Instance.BatchViewEquip.level >= HeroInformationFrame.Hero.level)
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_966"), 0f);
				return;
			}
			// The gold is deducted only after both checks have passed, so a rejected press never
			// costs gold.
			dataSysUser.ViewUser.gold -= equipEnhanceConfs.enhanceGold[EquipInformationFrame.Instance.BatchViewEquip.level];
			if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame))
			{
				MainUIFrame.Instance.UpdateGold();
			}
			EquipInformationFrame.Instance.BatchViewEquip.level++;
			this.Level.text = "Lv." + (EquipInformationFrame.Instance.BatchViewEquip.level + 1);
			EquipInformationFrame.Instance.BoolBatchMessage = true;
			for (int i = 0; i < this.particleSystemStrength.Length; i++)
			{
				this.particleSystemStrength[i].Simulate(0f);
				this.particleSystemStrength[i].Play();
			}
			App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.technology, false, false, 1f);
			// The cost shown next is enhanceGold at the new level, coloured by whether the
			// remaining gold covers it.
			this.RefreshGold(dataSysUser.ViewUser.gold, equipConf.type, equipConf.quality, EquipInformationFrame.Instance.BatchViewEquip.level);
			// Only the attrList rows are rewritten. The power-up rows and gem bonus labels keep
			// their old text.
			this.RefreshNewAtt(EquipInformationFrame.Instance.BatchViewEquip);
			this.RefreshGemInfo(EquipInformationFrame.Instance.BatchViewEquip.level);
		}
		public void RefreshNewAtt(PBViewEquip viewEquip)
		{
			PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
			if (equipConf == null)
			{
				return;
			}
			List<PBEquipAttributeConf> attrConfs = new List<PBEquipAttributeConf>();
			attrConfs.AddRange(equipConf.attrList);
			foreach (PBEquipAttributeConf equipAttr in attrConfs)
			{
				if (this.attLabelDic.ContainsKey(equipAttr.attrType))
				{
					string attrText = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(equipAttr.attrType).nameId) + "+" + (DataSysUser.IsAbilityTypePercentageShow(equipAttr.attrType) ? ((float)((double)(equipAttr.initValue + viewEquip.level * equipAttr.attrGrowth) / 100.0)).ToString() + "%" : (equipAttr.initValue + viewEquip.level * equipAttr.attrGrowth).ToString());
					this.attLabelDic[equipAttr.attrType].text = attrText;
				}
			}
		}
		/// <summary>
		/// Sends CheckNewLevel(newLevel) to every component under GemParent that has that method,
		/// so each slot can re-check its level requirement.
		/// </summary>
		public void RefreshGemInfo(int newLevel)
		{
			this.GemParent.BroadcastMessage("CheckNewLevel", newLevel);
		}
		/// <summary>
		/// Shows enhanceGold[level] as the next upgrade cost, in orange-red when totalGold is below
		/// it and in white otherwise. If the enhance config is missing, the label is cleared.
		/// </summary>
		private void RefreshGold(int totalGold, int type, int quality, int level)
		{
			PBEquipEnhanceConf equipEnhanceConfs = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;
			if (equipEnhanceConfs != null)
			{
				if (totalGold < equipEnhanceConfs.enhanceGold[level])
				{
					this.Gold.color = new Color(1f, 0.2509804f, 0f);
				}
				else
				{
					this.Gold.color = Color.white;
				}
				this.Gold.text = equipEnhanceConfs.enhanceGold[level].ToString();
				return;
			}
			this.Gold.text = string.Empty;
		}
		/// <summary>
		/// Shows the ability gained from the gem in GemInlayConfirmFrame.GemGid by replaying the
		/// first tween in WeaponAttTweens from its start. If that gem has no config, it returns
		/// without showing anything.
		/// </summary>
		public void PlayInlayedGemAttTween()
		{
			int gid = GemInlayConfirmFrame.GemGid;
			PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gid);
			if (gemConf == null)
			{
				return;
			}
			TweenPosition tweenPosition = this.WeaponAttTweens[0];
			string attText = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(gemConf.ability).nameId);
			attText += " +";
			attText += DataSysUser.IsAbilityTypePercentageShow(gemConf.ability) ? (gemConf.abilityValue / 100f).ToString() + "%" : gemConf.abilityValue.ToString();
			tweenPosition.gameObject.SetActive(true);
			tweenPosition.GetComponent<UILabel>().text = attText;
			tweenPosition.ResetToBeginning();
			tweenPosition.PlayForward();
			App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.technology, false, false, 1f);
		}
		/// <summary>
		/// Awake runs before Start, so the effect objects copied here are already set when Start
		/// collects their particle systems. The particle arrays and layout values are not copied
		/// from xData.
		/// </summary>
		private void Awake()
		{
			XDataEquipInformationFrameWapper xData = base.GetComponent<XDataEquipInformationFrameWapper>();
			if (xData != null)
			{
				base.enabled = xData.enabled;
				this.Icon = xData.Icon;
				this.IconBackGound = xData.IconBackGound;
				this.IconBackGoundTex = xData.IconBackGoundTex;
				this.IconDecoration = xData.IconDecoration;
				this.Desc = xData.Desc;
				this.EquipName = xData.EquipName;
				this.Level = xData.Level;
				this.User = xData.User;
				this.Atts = xData.Atts;
				this.AttObject = xData.AttObject;
				this.Star = xData.Star;
				this.StarParent = xData.StarParent;
				this.GemSlots = xData.GemSlots;
				this.GemIcons = xData.GemIcons;
				this.GemAtts = xData.GemAtts;
				this.GemUnloadLabel = xData.GemUnloadLabel;
				this.ChangeButton = xData.ChangeButton;
				this.UnloadButton = xData.UnloadButton;
				this.StrengthButton = xData.StrengthButton;
				this.UpgradeButton = xData.UpgradeButton;
				this.InlayButton = xData.InlayButton;
				this.StrengthButton2 = xData.StrengthButton2;
				this.InlayButton2 = xData.InlayButton2;
				this.superValue = xData.superValue;
				this.effect = xData.effect;
				this.GemParent = xData.GemParent;
				this.GemItem = xData.GemItem;
				this.AttGrid = xData.AttGrid;
				this.AttItem = xData.AttItem;
				this.HeroTypeGrid = xData.HeroTypeGrid;
				this.HeroTypeItem = xData.HeroTypeItem;
				this.EquipUpgradeShowMark = xData.EquipUpgradeShowMark;
				this.HeroWearBackGround = xData.HeroWearBackGround;
				this.Gold = xData.Gold;
				this.effectStrength = xData.effectStrength;
				this.WeaponAttTweens = xData.WeaponAttTweens;
				this.leftEquipButton = xData.leftEquipButton;
				this.rightEquipButton = xData.rightEquipButton;
				this.OneKeyInlayButton = xData.OneKeyInlayButton;
			}
		}
	}
}
