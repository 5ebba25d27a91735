/*
 * Fills the warrior-return panel from CrusadeWarriorReturnFrame.Instance. One grid lists the
 * soldiers that came back and another lists the soldiers converted to gold. The gold total and the
 * empty-list notices are toggled to match. Awake copies the grid, label and template references
 * from a sibling XData component. InitUI then clones TempWarriorItem for each entry and hands the
 * clone a BattleResultInfo.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.UnityEx;

public class CrusadeWarriorReturnFrameWrapper : UnityEngine.MonoBehaviour
{
    public  UIGrid          BackWarriorsGrid;
    public  UIGrid          ToGoldWarriorsGrid;

    public UILabel GoldNum;
    public UnityEngine.GameObject NoReturnSoldiersDesc;
    public UnityEngine.GameObject NosoldSoldiersDesc;
    public UnityEngine.GameObject SecondTitle;

    public UnityEngine.GameObject TempWarriorItem;
    public UILabel MainDesc;

    private void InitUI()
    {
        // returnSoldiers is a flat list of pairs, id then count, so the loop steps by 2. For
        // example, [101, 5, 102, 3] yields two items: id 101 × 5 and id 102 × 3.
        for (int i = 0; i < CrusadeWarriorReturnFrame.Instance.returnSoldiers.Count; i += 2)
        {
            var item = UnityEngine.GameObject.Instantiate(TempWarriorItem);
            item.SetActive(true);
            item.transform.parent = this.BackWarriorsGrid.transform;
            item.transform.ResetLocalTRS();

            var info = new BattleResultInfo();
            info.Gid = CrusadeWarriorReturnFrame.Instance.returnSoldiers[i];
            info.Num = CrusadeWarriorReturnFrame.Instance.returnSoldiers[i + 1];

            item.GetComponent<BattleResultItem>().InitResultInfo(info);
        }
        this.BackWarriorsGrid.repositionNow = true;

        for (int i = 0; i < CrusadeWarriorReturnFrame.Instance.soldSoldiers.Count; i += 2)
        {
            var item = UnityEngine.GameObject.Instantiate(TempWarriorItem);
            item.SetActive(true);
            item.transform.parent = this.ToGoldWarriorsGrid.transform;
            item.transform.ResetLocalTRS();
            // Sold entries reuse the same template but switch on its "gold" child to mark them as
            // converted.
            item.transform.FindChild("gold").gameObject.SetActive(true);

            var info = new BattleResultInfo();
            info.Gid = CrusadeWarriorReturnFrame.Instance.soldSoldiers[i];
            info.Num = CrusadeWarriorReturnFrame.Instance.soldSoldiers[i + 1];

            item.GetComponent<BattleResultItem>().InitResultInfo(info);
        }
        this.ToGoldWarriorsGrid.repositionNow = true;

        // The second title and the gold amount appear only when there is a sold reward. The amount
        // is the count of the first reward, and "0" is set when there is none.
        this.SecondTitle.SetActive(CrusadeWarriorReturnFrame.Instance.soldRewards.Count > 0);

        this.GoldNum.gameObject.SetActive(CrusadeWarriorReturnFrame.Instance.soldRewards.Count > 0);
        this.GoldNum.text = CrusadeWarriorReturnFrame.Instance.soldRewards.Count == 0 ? "0" : CrusadeWarriorReturnFrame.Instance.soldRewards[0].count.ToString();
        // Each empty-list notice appears only when its list has no entries.
        this.NoReturnSoldiersDesc.SetActive(CrusadeWarriorReturnFrame.Instance.returnSoldiers.Count == 0);
        this.NosoldSoldiersDesc.SetActive(CrusadeWarriorReturnFrame.Instance.soldSoldiers.Count == 0);
    }

	void Awake()
	{
		XDataCrusadeWarriorReturnFrameWrapper CD = this.GetComponent<XDataCrusadeWarriorReturnFrameWrapper>();
		
		if(CD != null)
		{
			this.enabled = CD.enabled;   
			
		    BackWarriorsGrid = CD.BackWarriorsGrid;
		    ToGoldWarriorsGrid = CD.ToGoldWarriorsGrid;
		    GoldNum = CD.GoldNum;
		    NoReturnSoldiersDesc = CD.NoReturnSoldiersDesc;
		    NosoldSoldiersDesc = CD.NosoldSoldiersDesc;
		    SecondTitle = CD.SecondTitle;
		    TempWarriorItem = CD.TempWarriorItem;
		    MainDesc = CD.MainDesc;
		}
	}
}
