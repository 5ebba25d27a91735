using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using view;
using rpc;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LBE;
#if SOCIAL_LIBRARY_DEFINED
using SocialLib;
#endif
using LittleEmpire2;

public class ResourceRobFrameWrapper : MonoBehaviour {

    public Dictionary<long, GameObject> Objs = new Dictionary<long, GameObject>();
    public GameObject RobGrid;
    public GameObject RobItem;
    public GameObject RefreshBtn;
    public bool FirstRefresh = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

    private void ClearRobList()
    {
        if (Objs.Count == 0)
        {
            return;
        }
        foreach (GameObject obj in Objs.Values)
        {
            UnityEngine.Object.Destroy(obj);
        }
        Objs.Clear();
    }

    private void InitRob()
    {
        RefreshBtn.SetActive(true);

        ClearRobList();

        DataSysWarrior dataSysWarrior = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        foreach (PBViewUserSimple user in dataSysWarrior.CageOppo)
        {
            AddRobItem(user);
        }

        this.RobGrid.GetComponent<UIGrid>().repositionNow = true;

        InvalidatePanel();
    }

    private void InitEnemy()
    {
        if (FirstRefresh)
        {
            FirstRefresh = false;
            OnGetEnemy();
        }
        else
        {
            RefreshBtn.SetActive(false);
            ClearRobList();

            DataSysWarrior dataSysWarrior = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            foreach (PBViewUserSimple user in dataSysWarrior.CageEnemy)
            {
                AddEnemyItem(user);
            }

            this.RobGrid.GetComponent<UIGrid>().repositionNow = true;
            InvalidatePanel();
        }
    }

    private void InvalidatePanel()
    {
        Invoke("InvalidatePanelImpl", 0.1f);
    }

    private void InvalidatePanelImpl()
    {
        RobGrid.transform.parent.gameObject.GetComponent<UIPanel>().SetDirty();
    }

    private void AddRobItem(PBViewUserSimple User)
    {
        GameObject item = UnityEngine.Object.Instantiate(RobItem);
        item.SetActive(true);
        item.transform.parent = RobGrid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.SendMessage("InitRobItem", User);
        Objs.Add(User.id, item);
    }

    private void AddEnemyItem(PBViewUserSimple User)
    {
        GameObject item = UnityEngine.Object.Instantiate(RobItem);
        item.SetActive(true);
        item.transform.parent = RobGrid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.SendMessage("InitEnemyItem", User);
        Objs.Add(User.id, item);
    }

    private void OnGetEnemy()
    {
        HttpCityDefenseSender.SendCageGetEnemyMessage(
            delegate (PBBaseMessage req, PBBaseMessage msg)
            {
                if (msg != null)
                {
                    PBCageGetEnemy res = msg.cageGetEnemy;
                    if (res.commonResponse.success)
                    {
                        DataSysWarrior dataSysWarrior = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                        dataSysWarrior.CageEnemy.Clear();
                        dataSysWarrior.CageEnemy.AddRange(res.response.enemy);
                        InitEnemy();
                    }
                }


            }
            );
    }

    public void OnRefreshOppo()
    {
        HttpCityDefenseSender.SendCageRefreshOpponentMessage(
            delegate (PBBaseMessage req, PBBaseMessage msg)
            {
                if (msg != null)
                {
                    PBCageRefreshOpponent res = msg.cageRefreshOpponent;
                    if (res.commonResponse.success)
                    {
                        DataSysWarrior dataSysWarrior = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                        dataSysWarrior.CageOppo.Clear();
                        dataSysWarrior.CageOppo.AddRange(res.response.users);
                        InitRob();

                        RefreshBtn.GetComponent<UIButton>().enabled = false;
                        RefreshBtn.GetComponentInChildren<UISprite>().color = Color.gray;
                        Invoke("ShowRefreshBtn", 5f);
                    }
                }
            }
            );
    }

    void ShowRefreshBtn()
    {
        RefreshBtn.GetComponent<UIButton>().enabled = true;
        RefreshBtn.GetComponentInChildren<UISprite>().color = Color.white;
    }

    void OnCloseCityAtk()
    {
        LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ResourceRobFrame, false);
    }

    void Awake()
    {
        this.FirstRefresh = true;
        XDataResourceRobFrameWrapper xData =
             this.gameObject.GetComponent<XDataResourceRobFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            RobGrid = xData.RobGrid;
            RobItem = xData.RobItem;
            RefreshBtn = xData.RefreshBtn;
        }
    }
}
