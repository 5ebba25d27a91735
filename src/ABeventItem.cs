/*
 * Shows one event row of an alliance war report, driven by a war event record passed to
 * InitiateByData. The event type picks which half of the row is used. Types 1 to 6 give each side
 * a name, a result text, an attack or defence icon and an optional score mark. Types 7 to 9 hide
 * the replay part and write one formatted sentence from the Self and Opponent war details held
 * statically on AllianceBattleReportDetailFrame. The stored event lets ViewPlayBack later ask for
 * that event's replay.
 */
using UnityEngine;

public class ABeventItem : MonoBehaviour
{
    public UISprite LeftIcon;
    public UILabel LeftName;
    public UISprite RightIcon;
    public UILabel RightName;
    public UILabel LeftResult;
    public UILabel RightResult;
    public UILabel EventTime;
    public UILabel TextDesc;
    public UILabel LeftScore;
    public UILabel RightScore;
    public UISprite LeftScoreIcon;
    public UISprite RightScoreIcon;
    public GameObject PlayBackItemRoot;

    private rpc.PBAllianceWarReportDetail.PBWarEvent eventData;
    /// <summary>
    /// These are NGUI color tags. Each inserted value is wrapped as nameColor, value, then [-],
    /// which returns to the previous color, so names stand out inside a sentence that starts in
    /// descColor.
    /// </summary>
    string nameColor = "[9b5019]";
    string descColor = "[542400]";
    void InitiateByData(object data)
    {
        eventData = (rpc.PBAllianceWarReportDetail.PBWarEvent)data;
        LeftName.text = eventData.attackName;
        RightName.text = eventData.defenceName;
        // Both scores are cleared first, so only the cases that set one (1 and 5) show a number.
        LeftScore.text = string.Empty;
        RightScore.text = string.Empty;
        // The replay area and the description label are exact opposites. Types 7, 8 and 9 show
        // only TextDesc. Any other value, including one with no case below, shows only the replay
        // area.
        PlayBackItemRoot.SetActive(eventData.type != 7 && eventData.type != 8 && eventData.type != 9);
        TextDesc.enabled = eventData.type == 7 || eventData.type == 8 || eventData.type == 9;
        // Cases 1 to 6 come in mirrored pairs: in 1 to 3 the attack icon is on the left and in 4
        // to 6 it is on the right. A type with no case leaves the result labels and icons as the
        // previous event set them.
        switch (eventData.type)
        {
            case 1:
                LeftResult.text = string.Empty;
                RightResult.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1187");
                LeftIcon.spriteName = "icon_battleattk";
                RightIcon.spriteName = "icon_battlemamuoro";
                LeftScoreIcon.enabled = true;
                LeftScore.text = "1";
                RightScoreIcon.enabled = false;
                break;
            case 2:
                LeftResult.text = string.Empty;
                RightResult.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1188");
                LeftIcon.spriteName = "icon_battleattk";
                RightIcon.spriteName = "icon_battlemamuoro";
                LeftScoreIcon.enabled = false;
                RightScoreIcon.enabled = false;
                break;
            case 3:
                LeftResult.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1189");
                RightResult.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1186");
                LeftIcon.spriteName = "icon_battleattk";
                RightIcon.spriteName = "icon_battlemamuoro";
                LeftScoreIcon.enabled = false;
                RightScoreIcon.enabled = false;
                break;
            case 4:
                LeftResult.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1186");
                RightResult.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1189");
                LeftIcon.spriteName = "icon_battlemamuoro";
                RightIcon.spriteName = "icon_battleattk";
                LeftScoreIcon.enabled = false;
                RightScoreIcon.enabled = false;
                break;
            case 5:
                LeftResult.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1187");
                RightResult.text = string.Empty;
                LeftIcon.spriteName = "icon_battlemamuoro";
                RightIcon.spriteName = "icon_battleattk";
                LeftScoreIcon.enabled = false;
                RightScoreIcon.enabled = true;
                LeftScore.text = string.Empty;
                RightScore.text = "1";
                break;
            case 6:
                LeftResult.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1187");
                RightResult.text = string.Empty;
                LeftIcon.spriteName = "icon_battlemamuoro";
                RightIcon.spriteName = "icon_battleattk";
                LeftScoreIcon.enabled = false;
                RightScoreIcon.enabled = false;
                break;
            case 7:
                // These locals are declared in case 7 but are in scope for the whole switch block,
                // so case 8 assigns and uses them too; moving them into a block local to case 7
                // would break case 8.
                rpc.PBAllianceWarReportDetail.PBWarDetail playerWarInfo;
                rpc.PBAllianceWarReportDetail.PBWarDetail opponentWarInfo;
				// The detail whose allianceId matches the event's alliance becomes the first side
				// of the sentence. If Self does not match, Opponent is used as that side.
				if (LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self.allianceId == eventData.allianceId)
                {
                    playerWarInfo = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self;
                    opponentWarInfo = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Opponent;
                }
                else
                {
                    playerWarInfo = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Opponent;
                    opponentWarInfo = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self;
                }
                // Four values fill the localized pattern: the first side's name, its playerCount,
                // the other side's name, and lackPlayerCount times scorePerPlayer. For example, 3
                // missing players at 5 points each inserts 15.
                TextDesc.text = descColor + string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1191"), 
                    nameColor + playerWarInfo.name + "[-]", nameColor + (playerWarInfo.playerCount).ToString() + "[-]", nameColor + opponentWarInfo.name + "[-]", nameColor + (eventData.lackPlayerCount * eventData.scorePerPlayer).ToString() + "[-]");
                break;
            case 8:
                if (LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self.allianceId == eventData.allianceId)
                {
                    playerWarInfo = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self;
                    opponentWarInfo = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Opponent;
                }
                else
                {
                    playerWarInfo = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Opponent;
                    opponentWarInfo = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self;
                }
                // Uses the same side choice as case 7, but the pattern takes three values, with
                // the abandoning player's name in the middle.
                TextDesc.text = descColor + string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1237"),
                    nameColor + playerWarInfo.name + "[-]", nameColor + eventData.abandonPlayerName + "[-]", nameColor + opponentWarInfo.name + "[-]");
                break;
            case 9:
                rpc.PBAllianceWarReportDetail.PBWarDetail warDetail;
                if (LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self.allianceId == eventData.allianceId)
                {
                    warDetail = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self;
                }
                else
                {
                    warDetail = LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Opponent;
                }

