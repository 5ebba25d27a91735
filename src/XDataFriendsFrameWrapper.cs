using UnityEngine;

/// <summary>
/// Holds a friends panel. It has a friend grid and a power grid, each with an item template, four
/// tab objects (friend, around, request, blacklist), two sets of title, count, gift and gift-count
/// labels, a remaining-times label, collect-all and send-all buttons, and invite and gift
/// indicators. Awake binds the GameObject to CodeUpdateManager by class name.
/// </summary>
public class XDataFriendsFrameWrapper : MonoBehaviour 
{
    public GameObject Grid;
    public GameObject FriendItemObj;

    public GameObject PowerGrid;
    public GameObject PowerItemObj;

    public GameObject TabFriend;
    public GameObject TabAround;
    public GameObject TabRequest;
    public GameObject TabBlackList;

    /// <summary>
    /// The labels ending in 2 are separate references that duplicate the ones before them.
    /// </summary>
    public UILabel FriendTitle;
    public UILabel FriendNum;
    public UILabel FriendTitle2;
    public UILabel FriendNum2;

    public UILabel GiftLabel;
    public UILabel NumofGifts;
    public UILabel GiftLabel2;
    public UILabel NumofGifts2;
    public UILabel LeftTimes;

    public GameObject BtnGetAll;

    public GameObject InviteIndicator;
    public GameObject GiftIndicator;

    public GameObject SendAllBtn;

	// Use this for initialization
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	
	}
}
