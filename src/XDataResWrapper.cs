/*
 * Holds population, gold and mojo labels and registers its GameObject with the CodeUpdateManager
 * singleton when Awake runs.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataResWrapper : MonoBehaviour
{
    public UILabel Population;
    public UILabel Gold;
    public UILabel Mojo;
    
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
