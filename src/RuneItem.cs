/*
 * Shows one rune card with its name, icon and quality frame, the attribute rows at the player's
 * current quality, and the heroes tied to the rune, marking heroes the player lacks.
 * InitiateByData takes the rune id and reads the rune config along with the rune and user data
 * systems, then lays out stars by hero count. A click opens RuneInfomationFrame for the same id.
 * Awake copies most widget references from a sibling XDataRuneItem, while Start rebuilds HeroList
 * from that component's entries, so HeroList is filled only once Start has run.
 */
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections.Generic;

public class RuneItem : MonoBehaviour
{

	/// <summary>
	/// Five slots are expected, since InitiateByData walks indexes 0 to 4.
	/// </summary>
	public LotteryItem[] HeroList;
	
	public GameObject[] HeroUnActiceMask;
	
	public UILabel RuneName;
	public UISprite RuneIcon;
	public UISprite RuneIconBack;

	public UISprite[] AttIcons;
	public UILabel[] AttDesc;
	public UISprite RuneAcitveMask;
	
	public GameObject starParent;
	public GameObject star;
	
	private int currentRuneId;
	
	private List<GameObject> starObject = new List<GameObject>();
	
	private void InitiateByData(object data)
	{
		if (starObject.Count == 0)
		{
			for (int i = 0; i < 3; i++)
			{
				GameObject starObj = GameObject.Instantiate(star);
				starObj.SetActive(true);
				starObj.transform.parent = starParent.transform;
				starObj.transform.localPosition = Vector3.zero;
				starObj.transform.localScale = Vector3.one;
				starObject.Add(starObj);
			}
		}
		
		// data must be a boxed int; the id is kept so OnClick can open the same rune.
		currentRuneId = (int)data;
		
		config.PBHeroRuneConf runeConfig = App.Game.ConfigureMgr.GetRuneConf(currentRuneId);
		RuneName.text = MultilanguageMgr.GetMutiText(runeConfig.nameId);
		RuneIcon.spriteName = runeConfig.icon;

		DataSysRune runeSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
		DataSysUser userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser; 
		
		int quality = runeSys.GetCurrentRuneQuality(currentRuneId);
		
		// not gain
		if (-1 == quality)
		{
			// Unowned runes are shown at the first quality, so qualityConf[0] supplies their
			// values.
			quality = 0;
		}
		
		if (null != RuneIconBack)
		{
			RuneIconBack.spriteName = UIUtils.GetSpriteNameByQuality(quality + 1);
			RuneName.color = UIUtils.GetQualityColor(quality +1);
		}

		// An empty AttIcons array skips the attribute rows; when set, both arrays need five
		// entries, since the clearing loop runs up to index 4.
		if (AttIcons.Length > 0)
		{
			for (int i = 0; i < runeConfig.ability.Count; i++) 
			{
				config. PBAbilityType type = runeConfig.ability[i];
				int value = runeConfig.qualityConf[quality].values[i];
				config.PBAttributeConf attConfig = App.Game.ConfigureMgr.GetAttributeConf(runeConfig.ability[i]); 
				AttIcons[i].spriteName = attConfig.icon;
				string strAttDesc = MultilanguageMgr.GetMutiText(attConfig.nameId);
				
				string isPercent = "+";
				string strAttValue;
				if (DataSysUser.IsAbilityTypePercentageShow(type))
				{
					// Integer division, so a stored 250 shows as "2%".
					strAttValue = (value / 100).ToString() + "%";
				}
				else
				{
					strAttValue = value.ToString();
				}
				
				AttDesc[i].text = strAttDesc + isPercent + strAttValue;
			}
			
			for (int i = runeConfig.ability.Count; i < 5; i++)
			{
				// Rows past the rune's abilities are blanked; a two-ability rune, for example,
				// clears indexes 2, 3 and 4.
				AttIcons[i].spriteName = "null";
				AttDesc[i].text = string.Empty;
			}
		}
		
		bool isNeedActive = false;
		for (int i = 0; i < 5; i++)
		{
			if (i < runeConfig.heroId.Count)
			{
				int heroGid = runeConfig.heroId[i];
				HeroList[i].RefreshItemByGid(heroGid,0,0);
				HeroList[i].gameObject.SetActive(true);
				// A hero counts as owned when the user's hero list has an entry with the same gid;
				// one missing hero is enough to set isNeedActive.
				view.PBViewHero heroData = userSys.ViewUser.heroes.Find((e)=>{return e.gid == heroGid;});
				if (null == heroData)
				{
					isNeedActive = true;
				}
				
				if (HeroUnActiceMask.Length > 0)
				{
					HeroUnActiceMask[i].SetActive(null == heroData);
				}
			}
			else
			{
				// Slots past the rune's hero count are hidden.
				HeroList[i].gameObject.SetActive(false);
			}
		}
		
		if (null != RuneAcitveMask)
		{
			RuneAcitveMask.gameObject.SetActive(isNeedActive);
		}
		
		RefreshRuneStar(runeConfig.heroId.Count);

		this.gameObject.SetActive(false);
		this.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Same layout as the details panel but wider: two stars at plus and minus 20, three at plus
	/// and minus 30 and 0; other counts change nothing.
	/// </summary>
	private void RefreshRuneStar(int heroCount)
	{
		switch(heroCount)
		{
				case 2:
				starObject[0].SetActive(true);
				starObject[1].SetActive(false);
				starObject[2].SetActive(false);
				starObject[0].transform.localPosition = Vector3.zero;
				break;
				
				case 3:
				starObject[0].SetActive(true);
				starObject[1].SetActive(true);
				starObject[2].SetActive(false);
				starObject[0].transform.localPosition = 20 * Vector3.left;
				starObject[1].transform.localPosition = 20 * Vector3.right;
				break;
				
				case 5:
				starObject[0].SetActive(true);
				starObject[1].SetActive(true);
				starObject[2].SetActive(true);
				starObject[0].transform.localPosition = 30 * Vector3.left;
				starObject[1].transform.localPosition = 30 * Vector3.right;
				starObject[2].transform.localPosition = Vector3.zero;
				break;
		}
	}
	
	private void OnClick()
	{
		RuneInfomationFrame.Instance.ShowFrame(currentRuneId);
	}

private void Start()
{
var dataScript = GetComponent<XDataRuneItem>();
if (dataScript == null) {
return;
}
// Each non-null entry is replaced by the LotteryItem on its game object; null entries stay null in
// the new array.
HeroList = new LotteryItem[dataScript.HeroList.Length];
for (int i = 0; i < dataScript.HeroList.Length; i++ )
{
if (dataScript.HeroList[i] != null)
{
HeroList[i] = dataScript.HeroList[i].gameObject.GetComponent<LotteryItem>();
}
}
}

private void Awake()
{
var dataScript = GetComponent<XDataRuneItem>();
if (dataScript != null)
{
enabled = dataScript.enabled;
HeroUnActiceMask = dataScript.HeroUnActiceMask;
RuneName = dataScript.RuneName;
RuneIcon = dataScript.RuneIcon;
RuneIconBack = dataScript.RuneIconBack;
RuneAcitveMask = dataScript.RuneAcitveMask;
AttIcons = dataScript.AttIcons;
AttDesc = dataScript.AttDesc;
starParent = dataScript.starParent;
star = dataScript.star;
}
}
}
