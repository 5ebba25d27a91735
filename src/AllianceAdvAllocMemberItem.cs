/*
 * Renders one row in the list of alliance members a reward can go to, and sends the allocation
 * once the player confirms. InitiateByData gets an AllianceAdvAllocMemberItemData that pairs a
 * reward gid with a member id. A positive id shows that member's name, level and icon and stores
 * uid and gid for OnConfirm. An id of -1 or -2 turns the row into one of two title rows. After a
 * confirmed dialog and a successful server reply, a toast is shown, the member list frame closes,
 * and the reward frame refreshes if it is open.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.HttpMsgSender;

/// <summary>
/// Argument for InitiateByData. Id is a member id when positive; -1 and -2 select a title row
/// instead.
/// </summary>
public class AllianceAdvAllocMemberItemData
{
    public int Gid;
    public long Id;
    public AllianceAdvAllocMemberItemData(int gid, long id)
    {
        Gid = gid;
        Id = id;
    }
}

public class AllianceAdvAllocMemberItem : MonoBehaviour {

    public UILabel Name;
    public UILabel Lv;
    public GameObject HeroIcon;
    public UISprite Icon;
    public GameObject ButtonObj;

    public GameObject TitleObj;
    public GameObject Title2Obj;

    /// <summary>
    /// uid and gid are set only when a positive id resolves to a known member, and OnConfirm sends
    /// exactly these values.
    /// </summary>
    private long uid;
    private int gid;
    
    void Start()
    {
    }
    private void InitiateByData(object dt)
    {
        AllianceAdvAllocMemberItemData ddt = (AllianceAdvAllocMemberItemData)dt;
        // This local shadows the uid field. The field is assigned only at the end of the member
        // branch.
        long uid = ddt.Id;

        if (uid > 0)
        {
            showTitle(false);
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            view.PBViewAllianceMember info = dataSysUser.GetAllianceMember(uid);
            // For an unknown member the labels keep their old text and uid and gid are not
            // updated. The title objects are already hidden by then.
            if (info == null)
            {
                return;
            }
            Name.text = info.name;
            // The stored level is zero-based, so a stored 0 shows as Lv.1.
            Lv.text = "Lv." + (info.level + 1);
            Icon.spriteName = UIUtils.GetUserIcon(info.icon);
            this.uid = uid;
            this.gid = ddt.Gid;
        }
        else 
        {
            // showTitle(true) hides the member widgets and both titles, then only the matching
            // title is shown. An id of 0, or below 0 but not -1 or -2, leaves both titles hidden.
            showTitle(true);
            if (uid == -1)
            {
                TitleObj.SetActive(true);
            }
            else if (uid == -2) 
            {
                Title2Obj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A true flag hides the member widgets. Both titles are always hidden here, so callers must
    /// enable the one they want afterwards.
    /// </summary>
    void showTitle(bool flag)
    {
        Name.gameObject.SetActive(!flag);
        Lv.gameObject.SetActive(!flag);
        HeroIcon.SetActive(!flag);
        ButtonObj.SetActive(!flag);
        TitleObj.SetActive(false);
        Title2Obj.SetActive(false);
    }

    private void Awake()
    {
        XDataAllianceAdvAllocMemberItem xBase = GetComponent<XDataAllianceAdvAllocMemberItem>();
        if (xBase != null)
        {
            enabled = xBase.enabled;

            Name = xBase.Name;
            Lv = xBase.Lv;
            HeroIcon = xBase.HeroIcon;
            Icon = xBase.Icon;
            ButtonObj = xBase.ButtonObj;

            TitleObj = xBase.TitleObj;
            Title2Obj = xBase.Title2Obj;
        }
    }

    public void OnConfirm()
    {
        string info = string.Format(MultilanguageMgr.GetMutiText("text_1902"),
            GameLogicUtil.GetItemName(gid),
            Name.text);

        // Of the three callbacks, the second sends the allocation and closes the dialog. The third
        // only closes the dialog.
        UICommon.ShowCommonDlg(info, false, string.Empty, string.Empty, string.Empty, string.Empty, MultilanguageMgr.GetMutiText("text_13"), MultilanguageMgr.GetMutiText("text_98"), string.Empty,
           null, () =>
           {
               
               HttpAllianceSender.SendPBAllianceInstanceDropDist(uid, gid, (req, msg) =>
               {
                   if (msg.allianceInstanceDropDist.commonResponse.success)
                   {
                       string toastText = string.Format(MultilanguageMgr.GetMutiText("text_1779"), GameLogicUtil.GetItemName(gid),Name.text);
                       UICommon.ShowToast(toastText);

                       // The list frame closes only on success. On failure the list stays open and
                       // only a log line is written.
                       App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceAdvAllocMemberListFrame);

                       if (AllianceInstanceRewardFrame.Instance.IsActive)
                       {
                           AllianceInstanceRewardFrame.Instance.RefreshUI();
                       }
                   }
                   else
                   {
                       Logger.LogRed("Alloc Error.");
                   }
               });
               // The dialog closes right after the request is sent, without waiting for the reply.
               App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
           }, ()=>
           {
               App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
           });


    }
    
}
