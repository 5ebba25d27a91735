using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

/// <summary>
/// The name plate that AllianceAdventureCanvas keeps over one island of the alliance adventure
/// map; the island itself is clicked in the scene (AllianceAdventureField.OnClick).
/// </summary>
public class AllianceAdventureIslandButton : MonoBehaviour
{
    public XDataAllianceAdventureIslandButton BaseType;
    public UILabel TitleLabel;
    public GameObject LockObj;

    void Awake()
    {
        this.BaseType = this.GetComponent<XDataAllianceAdventureIslandButton>();
        if (this.BaseType != null)
        {
            this.enabled = this.BaseType.enabled;
            this.TitleLabel = this.BaseType.TitleLabel;
            this.LockObj = this.BaseType.LockObj;
        }
    }

    /// <summary>
    /// state is the island instance's state (DataSysAlliance.InstState*); a closed island shows
    /// its lock.
    /// </summary>
    public void SetState(int state)
    {
        this.LockObj.SetActive(state == DataSysAlliance.InstStateClose);
    }
}
