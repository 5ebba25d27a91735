/*
 * Exposes two UIInput fields for an email binding frame and registers the frame's GameObject with
 * CodeUpdateManager under its class name in Awake.
 */
using UnityEngine;

public class XDataEmailBindingFrameWrapper : MonoBehaviour 
{
    public UIInput Account;
    public UIInput input;
    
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
