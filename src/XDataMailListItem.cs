using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail;

public class XDataMailListItem : MonoBehaviour
{
    /// <summary>
    /// Folder type. The values 0 and 1 are explicit, so keep them fixed for serialized data.
    /// </summary>
    public enum ItemType
    {
        NotInFavoriteFolder = 0,
        InFavoriteFolder = 1,
    }

    /// <summary>
    /// Item的类型。
    /// </summary>
    public ItemType itemType;

    /// <summary>
    /// 邮件图标。
    /// </summary>
    public UISprite MailIcon;
    /// <summary>
    /// 附件图标。
    /// </summary>
    public UISprite AttachmentIcon;
    /// <summary>
    /// 收藏图标。
    /// </summary>
    public UISprite StarIcon;
    /// <summary>
    /// 具有特定向头像。例如玩家头像。
    /// </summary>
    public UISprite AvatarIcon;
    /// <summary>
    /// Mail title.
    /// </summary>
    public UILabel TitleLabel;
    /// <summary>
    /// “来自：”标签。
    /// </summary>
    public UILabel FromTextLabel;
    /// <summary>
    /// Sender, shown after FromTextLabel.
    /// </summary>
    public UILabel FromLabel;
    /// <summary>
    /// “胜利：”标签。
    /// </summary>
    public UILabel VictoryLabel;
    /// <summary>
    /// “失败：”标签。
    /// </summary>
    public UILabel LoseLabel;
    /// <summary>
    /// Time the mail was received.
    /// </summary>
    public UILabel DateTimeLabel;


    // Use this for initialization
    void Awake()
    {
        // Binds under the runtime type name with the code update manager.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {
	    
	}
}
