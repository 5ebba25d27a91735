using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

/// <summary>
/// The button that AllianceAdventureCanvas keeps over one level of an alliance adventure island;
/// a click opens the level's detail frame with its battle button.
/// </summary>
public class AllianceAdventureLevelButton : MonoBehaviour
{
    public XDataAllianceAdventureLevelButton BaseType;
    public int IslandIndex;
    public int LevelIndex;

    void Awake()
    {
        this.BaseType = this.GetComponent<XDataAllianceAdventureLevelButton>();
        if (this.BaseType != null)
        {
            this.enabled = this.BaseType.enabled;
        }
    }

    /// <summary>
    /// state is the level's state (InstanceLevelState: DataSysAlliance.InstState*): the level in
    /// play is marked, and a closed one is greyed as its monster model is.
    /// </summary>
    public void SetState(int state)
    {
        this.BaseType.CurrentLevelObj.SetActive(state == DataSysAlliance.InstStateOpen);
        this.BaseType.Background.color = state == DataSysAlliance.InstStateClose ? Color.gray : Color.white;
    }

    void OnClick()
    {
        AllianceAdvLevelInfoFrame.Instance.IslandIndex = this.IslandIndex;
        AllianceAdvLevelInfoFrame.Instance.LevelIndex = this.LevelIndex;
        AllianceAdvLevelInfoFrame.Instance.State = AllianceAdvLevelInfoFrame.MSG_LEVEL_IN_MAP;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceAdvLevelInfoFrame);
    }
}
