using UnityEngine;

/// <summary>
/// Holds a formation name input field and binds the GameObject to CodeUpdateManager under its class
/// name in Awake.
/// </summary>
public class XDataFormationSetNameFrameWrapper : MonoBehaviour 
{
    public UIInput InputName;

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
