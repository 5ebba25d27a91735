/*
 * Builds the player level-up panel. InitUI destroys the rows left by its previous call and reads
 * the level configs around the new level. It then fills three regions by cloning hidden template
 * objects: raised stats, up to five rewards, and unlocked functions or buildings. ResetPosition
 * moves the regions and resizes the backgrounds and camera from the row counts. Every clone is
 * recorded in currentGOList so the next InitUI call can remove it, and a panel refresh runs one
 * second later through Invoke.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using config;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using LittleEmpire2.UnityEx;
using userconfigs;

public class PlayerUpgradeFrameWrapper : MonoBehaviour 
{
	/// <summary>
	/// Copies the template and region references from XDataPlayerUpgradeFrameWrapper when that
	/// component is attached; without it, the public fields keep the values they already hold.
	/// </summary>
	void Awake()
	{
		XDataPlayerUpgradeFrameWrapper xdata = GetComponent<XDataPlayerUpgradeFrameWrapper>();
		
		if (xdata != null)
		{
			enabled = xdata.enabled;
			RegionUp = xdata.RegionUp;
			RegionMiddle = xdata.RegionMiddle;
			RegionDown = xdata.RegionDown;
			RegionDownBg = xdata.RegionDownBg;
			RaiseItemObject = xdata.RaiseItemObject;
			RewardItemObject = xdata.RewardItemObject;
			UpgradeItemObject = xdata.UpgradeItemObject;
			ScrollViewObject = xdata.ScrollViewObject;
			CameraObject = xdata.CameraObject;
			SpriteBg = xdata.SpriteBg;
			SpriteBg2 = xdata.SpriteBg2;
			ShareBtn = xdata.ShareBtn;
			
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Vertical distance in local units between stacked rows; ResetPosition uses stepRaiseRegion
	/// for both the raise rows and the unlock rows.
	/// </summary>
	const int stepRaiseRegion = 45;
	const int stepUpgradeRegion = 45;
	
	/// <summary>
	/// Holds every clone made by the Fill methods; InitUI destroys and clears them before
	/// refilling, so repeated calls do not stack rows on top of each other.
	/// </summary>
	private List<GameObject> currentGOList = new List<GameObject>();
	
	public GameObject RegionUp;
	public GameObject RegionMiddle;
	public GameObject RegionDown;
	public GameObject RegionDownBg;
	
	public GameObject RaiseItemObject;
	public GameObject RewardItemObject;
	public GameObject UpgradeItemObject;
	
	public GameObject ScrollViewObject;
	public GameObject CameraObject;
	public UISprite SpriteBg;
	public UISprite SpriteBg2;
	
	public GameObject ShareBtn;
	
	/// <summary>
	/// Builds two parallel lists, a row title in names and its text in contents, then clones one
	/// row per name. It returns the row count that ResetPosition uses as downCount. The display
	/// loop reads contents only up to names.Count, so contents must hold at least that many
	/// entries.
	/// </summary>
	private int FillUnlockList(PBUserLevelConf curConf)
	{
		List<string> names = new List<string>();
		List<string> contents = new List<string>();
		
		// An empty functionId or "0" adds no function row.
		if (!(string.IsNullOrEmpty(curConf.functionId))&&curConf.functionId!="0")
		{
			names.Add(MultilanguageMgr.GetMutiText("text_681"));
			contents.Add(MultilanguageMgr.GetMutiText(curConf.functionId));
		}
		
		
		List<PBBuildingConf> levelBuilidngList = new List<PBBuildingConf>();
		List<PBBuildingConf> upgradeBuilidngList = new List<PBBuildingConf>();
		
		Dictionary<int, PBBuildingConf> buildingConfDic =  App.Game.ConfigureMgr.GetBuildingConfDic();
		
		foreach(KeyValuePair<int, PBBuildingConf> pair in buildingConfDic)
		{
			PBBuildingConf buildingConf = pair.Value;
			
			// Castle entries are skipped entirely.
			if (buildingConf.gId == (int)GlobalType.Castle)
			{
				
			}
			else
			{
				foreach ( PBBuildingUpgradeConf bulidngUpgradeConf in buildingConf.upgradeConf)
				{
					// Only upgrade entries for the next user level count. Level 0 entries go to
					// the first list and all others to the upgrade list, and a building is added
					// once for each matching entry.
					if (bulidngUpgradeConf.userLevel == curConf.userLevel +1)
					{
						if (bulidngUpgradeConf.level == 0)
						{
							levelBuilidngList.Add(buildingConf);
						}
						else
						{
							upgradeBuilidngList.Add(buildingConf);
						}
					}
					
				}
			}
		}
		
		
		if (levelBuilidngList.Count > 0)
		{
			names.Add(MultilanguageMgr.GetMutiText("text_682"));
			
			string levelbuildingNames = MultilanguageMgr.GetMutiText(levelBuilidngList[0].nameId);
			
			for( int i = 1; i < levelBuilidngList.Count; i ++)
			{
				levelbuildingNames += " , " + MultilanguageMgr.GetMutiText(levelBuilidngList[i].nameId);
			}
			
			contents.Add(levelbuildingNames);
		}
		
		
		if (upgradeBuilidngList.Count > 0)
		{
			string upgradebuildingNames = string.Empty;
			
			// Upgrade names are packed three per row; only the first row gets the text_683 title,
			// and later rows get an empty title. For A, B, C, D: i=2 stores "A , B , C" and resets
			// the string, then i=3 starts "D", adds an empty title and stores "D".
			for( int i = 0; i < upgradeBuilidngList.Count; i ++)
			{
				if (i%3 == 0)
				{
					
					upgradebuildingNames += MultilanguageMgr.GetMutiText(upgradeBuilidngList[i].nameId);
	
					if (i == 0)
					{
						names.Add(MultilanguageMgr.GetMutiText("text_683"));
					}
					else
					{
						names.Add(string.Empty);
					}
					
					if (i == upgradeBuilidngList.Count -1)
					{
						contents.Add(upgradebuildingNames);	
					}
				}
				else
				{
					upgradebuildingNames += " , " + MultilanguageMgr.GetMutiText(upgradeBuilidngList[i].nameId);
					
					if (i == upgradeBuilidngList.Count -1 || i%3 == 2)
					{
						contents.Add(upgradebuildingNames);
						upgradebuildingNames = string.Empty;
					}
				}
				
			}
			
			// Appends whatever string remains; any entry past names.Count is never displayed by
			// the loop below.
			contents.Add(upgradebuildingNames);	
		}
		
		
		for (int i =0; i < names.Count; i ++)
		{
			GameObject tempObject = Instantiate(UpgradeItemObject);
			tempObject.SetActive(true);
			tempObject.transform.parent = UpgradeItemObject.transform.parent;
			// Rows sit at x = -20 and step down 45 per row: 0, -45, -90, and so on.
			tempObject.transform.localPosition = new Vector3(-20, -i * stepUpgradeRegion, 0);
			tempObject.transform.localRotation = Quaternion.identity;
			tempObject.transform.localScale = Vector3.one;
			currentGOList.Add(tempObject);
			
			PlayerUpgradeUnlockItem unlockitem = tempObject.GetComponent<PlayerUpgradeUnlockItem>();
			
			unlockitem.InitItem(names[i], contents[i]);
		}
		
		return names.Count;
	}
	
	/// <summary>
	/// Rewards beyond five are not shown.
	/// </summary>
	const int MAX_REWARD_CNT = 5;
		
	private void FillRewardList(PBUserLevelConf curConf)
	{
	    List<PBViewReward> rewards = App.Game.ConfigureMgr.ConvertToViewReward( curConf.levelUpRewards);
		
		int shownCount = rewards.Count;
		if ( shownCount > MAX_REWARD_CNT)
		{	
	        shownCount = MAX_REWARD_CNT; 
		}		
		
	    // Picks fixed, centred x positions for each count: spacing is 80 for two to four rewards
	    // and 70 for five.
	    Vector3[] localPosArr = null;
	    {
	        if ( shownCount == 0)
			{
	            // With no rewards, no reward clone is made.
	            return ; 
	        }
	        else if ( shownCount == 1)
	        {	
				localPosArr = new Vector3[1]{new Vector3(0, 0)};
	        }
	        else if ( shownCount == 2)
	        {	
				localPosArr = new Vector3[2]{ new Vector3(-40, 0), new Vector3(40, 0) };
	        }
	        else if ( shownCount == 3)
	        {	
				localPosArr =
					new Vector3[3]{ new Vector3(-80, 0), new Vector3(0, 0), new Vector3(80, 0) };
	        }
	        else if ( shownCount == 4)
	        {	
				localPosArr =
					new Vector3[4]{ new Vector3(-120,  0), new Vector3(-40,  0), new Vector3(40,  0), new Vector3(120,  0) };
	        }
	        else if ( shownCount == 5)
	        {	
				localPosArr =
					new Vector3[5]{ new Vector3(-140,  0), new Vector3(-70,  0), new Vector3(0,  0), new Vector3(70,  0), new Vector3(140,  0) };
	        }
		}
		
		
			
			for( int i = 0; i < shownCount; i ++)
			{
				GameObject tempObject = Instantiate(RewardItemObject);
				tempObject.SetActive(true);
				tempObject.transform.parent = RewardItemObject.transform.parent;
				tempObject.transform.localPosition = localPosArr[i];
				tempObject.transform.localRotation = Quaternion.identity;
				tempObject.transform.localScale = Vector3.one;
				currentGOList.Add(tempObject);
				
				PlayerUpgradeRewardItem rewarditem = tempObject.GetComponent<PlayerUpgradeRewardItem>();
				
				rewarditem.InitItem(rewards[i]);
			}
	}
	
	/// <summary>
	/// Builds rows of title, old value and new value, then clones one raise row for each. It
	/// returns the count that ResetPosition uses as upCount. Stamina, power and wall HP use the
	/// player's current values as the new value.
	/// </summary>
	private int FillRaiseList(PBUserLevelConf preConf, PBUserLevelConf curConf, PBUserLevelConf nextConf)
	{
		List<string> names = new List<string>();
		List<int> oldValues = new List<int>();
		List<int> newValues = new List<int>();
		
		DataSysUser userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		
		if (curConf.userLevel >= 0)
		{
			names.Add(MultilanguageMgr.GetMutiText("text_676"));
			// Levels are shown one higher than the config's userLevel, so curConf shows as the old
			// level and nextConf as the new one.
			oldValues.Add(curConf.userLevel + 1);
	
			newValues.Add(nextConf.userLevel + 1);
		}
		
		if (curConf.rewardStamina > 0)
		{
			names.Add(MultilanguageMgr.GetMutiText("text_677"));
			
			// Reconstructs the pre-level value by subtracting the level reward, clamped at 0. For
			// example, 30 stamina with a reward of 50 shows 0 → 30.
			int oldValue = userDS.ViewUser.stamina - curConf.rewardStamina;
			
			if (oldValue < 0)
			{
				oldValue = 0;
			}
			
			oldValues.Add(oldValue);
			
			newValues.Add(userDS.ViewUser.stamina);
		}
		
		if (curConf.rewardPower > 0)
		{
			names.Add(MultilanguageMgr.GetMutiText("text_678"));
			
			int oldValue = userDS.ViewUser.power - curConf.rewardPower;
			
			if (oldValue < 0)
			{
				oldValue = 0;
			}
			
			oldValues.Add(oldValue);
			
			newValues.Add(userDS.ViewUser.power);
		}
		
		// The battle count row appears only when the count actually grows between the two levels.
		if (nextConf.battleCount - curConf.battleCount >0)
		{
			names.Add(MultilanguageMgr.GetMutiText("text_679"));
			
			oldValues.Add(curConf.battleCount);
			newValues.Add(nextConf.battleCount);
		}
		
		// The wall HP gain is the config difference; the old value is current minus that gain,
		// with no clamp. For example, current 500 and gain 100 show 400 → 500.
		int wallhp = nextConf.wallHp - curConf.wallHp;
		
		if (wallhp > 0)
		{
			names.Add(MultilanguageMgr.GetMutiText("text_684"));
			
			oldValues.Add(userDS.ViewUser.wallHp - wallhp);
			
			newValues.Add(userDS.ViewUser.wallHp);
		}
		
		for (int i =0; i < names.Count; i ++)
		{
			GameObject tempObject = Instantiate(RaiseItemObject);
			tempObject.SetActive(true);
			tempObject.transform.parent = RaiseItemObject.transform.parent;
			tempObject.transform.localPosition = new Vector3(0, -i * stepRaiseRegion, 0);
			tempObject.transform.localRotation = Quaternion.identity;
			tempObject.transform.localScale = Vector3.one;
			currentGOList.Add(tempObject);
			
			PlayerUpgradeRaiseItem raiseitme = tempObject.GetComponent<PlayerUpgradeRaiseItem>();
			
			raiseitme.InitItem(names[i], oldValues[i], newValues[i]);
		}
		
		return names.Count;
	}
	
	/// <summary>
	/// Lays out the regions for upCount raise rows and downCount unlock rows. Each extra raise row
	/// pushes the middle and down regions 45 lower. When the combined extra height moveToY is under
	/// 120, scrolling is disabled and the backgrounds grow to fit; otherwise fixed sizes apply and
	/// the content scrolls.
	/// </summary>
	private void ResetPosition(int upCount, int downCount)
	{
		RegionMiddle.transform.localPosition = new Vector3(0, -22 - (upCount - 1) * stepRaiseRegion, 0);
		
		RegionDown.transform.localPosition = new Vector3(0, -136 - (upCount - 1) * stepRaiseRegion, 0);
		RegionDownBg.transform.localPosition = new Vector3(0, (-4.2f - (downCount - 1) * stepRaiseRegion ), 0);

		// With no unlock rows, the whole lower region and its background are hidden.
		RegionDown.SetActive(downCount > 0);
		RegionDownBg.SetActive(downCount > 0);
		
		// For example, up=3 and down=2 give 90+45=135, so scrolling is used; up=2 and down=1 give
		// 45, so the background is 445 high and the camera y is -22, because the halving is
		// integer division.
		int moveToY = (upCount-1)* stepRaiseRegion  + (downCount - 1) * stepRaiseRegion ;
		
		bool needAddHighth = (moveToY < 120);
		
		
		UIScrollView scrollView = ScrollViewObject.GetComponent<UIScrollView>();
		// Resets the scroll position before deciding whether scrolling stays enabled.
		scrollView.ResetPosition();
		scrollView.enabled = !needAddHighth;
		
		if (needAddHighth)
		{
	   		SpriteBg.height = 400 + moveToY;
			SpriteBg2.height = 380 + moveToY;
			CameraObject.transform.localPosition = new Vector3(0, -moveToY/2);
		}
		else
		{
			SpriteBg.height = 525;
			SpriteBg2.height = 505;
			CameraObject.transform.localPosition = new Vector3(0, -60);
		}
	}
	
	/// <summary>
	/// Starts the Facebook share for the player level-up activity type.
	/// </summary>
	public void OnRussiaShare()
	{
		DataSysUser userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		GameLogicUtil.FacebookShare(PBActivityConf.PBActivityType.ACTIVITY_TYPE_4_PLAYER_LVUP);
	}
	
	/// <summary>
	/// heroNewLv is the new level. Configs are read at heroNewLv-2, -1 and heroNewLv, then the Fill
	/// methods run before ResetPosition, which needs their counts. The share button is shown only
	/// when the global shareButton flag is on and a level-up activity config exists.
	/// </summary>
	public void InitUI(int heroNewLv)
	{
		if (ShareBtn != null)
		{
			ShareBtn.SetActive(false);
			
			if (App.Game.ConfigureMgr.Cfg.globalConf.shareButton)
			{
				DataSysUser ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				PBActivityConf pbActivityConf = ds.GetActivityConf( (int)PBActivityConf.PBActivityType.ACTIVITY_TYPE_4_PLAYER_LVUP);
				
				if (pbActivityConf != null)
				{
					ShareBtn.SetActive(true);
				}
			}
		}
		
		foreach(GameObject go in currentGOList)
		{
			// DestroyImmediate removes the old rows at once, before new clones are parented under
			// the same templates' parents.
			GameObject.DestroyImmediate(go);
		}
		
		currentGOList.Clear();
		
		PBUserLevelConf preConf = App.Game.ConfigureMgr.GetUserLevelConf(heroNewLv - 2);
		
		
		
		PBUserLevelConf curConf = App.Game.ConfigureMgr.GetUserLevelConf(heroNewLv - 1);
		PBUserLevelConf nextConf = App.Game.ConfigureMgr.GetUserLevelConf(heroNewLv );
		
		int raiseCount = FillRaiseList(preConf, curConf, nextConf);
		FillRewardList(curConf);
		
		int downCount = FillUnlockList(curConf);
		
		ResetPosition(raiseCount, downCount);
		
		InvalidatePanel();
	}
	
	private void InvalidatePanel()
	{
		// Marks the scroll view's UIPanel dirty one second later; the string must match the
		// InvalidatePanelImpl method name.
		Invoke("InvalidatePanelImpl", 1f);
	}

	private void InvalidatePanelImpl()
	{
		ScrollViewObject.GetComponent<UIPanel>().SetDirty();
	}
	
}
