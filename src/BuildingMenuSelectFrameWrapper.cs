/*
 * Holds seven building action buttons and switches their visibility. HideAllBtn turns every button
 * off and each Show method turns exactly one back on, so calling HideAllBtn before the chosen Show
 * methods yields a menu with just those buttons. No other state is kept.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using config;


public class BuildingMenuSelectFrameWrapper : MonoBehaviour {

    public GameObject TransformBtn;
    public GameObject UpgradeBtn;
    public GameObject SellBtn;
    public GameObject OtherBtn;
    public GameObject ProduceBtn;
    public GameObject SpeedUpUpgradeBtn;
    public GameObject SpeedUpProduceBtn;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Any unassigned button reference throws here, and the buttons after it stay unchanged.
    /// </summary>
    private void HideAllBtn()
    {
        TransformBtn.SetActive(false);
        UpgradeBtn.SetActive(false);
        SellBtn.SetActive(false);
        OtherBtn.SetActive(false);
        ProduceBtn.SetActive(false);
        SpeedUpUpgradeBtn.SetActive(false);
        SpeedUpProduceBtn.SetActive(false);
    }

    private void ShowTransformBtn()
    {
        TransformBtn.SetActive(true);
    }

    private void ShowUpgradeBtn()
    {
        UpgradeBtn.SetActive(true);
    }

    private void ShowSellBtn()
    {
        SellBtn.SetActive(true);
    }

    private void ShowOtherBtn()
    {
        OtherBtn.SetActive(true);
    }

    private void ShowProduceBtn()
    {
        ProduceBtn.SetActive(true);
    }

    private void ShowSpeedUpUpgradeBtn()
    {
        SpeedUpUpgradeBtn.SetActive(true);
    }

    private void ShowSpeedUpProduceBtn()
    {
        SpeedUpProduceBtn.SetActive(true);
    }
}
