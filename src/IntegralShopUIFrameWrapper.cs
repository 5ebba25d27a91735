/*
 * Shows the shop's activity rules, taken from IntegralShopUIFrame.Instance, in a scrolling
 * infinite list. Both refresh methods copy the rules into an ArrayList and hand it to an
 * InfiniteListPopulator along with a start index. The populator is added to GridGo's parent on
 * first use and reused afterwards. Awake takes GridGo and ShopItem from an
 * XDataIntegralShopUIFrameWrapper on the same object when one is present.
 */
using System.Collections;
using view;
using UnityEngine;
using App = LittleEmpire2.App;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
public class IntegralShopUIFrameWrapper : MonoBehaviour 
{
	public GameObject GridGo;
	public GameObject ShopItem;

	/// <summary>
	/// Created lazily, so repeated refreshes reuse one component instead of adding another each
	/// time.
	/// </summary>
	LittleEmpire2.Base.InfiniteList.InfiniteListPopulator populator;

	void Start() 
	{
	}

	private void RefreshUI()
	{
		ArrayList il = new ArrayList();
		for(int i = 0; i < LittleEmpire2.GameLogic.UI.IntegralShopUIFrame.Instance.rules.Count; i++)
		{
			il.Add(LittleEmpire2.GameLogic.UI.IntegralShopUIFrame.Instance.rules[i]);
		}

		if(null == populator)
		{
			populator = 
				GridGo.transform.parent.gameObject.AddComponent<
					LittleEmpire2.Base.InfiniteList.
					InfiniteListPopulator>();
		}
		populator.InitTableView(il, 0);
	}
	
	/// <summary>
	/// The start index is the position of the first rule whose id matches. Example: ids 5, 7, 9
	/// with id 7 give index 1. If no rule matches, index ends equal to the rule count.
	/// </summary>
	private void RefreshByStartRule(int id)
	{
		int index = 0;
		bool beFind = false;
		ArrayList il = new ArrayList();
		for(int i = 0; i < LittleEmpire2.GameLogic.UI.IntegralShopUIFrame.Instance.rules.Count; i++)
		{
			userconfigs.PBActivityRuleConf rule = LittleEmpire2.GameLogic.UI.IntegralShopUIFrame.Instance.rules[i];
			il.Add(rule);
			if(!beFind)
			{
				if(rule.id == id)
				{
					beFind = true;
				}
				else
				{
					index++;
				}
			}
		}
		
		if(null == populator)
		{
			populator = 
				GridGo.transform.parent.gameObject.AddComponent<
					LittleEmpire2.Base.InfiniteList.
					InfiniteListPopulator>();
		}
		populator.InitTableView(il, index);
	}

	/// <summary>
	/// Hides this frame through the GUI frame manager.
	/// </summary>
	public void OnClose()
	{
		App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.IntegralShopUIFrame, false);
	}
	void Awake() 
	{
		XDataIntegralShopUIFrameWrapper TmpBaseType = GetComponent<XDataIntegralShopUIFrameWrapper>();
		if(TmpBaseType != null)
		{
			enabled = TmpBaseType.enabled;
			GridGo = TmpBaseType.GridGo;
			ShopItem = TmpBaseType.ShopItem;
		}
	}
}
