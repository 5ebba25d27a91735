/*
 * Holds a single infinite list populator set in the inspector, and binds its type name and object
 * with CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceBattleReportFrameWrapper : MonoBehaviour {

   //榜
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulator;
    void Awake()
    {
        // The key is the runtime class name without namespace.
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
