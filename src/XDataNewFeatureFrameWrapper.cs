/*
 * Keeps Inspector-set icon, name and description widgets and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataNewFeatureFrameWrapper : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Desc;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
