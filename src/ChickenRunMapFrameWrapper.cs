/*
 * Draws a chicken run on the map and drives it each frame. ChickenRunMapFrame.Instance.OpenModel
 * picks the mode: 0 lets the player pick one of three paths and then shows the player's runner and
 * helper runners, and 1 sends loot searches on a chosen path. RefreshUI caches the path points as
 * vectors and, when a run view exists, rebuilds the runners through ShowMyChickenInfos,
 * PutMyChicken, PutFriendChicken and CreateEvent, which fill the shared chickens list. Update
 * moves each listed runner by real time elapsed, marks those past their end and removes them, and
 * closes the run frames once the list is empty.
 */
using System;
using System.Collections.Generic;
using rpc;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf.Extension;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using config;

public class ChickenRunMapFrameWrapper : MonoBehaviour
{
    //path
    public Transform[]  Path_Up;
    public Transform[]  Path_Middle;
    public Transform[]  Path_Down;

    //mark
    public GameObject PowerArrow_Root;//path selector
    public GameObject AttackHint_Root;//loot path selected
    public GameObject MapRoot;
    public GameObject EventTemplate;

    /// <summary>
    /// Local positions copied once from the path transforms by RefreshUI; CreateEvent places event
    /// markers with them, so RefreshUI has to have run before any event is created. All three
    /// arrays are sized from Path_Up, so the three paths are expected to have the same number of
    /// points.
    /// </summary>
    public Vector3[] V3Path_Up;
    public Vector3[] V3Path_Middle;
    public Vector3[] V3Path_Down;

    public UILabel PathDesc;
    public UILabel OpenTimeDesc;
    public UILabel LeftLootCount;

    /// <summary>
    /// Runners currently on the map; ShowMyChickenInfos refills it, UpdateChickenPosition marks
    /// entries finished and CheckFinishedChickens removes them.
    /// </summary>
    List<ChickenData> chickens = new List<ChickenData>();

