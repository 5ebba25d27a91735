/*
 * Holds a name label and icon sprite and registers its GameObject with the CodeUpdateManager
 * singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRecruitSoulFrameWrapper : MonoBehaviour
{
    public UILabel name;
    public UISprite icon;
    
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start ()
	{
	
	}
}
