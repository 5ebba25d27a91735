/*
 * Gem entry that adds attribute and level labels and a select mark to XDataGameItem; it binds with
 * CodeUpdateManager on wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataGemItem : XDataGameItem
{
    public UILabel Att;
    public UILabel Level;

    public GameObject SelectMark;


    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {
	    
	}
}
