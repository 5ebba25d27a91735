/*
 * Gem icon with an optional background and a count label; it binds its class name and game object
 * with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;


public class XDataGemIconCountItem : MonoBehaviour
{
    public UISprite IconSprite;
    public XDataItemBackground OptionalIconBg;
    public UILabel CountLabel;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {
	    
	}
}
