/*
 * Holds one infinite list populator and registers its GameObject with the CodeUpdateManager
 * singleton under its class name on Awake.
 */
using LittleEmpire2.Base.InfiniteList;
using UnityEngine;

public class XDataRuneActiveFrameWrapper : MonoBehaviour
{
    public XDataInfiniteListPopulator listPopulator;
    
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
