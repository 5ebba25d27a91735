/*
 * Shows a popup of reward items in a grid that is rebuilt each time SetData passes a new reward
 * list. SetData copies the rewards and calls RefreshUI. RefreshUI clones the RewardItem template
 * once per reward and may append the secret object as an extra cell. It then sizes the background,
 * panel offset and scrolling from the number of rows, and centres a short single row. The
 * ShowSecret, SetShowNum and SetShowNumZero flags are read only inside RefreshUI, so they must be
 * set before SetData to take effect. The title setters write their labels directly.
 */
using UnityEngine;
using config;
using System.Collections.Generic;
using view;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class ReceiveRewardFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Largest number of extra rows, beyond the first, that the popup grows to show; more rows than
    /// that turn on scrolling instead.
    /// </summary>
    private const int MaxRowCount = 3;
    public UILabel LabelTitle;
    public UILabel LabelExtraTitle;
    public UIGrid Grid;
    public ChestRewardItem RewardItem;
    public UISprite BgSprite;
    public GameObject PanelContent;
    public Transform ItemGroupTrans;
    public GameObject SecretObj;

	bool showSecret = false;
	bool showNumZero = false;
	
    XDataReceiveRewardFrameWrapper baseType;
    private List<PBViewReward> rewards = new List<PBViewReward>();
    /// <summary>
    /// Filled in Awake from ItemGroupTrans's starting x, and used as the base x when RefreshUI
    /// recentres the item group.
    /// </summary>
    float initGroupX = -1;
	private bool showNum = true;
    void Awake()
    {
        baseType = gameObject.GetComponent<XDataReceiveRewardFrameWrapper>();
		if(baseType != null)
		{
			enabled = baseType.enabled;
			LabelTitle = baseType.LabelTitle;
			Grid = baseType.Grid;
			if(baseType.RewardItem != null)
			{
				RewardItem = baseType.RewardItem.gameObject.GetComponent<ChestRewardItem>();
				if(RewardItem == null)
				{
					RewardItem = baseType.RewardItem.gameObject.AddComponent<ChestRewardItem>();
				}
			}
			SecretObj = baseType.SecretObj;
			BgSprite = baseType.BgSprite;
			PanelContent = baseType.PanelContent;
			ItemGroupTrans = baseType.ItemGroupTrans;
			LabelExtraTitle = baseType.LabelExtraTitle;
		}
        initGroupX = ItemGroupTrans.transform.localPosition.x;
    }

    void Start()
    {

    }

    void RefreshUI()
    { 
        // Takes the secret object out of the grid before the grid is cleared, so it is not among
        // the children removed and can be parented back below.
        if (SecretObj != null && SecretObj.transform.parent == Grid.transform)
        {
            SecretObj.SetActive(false);
            SecretObj.transform.parent = Grid.transform.parent;
        }
        Grid.gameObject.RemoveAllChildren();
        int count = rewards.Count;
        for (int i = 0; i < rewards.Count; ++i)
		{
			GameObject obj = GameObject.Instantiate(RewardItem.gameObject);
			obj.SetActive(true);
			obj.transform.parent = Grid.transform;
			obj.transform.ResetLocalTRS();
            ChestRewardItem item = obj.GetComponent<ChestRewardItem>();
            // Each cell gets the per-item flags and the current ViewType of the
            // ReceiveRewardFrame. showNum only toggles the count label's visibility after SetData
            // has run.
            item.SetData(rewards[i], ReceiveRewardFrame.Instance.ShowSelfHeros, showNumZero);

            ReceiveRewardFrame _frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
            item.ViewType = _frame.ViewType;

            item.CountLabel.gameObject.SetActive(showNum);
        }

        if (showSecret)
        {
            // The secret object takes a grid cell, so it counts toward the row and centring maths.
            count++;
            SecretObj.SetActive(true);
            SecretObj.transform.parent = Grid.transform;
            SecretObj.transform.ResetLocalTRS();
        }
        Grid.repositionNow = true;

		// This counts rows beyond the first. For example, with maxPerLine 5 and 12 cells, (12-1)/5
		// = 2, which is three rows, and rowCount = min(2, 3) = 2. With 0 cells, -1/5 truncates to
		// 0. Scrolling and the drag collider turn on only when totalRowCount exceeds 3, that is,
		// at more than four rows.
		int totalRowCount = (count-1) / Grid.maxPerLine;
        int rowCount = Mathf.Min(totalRowCount,MaxRowCount);
        Logger.LogYellow("ReceiveRewardFrame TotalRowCount: " + totalRowCount + ", rowCount: " + rowCount);
			Grid.transform.parent.parent.GetComponent<UIScrollView>().enabled = baseType.DragAreaCollider.enabled = 
                totalRowCount > rowCount;

        // The content is raised by half the height of the extra rows, which keeps it centred as
        // the background below grows by cellHeight per extra row on top of a 200-unit base.
        PanelContent.transform.localPosition = new Vector3(PanelContent.transform.localPosition.x, rowCount * Grid.cellHeight * 0.5F, PanelContent.transform.localPosition.z);

        BgSprite.height = 200 + (int)(Grid.cellHeight * rowCount);
        BgSprite.MarkAsChanged();
        if (count >= Grid.maxPerLine)
        {
            ItemGroupTrans.localPosition = new Vector3(initGroupX, ItemGroupTrans.transform.localPosition.y, ItemGroupTrans.transform.localPosition.z);
        }
        else
        {
            // A row shorter than maxPerLine is shifted right by half the width of its empty cells.
            // For example, with maxPerLine 5, 3 cells and cellWidth 100, it moves (5-3)*100*0.5 =
            // 100 from initGroupX.
            ItemGroupTrans.localPosition = new Vector3(initGroupX + (Grid.maxPerLine - count) * Grid.cellWidth * 0.5f, ItemGroupTrans.transform.localPosition.y, ItemGroupTrans.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Picks a localised title key from the frame's ViewType; any type not listed gets the default
    /// key.
    /// </summary>
    public void SetTitle()
    {
        ReceiveRewardFrame _frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
        switch (_frame.ViewType)
        {
            case (int)ReceiveRewardFrame.VIEW_TYPE.ARENA:
                LabelTitle.text = MultilanguageMgr.GetMutiText("text_751");
                break;
            case (int)ReceiveRewardFrame.VIEW_TYPE.TASK:
                LabelTitle.text = MultilanguageMgr.GetMutiText("text_1025");
                break;
            case (int)ReceiveRewardFrame.VIEW_TYPE.EXPEDITIONRESULT:
                LabelTitle.text = MultilanguageMgr.GetMutiText("text_1408");
                break;
            case (int)ReceiveRewardFrame.VIEW_TYPE.REGENERATE_SOUL:
                LabelTitle.text = MultilanguageMgr.GetMutiText("text_1916");
                break;
            default:
                LabelTitle.text = MultilanguageMgr.GetMutiText("text_570");
                break;
        }
    }

    public void SetCustomTitle(string Title)
    {
        LabelTitle.text = Title;
    }

    public void SetExtraTitle(string ExtraTitle)
    {
        LabelExtraTitle.gameObject.SetActive(true);
        LabelExtraTitle.text = ExtraTitle;
    }

    public void ShowSecret(bool sec)
    {
        showSecret = sec;
    }

    public void SetShowNum(bool show)
    {
        showNum = show;
    }

	public void SetShowNumZero(bool showZero)
	{
		showNumZero = showZero;
	}

    /// <summary>
    /// The list is copied rather than kept, so later changes to the caller's list do not affect the
    /// display. Null yields an empty grid, which can still show the secret cell.
    /// </summary>
    public void SetData(List<PBViewReward> rewards)
    {
        this.rewards.Clear();
        if(rewards != null)
            this.rewards.AddRange(rewards);
        RefreshUI();
    }
}