    /// <summary>
    /// Handles a tap on path 0, 1 or 2. In mode 1 it sends a loot search when looting is open and
    /// otherwise shows the loot window; in mode 0 it asks to confirm a start when no run exists,
    /// shows the path's buff when one does, and shows the prepare window when the run is closed.
    /// </summary>
    private void SelectRode(int path)
    {
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        if (ChickenRunMapFrame.Instance.OpenModel == 1)
        {
            if (data.IsLootOpen)
            {
                HttpChickenRunSender.SendChickenRunLootSearch(path);
            }
            else
            {
                // Builds the loot window as start and end hour:minute in local time from the
                // server timestamps and fills it into the text_1710 template.
                string dateStr = SysUtil.ServerLongToDateTime(data.LootStartTime).ToLocalTime().Hour.ToString()
                    + ":" + SysUtil.ServerLongToDateTime(data.LootStartTime).ToLocalTime().Minute.ToString()
                    + " - " + SysUtil.ServerLongToDateTime(data.LootEndTime).ToLocalTime().Hour.ToString()
                    + ":" + SysUtil.ServerLongToDateTime(data.LootEndTime).ToLocalTime().Minute.ToString();
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1710"), dateStr), 0.0f);
            }
        }
        else if (ChickenRunMapFrame.Instance.OpenModel == 0)
        {
            if (data.IsRunOpen)
            {
                if (data.RunningView == null)
                {
                    //choose path and call back
                    string pathStr = string.Empty;
                    // Each path index has its own prompt text; any other value leaves the prompt
                    // empty but still opens the dialog.
                    switch(path)
                    {
                        case 0:
                            pathStr = MultilanguageMgr.GetMutiText("text_1660");
                            break;
                        case 1:
                            pathStr = MultilanguageMgr.GetMutiText("text_1659");
                            break;
                        case 2:
                            pathStr = MultilanguageMgr.GetMutiText("text_1661");
                            break;
                        default:
                            break;
                    }
                    // The confirm callback records the chosen path before sending the start, so
                    // StartRun can resend it later; both callbacks close the dialog.
                    UICommon.ShowCommonDlg(pathStr, false, string.Empty, string.Empty, string.Empty, string.Empty, MultilanguageMgr.GetMutiText("text_13"), MultilanguageMgr.GetMutiText("text_98"), string.Empty, null, () =>
                    {
                        data.CurrentChoosePath = path;
                        HttpChickenRunSender.SendChickenRunStart(path);
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);

                    }, () =>
                    {
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);   
                    });
                }
                else
                {
                    //small hint of rode
                    int skillId = data.RunningView.pathBuffInfo[path * 2];
                    // pathBuffInfo holds flat skill id and level pairs, two entries per path: path
                    // 2 reads indices 4 and 5.
                    int skillLv = data.RunningView.pathBuffInfo[path * 2 + 1];
                    PBSkillConf conf = App.Game.ConfigureMgr.GetSkillConf(skillId);
                    UICommon.ShowToast(conf.GetDescription(skillLv), 0.0f);
                }
            }
            else
            {
                // {0:D2} pads each part to two digits, so a window from 9:05 to 18:30 shows as
                // 09:05 - 18:30.
                string dateStr = string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.startTime).ToLocalTime().Hour)
                    + ":" + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.startTime).ToLocalTime().Minute)
                    + " - " + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.endTime).ToLocalTime().Hour)
                    + ":" + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.endTime).ToLocalTime().Minute);
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1710"), dateStr), 0.0f);
            }
        }
    }
    private void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenRunMapFrame);
    }
    private void ShowDescInfo()
    {
        // Turns literal backslash-n sequences in the text into real line breaks before showing it.
        string infoText = MultilanguageMgr.GetMutiText("text_1718").Replace(@"\n", "\n");
        DescriptionDialogFrame.Instance.ShowDescriptionDialog(infoText, string.Empty);
    }
    private void ShowMyArmys()
    {
        //show all
        HttpChickenRunSender.SendPBChickenRunHelpViewMessage();
    }
    /// <summary>
    /// Resends a start for the path stored by SelectRode's confirm callback.
    /// </summary>
    private void StartRun()
    { 
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        HttpChickenRunSender.SendChickenRunStart(data.CurrentChoosePath);
    }


    private void RefreshUI()
    {
        // Vector copies are made only on the first refresh, while the arrays are still null; later
        // refreshes reuse them even if the transforms have moved.
        if (V3Path_Up == null)
        {
            V3Path_Up = new Vector3[Path_Up.Length];
            V3Path_Middle = new Vector3[Path_Up.Length];
            V3Path_Down = new Vector3[Path_Up.Length];
            for (int i = 0; i < Path_Up.Length; i++ )
            {
                V3Path_Up[i] = Path_Up[i].localPosition;
                V3Path_Middle[i] = Path_Middle[i].localPosition;
                V3Path_Down[i] = Path_Down[i].localPosition;
            }
        }

        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // Mode 0: with a run view the runners are rebuilt and both markers hidden, otherwise the
        // path selector is shown; the loot counter is blank in this mode.
        if (ChickenRunMapFrame.Instance.OpenModel == 0)
        { 
            if (data.RunningView != null)
            {
                ShowMyChickenInfos();
                PowerArrow_Root.SetActive(false);
                AttackHint_Root.SetActive(false);
                PathDesc.text = string.Empty;
            }
            else
            {
                EnableArrows(true);
                PathDesc.text = MultilanguageMgr.GetMutiText("text_1692");
            }
            LeftLootCount.text = string.Empty;  
        }
        else if (ChickenRunMapFrame.Instance.OpenModel == 1)
        {
            // Mode 1 shows how many attacks remain and switches to the loot hint instead of the
            // path selector.
            LeftLootCount.text = string.Format(MultilanguageMgr.GetMutiText("text_1709"), data.RemainAttackCount.ToString());
            PathDesc.text = MultilanguageMgr.GetMutiText("text_1693");
            EnableArrows(false);
        }
    }

    /// <summary>
    /// Shows exactly one of the two marker roots: the path selector when enable is true, the loot
    /// hint otherwise.
    /// </summary>
    void EnableArrows(bool enable)
    {
        PowerArrow_Root.SetActive(enable);
        AttackHint_Root.SetActive(!enable);
    }

    void ShowMyChickenInfos()
    {
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // What an earlier refresh put on the map (runners, their icons and the raid events) goes
        // before the run is put on it again.
        foreach (var chick in chickens)
        {
            GameObject.Destroy(chick.ChickenModel);
        }
        chickens.Clear();
        // Runner icons are built from EventTemplate as well, so this loop removes them together
        // with the event markers; GetComponentsInChildren without includeInactive finds only
        // active objects.
        foreach (ChickenLootEventItem item in MapRoot.transform.parent.GetComponentsInChildren<ChickenLootEventItem>())
        {
            GameObject.Destroy(item.gameObject);
        }
        // The player's own runner and its events go first, then each helper runner with its
        // events.
        PutMyChicken(data.RunningView.selfRunning);
        CreateEvent(data.RunningView.selfRunning);
        foreach (var helpUser in data.RunningView.helpRunnings)
        {
            PutFriendChicken(helpUser);
            CreateEvent(helpUser);
        }
    }

    void PutMyChicken(PBChickenSingleRunning running)
    {
        Logger.LogCyan("PutMyChicken");
        // EndTime is the realtimeSinceStartup moment the run ends, with remainTime added as
        // seconds: with the clock at 100 and remainTime 30 it is 130.
        ChickenData data = new ChickenData(true, running, MapRoot, running.quality, Time.realtimeSinceStartup 
            + running.remainTime, running.totalTime, running.path);
        // An empty icon is attached to the player's runner only when no friend is set; otherwise
        // IconItem stays null and UpdateChickenPosition skips it.
        if (running.friend == null)
        {
            //empty chick icon
            GameObject emptyItem = Instantiate(EventTemplate);
            emptyItem.SetActive(true);
            // The item goes under MapRoot's parent, the same parent as the runner models, and its
            // scale is set back to one after reparenting.
            emptyItem.transform.parent = MapRoot.transform.parent;
            emptyItem.transform.localScale = Vector3.one;
            emptyItem.GetComponent<ChickenLootEventItem>().InitIconItem(false);
            data.AddIconItem(emptyItem);
        }
        chickens.Add(data);
    }

    void PutFriendChicken(PBChickenSingleRunning running)
    {
        Logger.LogYellow("PutFriendChicken");
        // Every helper runner gets an icon built with InitIconItem(true), unlike the player's
        // runner, which gets one only when it has no friend.
        ChickenData data = new ChickenData(false, running, MapRoot, running.quality, Time.realtimeSinceStartup
            + running.remainTime, running.totalTime, running.path);

        //friend icon
        GameObject friendItem = Instantiate(EventTemplate);
        friendItem.SetActive(true);
        friendItem.transform.parent = MapRoot.transform.parent;
        friendItem.transform.localScale = Vector3.one;
        friendItem.GetComponent<ChickenLootEventItem>().InitIconItem(true);
        data.AddIconItem(friendItem);
        chickens.Add(data);
    }

    void CreateEvent(PBChickenSingleRunning running)
    {
        Logger.LogYellow("CreateEvent:" + running.events.Count);
        foreach (var lootEvent in running.events)
        {
            GameObject go = Instantiate(EventTemplate);
            go.SetActive(true);
            go.transform.parent = MapRoot.transform.parent;
            go.transform.localScale = Vector3.one;
            go.GetComponent<ChickenLootEventItem>().Init(running.quality, running.tripId, lootEvent);

            // The float cast keeps the division fractional: totalTime 60 and an event remainTime
            // of 45 give 0.25, a quarter of the way along the path.
            float percent = (running.totalTime - lootEvent.remainTime) / (float)running.totalTime;
            // Paths 0, 1 and 2 map to the up, middle and down point lists; any other path leaves
            // the marker where it was instantiated.
            switch(running.path)
            { 
                case 0:
                    go.transform.localPosition = iTween.PointOnPath(V3Path_Up, percent);
                    break;
                case 1:
                    go.transform.localPosition = iTween.PointOnPath(V3Path_Middle, percent);
                    break;
                case 2:
                    go.transform.localPosition = iTween.PointOnPath(V3Path_Down, percent);
                    break;
                default:
                    break;
            }

            // Adds a random vertical offset between -0.1 and 0.1, so markers at the same percent
            // do not land on exactly the same spot.
            go.transform.localPosition += Vector3.up * UnityEngine.Random.Range(-0.1f, 0.1f);

        }
    }

    /// <summary>
    /// Removal runs before movement, so a runner marked finished in one frame leaves the list at
    /// the next frame's check.
    /// </summary>
    private void Update()
    {
        CheckFinishedChickens();
        UpdateChickenPosition();
    }

    void CheckFinishedChickens()
    {
        chickens.RemoveAll((e) =>
        {
            return e.IsFinished == true;
        });

        //all finished, close the run frames
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // Only mode 0 with a run view closes the frames, and an empty list is enough, so this also
        // happens when a run view exists but no runner has been placed yet.
        if (ChickenRunMapFrame.Instance.OpenModel == 0 && data.RunningView != null && chickens.Count == 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1575"), 0.0f);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenRunMapFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickRunInviteFriendFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenLootEventFrame);
        }
    }

    void UpdateChickenPosition()
    {
        foreach (var chick in chickens)
        {
            // Uses the same clock as EndTime: with EndTime 130 and TotalTime 60, time 100 gives
            // 0.5 and time 130 gives 1.0.
            float percent = 1.0f - (chick.EndTime - Time.realtimeSinceStartup) / chick.TotalTime;
            // Only values above 1.0 finish the runner; at exactly 1.0 it is still drawn at the
            // path end. The list itself is not changed here, because removing entries inside this
            // foreach would break the enumeration.
            if (percent > 1.0f)
            {
                percent = 1.0f;
                //destory this chick and mark it
                chick.IsFinished = true;
                GameObject.Destroy(chick.ChickenModel);
                GameObject.Destroy(chick.IconItem);
            }
            else
            {
                switch (chick.PathType)
                {
                    case 0:
                        iTween.PutOnPath(chick.ChickenModel.transform, Path_Up, percent);
                        break;
                    case 1:
                        iTween.PutOnPath(chick.ChickenModel.transform, Path_Middle, percent);
                        break;
                    case 2:
                        iTween.PutOnPath(chick.ChickenModel.transform, Path_Down, percent);
                        break;
                    default:
                        break;
                }
                // The icon follows its runner 100 units above the model's local position; runners
                // without an icon are skipped.
                if (null != chick.IconItem)
                {
                    chick.IconItem.transform.localPosition = chick.ChickenModel.transform.localPosition + Vector3.up * 100.0f;

                }
            }

        }
    }

    /// <summary>
    /// Copies the enabled state and the scene references from an XDataChickenRunMapFrameWrapper on
    /// the same object, if there is one, when the component is created.
    /// </summary>
    private void Awake()
    {
        XDataChickenRunMapFrameWrapper script = GetComponent<XDataChickenRunMapFrameWrapper>();
        if (script != null)
        {
            this.enabled = script.enabled;
            Path_Up = script.Path_Up;
            Path_Middle = script.Path_Middle;
            Path_Down = script.Path_Down;
            PowerArrow_Root = script.PowerArrow_Root;
            AttackHint_Root = script.AttackHint_Root;
            MapRoot = script.MapRoot;
            EventTemplate = script.EventTemplate;
            PathDesc = script.PathDesc;
            OpenTimeDesc = script.OpenTimeDesc;
            LeftLootCount = script.LeftLootCount;
        }
    }

	/// <summary>
	/// One runner on the map: its server record, model, optional icon, end time on the
	/// realtimeSinceStartup clock, total duration and path index.
	/// </summary>
	public class ChickenData
	{ 
        public PBChickenSingleRunning Running;
        public bool IsMyChicken;
        public GameObject ChickenModel;
        public GameObject IconItem;
        public float EndTime;
        public float TotalTime;
        public int PathType;
        public bool IsFinished;
        public ChickenData(bool isMy, PBChickenSingleRunning running, GameObject mapRoot, int chickType, float endTime, float totalTime, int path)
        { 
            IsMyChicken = isMy;
            EndTime = endTime;
            TotalTime = totalTime;
            PathType = path;
            Running = running;
            // Loads the model prefab by quality and parents it beside the markers. It then doubles
            // its scale, turns it 140 degrees about the up axis, plays its walk animation and puts
            // the whole hierarchy on the GUI layer.
            ChickenModel = (GameObject)Instantiate(Resources.Load(DataSysChickenRun.GetChickenModelNameByQuality(chickType)));
            ChickenModel.SetActive(true);
            ChickenModel.transform.parent = mapRoot.transform.parent;
            ChickenModel.transform.localScale = Vector3.one * 2.0f;
            ChickenModel.transform.Rotate(UnityEngine.Vector3.up, 140);
            ChickenModel.GetComponent<Animation>().Play("walk");
            ChickenModel.AddComponent<RenderQueueController>();
            ChickenModel.AddComponent<MoveChickenItem>().Init(isMy, running);
            ChickenModel.SetLayerRecursively(LayerMask.NameToLayer("GUI"));
            ChickenModel.AddComponent<UIPanel>();
        }

        public void AddIconItem(GameObject go)
        {
            IconItem = go;
        }
	}
}
