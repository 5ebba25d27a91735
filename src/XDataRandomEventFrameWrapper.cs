/*
 * Holds Inspector-sized arrays of open, locked and hero roots with name and left-time labels, and
 * registers its GameObject with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRandomEventFrameWrapper : MonoBehaviour
{
    public GameObject[] OpenRoots;
    public GameObject[] LockedRoots;
    public GameObject[] HeroRoots;
    public UILabel[] ActivityNames;
    public UILabel[] ActivityLeftTimes;
   
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
