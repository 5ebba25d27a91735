using UnityEngine;


/// <summary>
/// Holds an array of round text labels and binds the GameObject to CodeUpdateManager by class name
/// in Awake.
/// </summary>
public class XDataFightRoundFrameWrapper : MonoBehaviour 
{
    public UILabel[] RoundText;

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
