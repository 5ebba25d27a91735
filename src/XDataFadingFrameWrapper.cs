using UnityEngine;

/// <summary>
/// Binds its GameObject to CodeUpdateManager by class name in Awake and exposes public OnFadingIn
/// and OnFadingOut methods.
/// </summary>
public class XDataFadingFrameWrapper : MonoBehaviour 
{
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}

    public void OnFadingIn()
    {
        
    }

    public void OnFadingOut()
    {

    }
}
