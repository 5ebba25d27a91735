/*
 * Shows one soldier production entry with its icon, count and remaining time. Clicking sends a
 * RecruitmentItemMsg carrying the same info object. Info is set by InitRecruitmentItem, and until
 * then Update does nothing.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using config;

public class RecruitmentItem : UnityEngine.MonoBehaviour {
    public SoldierProduceInfo Info;
    public UnityEngine.GameObject Icon;
    public UnityEngine.GameObject NumLabel;
    public UnityEngine.GameObject LeftTimeLabel;

    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
        if (Info == null)
            return;
        UILabel LeftTimeLabelcom = LeftTimeLabel.GetComponent<UILabel>();

        // The remaining time is cast to int, which truncates it. For example, 12.7 shows "12".
        LeftTimeLabelcom.text = ((int)(Info.LeftTime)).ToString();
    }

    private void InitRecruitmentItem(SoldierProduceInfo In) {
        Info = In;

        UILabel NumLabelcom = NumLabel.GetComponent<UILabel>();

        // A zero or negative count is written back as 0 on the shared info object, not just on the
        // label.
        if (In.ProduceNum <= 0)
            In.ProduceNum = 0;
        NumLabelcom.text = (In.ProduceNum).ToString();
        UILabel LeftTimeLabelcom = LeftTimeLabel.GetComponent<UILabel>();

        // This first text uses LeftTime as is. Update replaces it with the truncated form on the
        // next frame.
        LeftTimeLabelcom.text = (In.LeftTime).ToString();

        UISprite IconCom = Icon.GetComponent<UISprite>();
        config.PBWarriorItemConf item = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(Info.Type);
        // The icon keeps its current sprite when no warrior config exists for the type.
        if (item != null)
            IconCom.spriteName = item.icon;
    }

    private void OnClick() {
        RecruitmentItemMsg msg = new RecruitmentItemMsg("RecruitmentItemMsg");
        msg.Info = Info;
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }

    private void Awake() {
        var raw = GetComponent<XDataRecruitmentItem>();
        if (raw != null) {
            enabled = raw.enabled;
            Icon = raw.Icon;
            NumLabel = raw.NumLabel;
            LeftTimeLabel = raw.LeftTimeLabel;
        }
    }
}
