/*
 * Keeps references to a troop grid, its item template and the title and empty-hint labels, and
 * binds the GameObject under its class name in Awake.
 */
using UnityEngine;

public class XDataDispatchTroopsFrameWrapper : MonoBehaviour 
{
    public GameObject TroopGrid;
    public GameObject TroopItem;
    public UILabel Title;
    public UILabel EmptyHint;

	void Awake()
	{
		string frameName = GetType().Name;
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
	}

	// Use this for initialization
	void Start () 
	{
	
	}
}
