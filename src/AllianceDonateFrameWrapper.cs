/*
 * Runs a donation panel for gold or mojo. The two Open methods set currentType, and MaxMyDonate
 * reads it to choose which balance from the user data goes into the Number label. The amount
 * exists only as that label's text and is parsed back with int.Parse wherever it is needed.
 * SetContent fills the three balance labels from the values passed in.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

public class AllianceDonateFrameWrapper : MonoBehaviour
{
	public GameObject ConfirmPanel;

	public GameObject Number;

	public GameObject CurGold;

	public GameObject CurMojo;

	public GameObject CurDonate;

	/// <summary>
	/// Starts as gold, so MaxMyDonate fills in the gold balance until OpenConfirmPanelByMojo is
	/// called.
	/// </summary>
	private int currentType = (int)GlobalType.Gold;

	private void Start()
	{
		// Starting amount, which AddMoreRes doubles from.
		Number.GetComponent<UILabel>().text = "1000";
	}

	private void Update()
	{
	}

	public void CloseConfirmPanel()
	{
		ConfirmPanel.SetActive(false);
	}

	public void Donate()
	{
		int amount = int.Parse(Number.GetComponent<UILabel>().text);
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
	}

	public void MaxMyDonate()
	{
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// Any other currentType leaves the label unchanged.
		if (currentType == (int)GlobalType.Mojo)
		{
			Number.GetComponent<UILabel>().text = dataSysUser.ViewUser.mojo.ToString();
		}
		else if (currentType == (int)GlobalType.Gold)
		{
			Number.GetComponent<UILabel>().text = dataSysUser.ViewUser.gold.ToString();
		}
	}

	public void OpenConfirmPanelByGold()
	{
		currentType = (int)GlobalType.Gold;
		ConfirmPanel.SetActive(true);
	}

	public void OpenConfirmPanelByMojo()
	{
		currentType = (int)GlobalType.Mojo;
		ConfirmPanel.SetActive(true);
	}

	private void InitUI()
	{
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		ConfirmPanel.SetActive(false);
	}

	public void SetContent(int gold, int mojo, int donate)
	{
		CurGold.GetComponent<UILabel>().text = gold.ToString();
		CurMojo.GetComponent<UILabel>().text = mojo.ToString();
		CurDonate.GetComponent<UILabel>().text = donate.ToString();
	}

	public void AddMoreRes()
	{
		int amount = int.Parse(Number.GetComponent<UILabel>().text);
		// Doubles the amount: 1000 becomes 2000, then 4000. int.Parse throws if the label text is
		// not a whole number.
		amount += amount;
		Number.GetComponent<UILabel>().text = amount.ToString();
	}

	private void Awake()
	{
		XDataAllianceDonateFrameWrapper xData = GetComponent<XDataAllianceDonateFrameWrapper>();
		if (xData != null)
		{
			base.enabled = xData.enabled;
			ConfirmPanel = xData.ConfirmPanel;
			Number = xData.Number;
			CurGold = xData.CurGold;
			CurMojo = xData.CurMojo;
			CurDonate = xData.CurDonate;
		}
	}
}
