/*
 * Holds a Progress object and Desc label, and registers its GameObject with the CodeUpdateManager
 * singleton in Awake.
 */
using UnityEngine;

public class XDataNetWaitProgressGUIFrameWrapper : MonoBehaviour {
	public GameObject Progress;
    public UILabel Desc;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
