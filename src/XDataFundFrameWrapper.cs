using UnityEngine;

/// <summary>
/// Holds an array of buttons, a buy button and an array of text objects, and binds the GameObject
/// by class name in Awake.
/// </summary>
public class XDataFundFrameWrapper : MonoBehaviour 
{
    public GameObject[] Btn;
    public GameObject BuyBtn;
    public GameObject[] Text;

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
