/*
 * Renders one entry of a building-construction list from a BuildingCreateInfo and reacts to taps.
 * InitBuildItemInfo picks one of three display states: locked by user level, locked by count or
 * reward, or available. In each state it switches the icon between a normal and a gray atlas and
 * shows or hides the reward, time and count widgets. OnClick repeats the level and count checks to
 * show a toast, and sends a CreateBuildingMsg only when neither lock holds. Awake copies widget
 * references from an XDataBuildingItem before any of this runs.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;

public class BuildingItem : MonoBehaviour
{
	public GameObject BuildingRoot;
	public GameObject Count;
	public GameObject CountLabel;
	public GameObject DescLabel;
	public GameObject GoldIcon;
	public GameObject GoldLabel;
	public GameObject LockLabel;
	public GameObject TimeAttr;
	public GameObject TimeLabel;
	public GameObject nameLabel;
	public GameObject textureUI;
	public UIAtlas CommonAtlas;
	public UIAtlas ItemAtlas;
	/// <summary>
	/// Shared by all instances. The normal atlas comes from the first sprite seen and the gray
	/// atlas is loaded once from Resources, so later items reuse both.
	/// </summary>
	private static UIAtlas atlas;
	private static UIAtlas grayAtlas;
	private LittleEmpire2.GameLogic.DataSystem.BuildingCreateInfo Info;
	private GameObject go;
	private bool lmtexLoaded;
	private UnityEngine.Object lmtexObj;
	private bool meshLoaded;
	private UnityEngine.Object meshObj;
	private bool texLoaded;
	private UnityEngine.Object textureObj;

	public void InitBuildItemInfo(LittleEmpire2.GameLogic.DataSystem.BuildingCreateInfo In)
	{
		// Entries of these five types get a fixed object name; entries of other types keep their
		// existing name.
		if (In.Type == (int)GlobalType.ArtFact
		    || In.Type == (int)GlobalType.Warmill
		    || In.Type == (int)GlobalType.GemFactory
		    || In.Type == (int)GlobalType.ExpeditionCamp
		    || In.Type == (int)GlobalType.ElfTreeHouse) {

			this.gameObject.name = "NewGuideBuilding";
		}
		Info = In;

		UILabel Label = nameLabel.GetComponent<UILabel>();
		Label.text = Info.Name;

		Label = DescLabel.GetComponent<UILabel>();
		Label.text = Info.Desc;

		UISprite Sprite = textureUI.GetComponent<UISprite>();

		// Runs only until the gray atlas is loaded. If the first item's sprite has no atlas,
		// loading is tried again on the next call.
		if (grayAtlas == null && Sprite != null && Sprite.atlas != null) {
			atlas = Sprite.atlas; 

			GameObject grayAtlasObject = Resources.Load("BuildingAtlasGray") as GameObject;
			grayAtlas = grayAtlasObject.GetComponent<UIAtlas>();
		}

		// The level lock takes priority over count and reward locks. The icon turns gray and every
		// cost widget is hidden, leaving only the lock text.
		if (In.IsUserLevelLock) {
			Sprite.atlas = grayAtlas;
			Sprite.spriteName = Info.IconId;
			LockLabel.SetActive(true);
			string str = LittleEmpire2.MultilanguageMgr.GetMutiText("text_192");
			// The placeholder receives the required level plus one, so NeedUserLevel 9 shows 10.
			str = str.Replace("{0}", (Info.NeedUserLevel + 1).ToString());
			LockLabel.GetComponent<UILabel>().text = str;
			CountLabel.SetActive(false);
			GoldLabel.SetActive(false);
			TimeLabel.SetActive(false);

			GoldIcon.SetActive(false);
			TimeAttr.SetActive(false);
			Count.SetActive(false);
		} else if (In.IsCountLock || In.IsRewardLock) {
			if (In.IsCountLock) {
				Sprite.atlas = grayAtlas;
			} else if (In.IsRewardLock) {

				Sprite.atlas = atlas;
			}
			Sprite.spriteName = Info.IconId;
			LockLabel.SetActive(false);
			UISprite rewardSprite = GoldIcon.GetComponent<UISprite>();
			// Unlike the available branch, a zero reward count here leaves the reward label and
			// icon untouched.
			if (Info.Reward != null && Info.Reward.count != 0) {
				Label = GoldLabel.GetComponent<UILabel>();
				Label.text = Info.Reward.count.ToString();
				if (In.IsRewardLock) {
					Label.color = new Color(255f / 255f, 64f / 255f, 0f / 255f);
				} else {
					Label.color = Color.white;
				}
				// Gold and mojo use fixed sprites, and any other reward type looks up its icon in
				// the item config. All three cases use CommonAtlas.
				if (Info.Reward.type == (int)GlobalType.Gold) {
					rewardSprite.spriteName = "icon_gold";
					rewardSprite.atlas = CommonAtlas;
				} else if (Info.Reward.type == (int)GlobalType.Mojo) {
					rewardSprite.spriteName = "icon_mojo";
					rewardSprite.atlas = CommonAtlas;
				} else {
					config.PBItemConf itemConf = LittleEmpire2.App.Game.ConfigureMgr.GetItemConf(Info.Reward.type);
					rewardSprite.spriteName = itemConf.icon;
					rewardSprite.atlas = CommonAtlas;
				}

			}
			Label = TimeLabel.GetComponent<UILabel>();
			Label.text = LittleEmpire2.Base.Util.SysUtil.SecToStr(Info.NeedTime);
			// A build time of zero shows "none" instead of the formatted duration.
			if (Info.NeedTime == 0) {
				Label.text = "none";
			}
			Label = CountLabel.GetComponent<UILabel>();
			// Shows the current count over the maximum, so 3 of 5 reads "3/5".
			Label.text = Info.Count + "/" + Info.MaxCount;
			if (In.IsCountLock) {
				Label.color = new Color(255f / 255f, 64f / 255f, 0f / 255f);
				// A NextLvMoreCount of -1 selects the text_523 message, which has no number. Any
				// other value fills text_1123 with that value plus one. Both variants hide all
				// cost widgets.
				if (Info.NextLvMoreCount == -1) {
					LockLabel.SetActive(true);
					string str = LittleEmpire2.MultilanguageMgr.GetMutiText("text_523");
					LockLabel.GetComponent<UILabel>().text = str;
					CountLabel.SetActive(false);
					GoldLabel.SetActive(false);
					TimeLabel.SetActive(false);
					GoldIcon.SetActive(false);
					TimeAttr.SetActive(false);
					Count.SetActive(false);
				} else {
					LockLabel.SetActive(true);
					string str = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1123");
					str = str.Replace("{0}", (Info.NextLvMoreCount + 1).ToString());
					LockLabel.GetComponent<UILabel>().text = str;
					CountLabel.SetActive(false);
					GoldLabel.SetActive(false);
					TimeLabel.SetActive(false);
					GoldIcon.SetActive(false);
					TimeAttr.SetActive(false);
					Count.SetActive(false);
				}
			} else {
				Label.color = Color.white;
			}

		} else {
			Sprite.atlas = atlas;
			Sprite.spriteName = Info.IconId;
			LockLabel.SetActive(false);
			UISprite rewardSprite = GoldIcon.GetComponent<UISprite>();
			if (Info.Reward != null) {
				Label = GoldLabel.GetComponent<UILabel>();
				Label.text = Info.Reward.count.ToString();

				if (Info.Reward.type == (int)GlobalType.Gold) {
					rewardSprite.spriteName = "icon_gold";
					rewardSprite.atlas = CommonAtlas;
				} else if (Info.Reward.type == (int)GlobalType.Mojo) {
					rewardSprite.spriteName = "icon_mojo";
					rewardSprite.atlas = CommonAtlas;
				} else {
					config.PBItemConf itemConf = LittleEmpire2.App.Game.ConfigureMgr.GetItemConf(Info.Reward.type);
					rewardSprite.spriteName = itemConf.icon;
					rewardSprite.atlas = CommonAtlas;
				}

			}
			Label = TimeLabel.GetComponent<UILabel>();
			Label.text = LittleEmpire2.Base.Util.SysUtil.SecToStr(Info.NeedTime);
			if (Info.NeedTime == 0) {
				Label.text = "none";
			}
			Label = CountLabel.GetComponent<UILabel>();
			Label.text = Info.Count + "/" + Info.MaxCount;

		}

	}

	private void OnClick()
	{
		// The checks run in the same priority as the display: level lock first, then count lock. A
		// reward lock alone does not block, so such items still send the create message.
		if (Info.IsUserLevelLock) {
			string str = LittleEmpire2.MultilanguageMgr.GetMutiText("text_192");
			str = str.Replace("{0}", (Info.NeedUserLevel + 1).ToString());
			UICommon.ShowToast(str);
		} else if (Info.IsCountLock) {
			if (Info.NextLvMoreCount == -1) {
				string str = LittleEmpire2.MultilanguageMgr.GetMutiText("text_523");
				UICommon.ShowToast(str);
			} else {
				string str = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1123");
				str = str.Replace("{0}", (Info.NextLvMoreCount + 1).ToString());
				UICommon.ShowToast(str);
			}
		} else {
			CreateBuildingMsg msg = new CreateBuildingMsg("CreateBuildingMsg");
			msg.Info = Info;
			LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
		}
	}

	void Awake()
	{
		// Copies serialized references from an XDataBuildingItem when one is present, including
		// its enabled state. The shared atlases are not set here.
		XDataBuildingItem xd = this.GetComponent<XDataBuildingItem>();
		if (xd != null) {
			this.enabled = xd.enabled;
			BuildingRoot = xd.BuildingRoot;
			Count = xd.Count;
			CountLabel = xd.CountLabel;
			DescLabel = xd.DescLabel;
			GoldIcon = xd.GoldIcon;
			GoldLabel = xd.GoldLabel;
			LockLabel = xd.LockLabel;
			TimeAttr = xd.TimeAttr;
			TimeLabel = xd.TimeLabel;
			nameLabel = xd.nameLabel;
			textureUI = xd.textureUI;
			CommonAtlas = xd.CommonAtlas;
			ItemAtlas = xd.ItemAtlas;
		}
	}
}
