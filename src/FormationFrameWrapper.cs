/*
 * Lists saved formations in a grid for the battle screen. InitUI removes the old items, then loads
 * slots 1 to 8 in order and stops at the first empty slot, so only saved formations that run
 * unbroken from slot 1 are listed. In open type 0 it adds one blank item for the next free slot
 * and uses one title text; any other type uses a different title text. AutoFormation hands off to
 * the active Battle3DState.
 */
using UnityEngine;
using rpc;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;

public class FormationFrameWrapper : MonoBehaviour 
{
	public GameObject Grid;
	public GameObject FormationItem;
	public GameObject AutoButton;
	
	public UILabel	TitleText1;
	public UILabel	TitleText2;
	
	void InitUI()
	{
		Radical.DeactivateChildren(Grid.transform);
		NGUITools.DestroyChildren(Grid.transform);
		
		int FormationNum = 0;
		
		for(int i=1; i<=8; i++)
		{
			DataSysFormantion DataSysFormation = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION) as DataSysFormantion;
			PBViewLayout FormationData = DataSysFormation.LoadFormation(i);
			// A null slot ends the loop, so FormationNum counts only the unbroken run. With slots
			// 1 to 3 and slot 5 filled, only three items appear.
			if(FormationData != null)
			{
				GameObject FormationItemObject = Instantiate(FormationItem) ;
				FormationItemObject.SetActive(true);
				FormationItemObject.transform.parent = Grid.transform;
				FormationItemObject.transform.localPosition = Vector3.zero;
				FormationItemObject.transform.localScale = Vector3.one;
				FormationItemObject.GetComponent<FormationItem>().Refresh(FormationFrame.OpenType, i, FormationData.name);
			}
			else
			{
				break;
			}
			
			FormationNum++;
		}
		
		if(FormationFrame.OpenType == 0)
		{
			//empty formation slot	
			if(FormationNum < 8)
			{
				GameObject FormationItemObject = Instantiate(FormationItem) ;
				FormationItemObject.SetActive(true);
				FormationItemObject.transform.parent = Grid.transform;
				FormationItemObject.transform.localPosition = Vector3.zero;
				FormationItemObject.transform.localScale = Vector3.one;
				// The blank item gets type -1 and the next slot number. With three saved
				// formations it is slot 4; with all eight saved, no blank item is added.
				FormationItemObject.GetComponent<FormationItem>().Refresh(-1, FormationNum + 1, string.Empty);
			}
			
			TitleText1.text = MultilanguageMgr.GetMutiText("text_49");
			TitleText2.text = MultilanguageMgr.GetMutiText("text_49");
		}
		else
		{
			TitleText1.text = MultilanguageMgr.GetMutiText("text_50");
			TitleText2.text = MultilanguageMgr.GetMutiText("text_50");
		}
	
		Grid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void AutoFormation()
	{
		Battle3DState tState = App.Game.GameStateMgr.ActiveState as Battle3DState;
		tState.AutoFormation();
	}

	void Awake() 
	{
		XDataFormationFrameWrapper tXData = GetComponent<XDataFormationFrameWrapper>();
		if (tXData != null)
		{
			this.enabled = tXData.enabled;
			Grid = tXData.Grid;
			FormationItem = tXData.FormationItem;
			AutoButton = tXData.AutoButton;
			TitleText1 = tXData.TitleText1;
			TitleText2 = tXData.TitleText2;
		}
	}	
}