                // The alliance name comes from the viewing user's own data rather than from either
                // war detail, while the outcome comes from comparing the Self and Opponent scores.
                LittleEmpire2.GameLogic.DataSystem.DataSysUser user = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
                var alliance = user.ViewUser.alliance.allianceSimple;
                if(LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self.score > LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Opponent.score)
                {
                    TextDesc.text = descColor + string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1256"), nameColor + alliance.allianceName + "[-]", nameColor + eventData.newRank + "[-]");
                }
                else if (LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Self.score < LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.Opponent.score)
                {
                    TextDesc.text = descColor + string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1257"), nameColor + alliance.allianceName + "[-]", nameColor + eventData.newRank + "[-]");
                }
                else
                {
                    // Equal scores pick a third pattern that takes only the new rank and no
                    // alliance name.
                    TextDesc.text = descColor + string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1258"), nameColor + eventData.newRank + "[-]");
                }
                break;
        }

        // remainTime is treated as a count of seconds and turned into display text.
        string Time = LittleEmpire2.Base.Util.SysUtil.ParseSecondsToTime(eventData.remainTime);
        EventTime.text = Time;
        // Toggling the object off and on makes Unity run OnDisable and OnEnable on its components
        // after every label has been set.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void ViewPlayBack()
    {
        // Pairs the report's static WarId with the stored event's eventId, so InitiateByData must
        // have run on this row first.
        LittleEmpire2.GameLogic.HttpMsgSender.HttpAllianceSender.SendPBAllianceWarReplayMessage(LittleEmpire2.GameLogic.UI.AllianceBattleReportDetailFrame.WarId, eventData.eventId);
    }

    void Awake()
    {
        // When an XDataABeventItem sits on the same object, its enabled state and all thirteen
        // widget references replace this component's own fields.
        var baseType = GetComponent<XDataABeventItem>();
        if (baseType != null)
        {
            enabled = baseType.enabled;
            LeftIcon = baseType.LeftIcon;
            LeftName = baseType.LeftName;
            RightIcon = baseType.RightIcon;
            RightName = baseType.RightName;
            LeftResult = baseType.LeftResult;
            RightResult = baseType.RightResult;
            EventTime = baseType.EventTime;
            TextDesc = baseType.TextDesc;
            LeftScore = baseType.LeftScore;
            RightScore = baseType.RightScore;
            LeftScoreIcon = baseType.LeftScoreIcon;
            RightScoreIcon = baseType.RightScoreIcon;
            PlayBackItemRoot = baseType.PlayBackItemRoot;
        }
    }
}
