/*
 * Gem choice entry that adds attribute and level labels to XDataGameItem, and binds under its own
 * class name on wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataGemChooseItem : XDataGameItem
{
    public UILabel Att;
    public UILabel Level;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {
	    
	}
}
