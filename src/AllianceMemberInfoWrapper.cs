/*
 * Shows a member's name and either the control panel or the Agree button, reading the player from
 * the static AllianceMemberInfoFrame.User.
 */
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
using SysUtil = LittleEmpire2.Base.Util.SysUtil;
public class AllianceMemberInfoWrapper : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject Name;
    public UnityEngine.GameObject ControlPanel;
    public UnityEngine.GameObject Agree;

    void Start()
    {
    }

    void Update()
    {
    }

    void InitMemberInfo(bool showPanel)
    {
        // With showPanel true the control panel shows and Agree hides; false does the reverse. The
        // name stays unchanged while User is null.
        ShowControlPanel(showPanel);
        Agree.SetActive(!showPanel);
        if (LittleEmpire2.GameLogic.UI.AllianceMemberInfoFrame.User != null)
        {
            Name.GetComponent<UILabel>().text = LittleEmpire2.GameLogic.UI.AllianceMemberInfoFrame.User.name;
        }
    }

    void ShowControlPanel(bool show)
    {
        NGUITools.SetActive(ControlPanel, show);
    }
}
