/*
 * Holds a head sprite, name and level labels and four button objects for a member dashboard, all
 * set in the inspector. Awake passes the type name and game object to CodeUpdateManager.
 */
using UnityEngine;

public class XDataAllianceHostDashBoardFrameWrapper : MonoBehaviour {
    /// <summary>
    /// A UISprite, so the head image is picked by sprite name within its atlas.
    /// </summary>
    public UISprite HeadIcon;
    public UILabel  Name;
    public UILabel  Level;
    public GameObject PromotionButton;
    public GameObject DemotionButton;
    public GameObject TransferButton;
    public GameObject BtnFriend;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
