/*
 * Fills a rune details panel from a "runeId,level" string. InitiateByData parses the pair and
 * looks up the rune config. It then sets the quality sprites, writes one line of attribute bonuses
 * for that level plus a hero text, and lays out stars by the rune's hero count. Awake copies the
 * widget references from a sibling XDataRuneInformationItem, so they are in place before
 * InitiateByData runs. The three star objects are cloned once and reused on later calls.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections.Generic;

public class RuneInformationItem : MonoBehaviour
{
	public UILabel RuneAttDesc;
	public UILabel RuneHeroDesc;
	public UISprite RuneIcon;
	public UISprite RuneIconBack;
	public UISprite RuneIconBackTex;
	public GameObject starParent;
	public GameObject star;
	
	
	private int currentRuneId;
	private int currentLevel;
	
	/// <summary>
	/// Holds the three clones of star made by the first InitiateByData call; RefreshRuneStar
	/// indexes 0 to 2 of it.
	/// </summary>
	private List<GameObject> starObject = new List<GameObject>();
	
	private void InitiateByData(object data)
	{
		string datastr = (string)data;
		string[] strarray = datastr.Split(',');
		// Input without exactly one comma, such as "12" or "12,1,3", is ignored and leaves the
		// panel as it was.
		if (strarray.Length != 2)
			return;
		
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
			
		currentRuneId = int.Parse(strarray[0]);
		currentLevel = int.Parse(strarray[1]);
		
		// The level is zero-based while the quality helpers take one higher, so level 0 gives
		// quality 1.
		RuneIconBack.spriteName = UIUtils.GetSpriteNameByQuality(currentLevel + 1);
		RuneIconBackTex.spriteName = UIUtils.GetBackgroundNameByQuality(currentLevel + 1);
		
		config.PBHeroRuneConf runeConfig = App.Game.ConfigureMgr.GetRuneConf(currentRuneId);
		RuneIcon.spriteName = runeConfig.icon;
		
		string showText = string.Empty;
		for (int i = 0; i < runeConfig.ability.Count; i++) {
			config. PBAbilityType type = runeConfig.ability[i];
			// The level also indexes qualityConf, and the ability's position i picks its value
			// within that entry.
			int value = runeConfig.qualityConf[currentLevel].values[i];
			config.PBAttributeConf attConfig = App.Game.ConfigureMgr.GetAttributeConf(runeConfig.ability[i]);
			showText += MultilanguageMgr.GetMutiText(attConfig.nameId) + "+";
			if (DataSysUser.IsAbilityTypePercentageShow(type))
			{
				// Integer division drops the remainder, so a stored 1550 shows as "15%".
				showText += (value/100) + "%";
			}
			else
			{
				showText += value;
			}
			showText += "  ";
		}
		
		RuneAttDesc.text = showText;
		
		if (currentLevel == 0)
		{
			RuneHeroDesc.text = string.Format(MultilanguageMgr.GetMutiText("text_1383"));
		}
		else
		{
			RuneHeroDesc.text = string.Format(MultilanguageMgr.GetMutiText("text_1384"), UIUtils.GetQualityColor16String(currentLevel + 1) + UIUtils.GetQualityColorName(currentLevel + 1));
		}
		
		RefreshRuneStar(runeConfig.heroId.Count);
		
		// Turning the object off and on again makes Unity run OnDisable and OnEnable on it and its
		// active children.
		this.gameObject.SetActive(false);
		this.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Counts 2, 3 and 5 show one, two or three stars centred on starParent; any other count leaves
	/// the stars as they were.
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
				starObject[0].transform.localPosition = 15 * Vector3.left;
				starObject[1].transform.localPosition = 15 * Vector3.right;
				break;
				
				case 5:
				starObject[0].SetActive(true);
				starObject[1].SetActive(true);
				starObject[2].SetActive(true);
				starObject[0].transform.localPosition = 25 * Vector3.left;
				starObject[1].transform.localPosition = 25 * Vector3.right;
				starObject[2].transform.localPosition = Vector3.zero;
				break;
		}
	}

private void Awake()
{
var dataScript = GetComponent<XDataRuneInformationItem>();
if (dataScript != null)
{
enabled = dataScript.enabled;
RuneAttDesc = dataScript.RuneAttDesc;
RuneHeroDesc = dataScript.RuneHeroDesc;
RuneIcon = dataScript.RuneIcon;
RuneIconBack = dataScript.RuneIconBack;
RuneIconBackTex = dataScript.RuneIconBackTex;
starParent = dataScript.starParent;
star = dataScript.star;
}
}
}
