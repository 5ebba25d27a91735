/*
 * Shows a suggested friend from the user's crusade data and lets the player send a friend request.
 * InitUI takes the first entry of crusade.friendHeros, keeps it in friendHero and fills the icon,
 * name, level, alliance and description labels. Confirm then sends the request for that hero's
 * user id and closes the frame, so InitUI must have run before Confirm.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class CrusadeSuggestFriendFrameWrapper : UnityEngine.MonoBehaviour
{
   public UISprite Icon;
   public UILabel Name;
   public UILabel Level;
   public UILabel Alliance;
   public UILabel Desc;

    /// <summary>
    /// 申请添加的好友
    /// </summary>
    private view.PBViewCrusade.PBFriendHero friendHero;

	void Awake()
	{
		XDataCrusadeSuggestFriendFrameWrapper CD = this.GetComponent<XDataCrusadeSuggestFriendFrameWrapper>();
		
		if(CD != null)
		{
			this.enabled = CD.enabled;   
			
		    Icon = CD.Icon;
		    Name = CD.Name;
		    Level = CD.Level;
		    Alliance = CD.Alliance;
		    Desc = CD.Desc;
		}
	}

    private void InitUI()
    {
        var userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        var crusade = userDS.ViewUser.crusade;
        // Requires at least one entry in friendHeros, and only the first one is shown.
        friendHero = crusade.friendHeros[0];

        Icon.spriteName = UIUtils.GetUserIcon(friendHero.user.icon);
        Name.text = friendHero.user.name;
        // The stored level is shown one higher, so a stored 0 displays as "Lv.1".
        Level.text = "Lv." + (friendHero.user.level + 1).ToString();
        Alliance.text = friendHero.allianceName;
        Desc.text = string.Format(MultilanguageMgr.GetMutiText("text_1378"), friendHero.user.name);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.CrusadeSuggestFriendFrame);
    }

    /// <summary>
    /// 确定
    /// </summary>
    private void Confirm()
    {
        HttpSocialSender.SendAddFriendRequset(friendHero.user.id);
        CloseUI();
    }
}
