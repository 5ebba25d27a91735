using UnityEngine;

/// <summary>
/// Holds a friend search grid and its item template, and binds the GameObject under its class name
/// during Awake.
/// </summary>
public class XDataFindFriendFrameWrapper : MonoBehaviour 
{
    public GameObject Grid;
    public GameObject FriendItemObj;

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
