/*
 * Shows one opponent row with name, level, alliance name, power rank and head icon, and starts a
 * rob or revenge attack on click. InitRobItem and InitEnemyItem fill the same labels and differ
 * only in the IsRevenge flag they set. OnClkAttack records the opponent in DataSysWarrior's static
 * fields. It then opens hero preparation directly for a rob, or shows a dialog first for revenge.
 * Both paths fly to the arena only when the active game state is a BuildingState.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI;
using view;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class ResourceRobItem : UnityEngine.MonoBehaviour {
    public UILabel Name;
    public UILabel AllianceName;
    public UILabel Lv;
    public UILabel BattlePower;
    public UISprite HeadIcon;

    private view.PBViewUserSimple OppoUser;
    private bool IsRevenge;

    private void Start() {
    }

    private void Update() {
    }

    private void Awake() {
        var raw = GetComponent<XDataResourceRobItem>();
        if (raw != null) {
            enabled = raw.enabled;
            Name = raw.Name;
            AllianceName = raw.AllianceName;
            Lv = raw.Lv;
            BattlePower = raw.BattlePower;
            HeadIcon = raw.HeadIcon;
        }
    }


    private void InitRobItem(PBViewUserSimple User) {
        OppoUser = User;
        Name.text = User.name;
        // Shows the level plus one. For example, level 29 shows "Lv30".
        Lv.text = "Lv" + (User.level + 1);

        string icon = UIUtils.GetUserIcon(User.icon);
        HeadIcon.spriteName = icon;
        BattlePower.text = User.powerRank.ToString();
        AllianceName.text = User.allianceName;

        IsRevenge = false;
    }

    private void InitEnemyItem(PBViewUserSimple User) {
        OppoUser = User;
        Name.text = User.name;
        Lv.text = "Lv" + (User.level + 1);

        string icon = UIUtils.GetUserIcon(User.icon);
        HeadIcon.spriteName = icon;
        BattlePower.text = User.powerRank.ToString();
        AllianceName.text = User.allianceName;

        IsRevenge = true;
    }

    public void OnClkAttack() {
        var User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // The target is stored on DataSysWarrior, and HelpUserId is reset to 0, before either path
        // opens a frame.
        DataSysWarrior.RobUserId = OppoUser.id;
        DataSysWarrior.HelpUserId = 0;
        if (!IsRevenge) {
            // The callback runs after preparation. If the active state is not a BuildingState, it
            // does nothing.
            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() => {
                var state = App.Game.GameStateMgr.ActiveState as global::LittleEmpire2.GameLogic.GameState.BuildingState;
                if (state != null) {
                    state.FlyToArena(EBattle3DType.eRobSlave);
                }
            }, FightHeroPrepareFrame.EPrepareType.eNormal);
        } else {
            // The dialog gets two callbacks. The first opens hero preparation and closes the rob
            // frame. The second asks the alliance for revenge help.
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1701"), false, string.Empty, string.Empty, string.Empty, string.Empty,
                MultilanguageMgr.GetMutiText("text_1702"), MultilanguageMgr.GetMutiText("text_1703"), string.Empty, null, () => {
                FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() => {
                    var state = App.Game.GameStateMgr.ActiveState as global::LittleEmpire2.GameLogic.GameState.BuildingState;
                    if (state != null) {
                        state.FlyToArena(EBattle3DType.eRobSlave);
                    }
                }, FightHeroPrepareFrame.EPrepareType.eNormal);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ResourceRobFrame);
            }, () => {
                // An alliance is required. Without one, a toast is shown and the rob frame stays
                // open.
                if (User.ViewUser.alliance != null && User.ViewUser.alliance.allianceSimple != null) {
                    HttpCityDefenseSender.SendCageRevengeInviteMessage((req, msg) => {
                        if (msg != null) {
                            var response = msg.cageRevengeInvite;
                            // Only a successful response gives feedback. A null message or a
                            // failed response shows nothing.
                            if (response.commonResponse.success) {
                                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1700"));
                            }
                        }
                    });
                    // The frame closes right after the request is sent, without waiting for the
                    // reply.
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ResourceRobFrame);
                } else {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1777"));
                }
            });
        }
    }
}
