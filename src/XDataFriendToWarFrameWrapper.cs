using UnityEngine;


/// <summary>
/// Holds a friend grid, its item template and a selection-count label, and binds the GameObject by
/// class name in Awake.
/// </summary>
public class XDataFriendToWarFrameWrapper : MonoBehaviour 
{
    public GameObject Grid;
    public GameObject FriendItemObj;
    public UILabel SelNum;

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
