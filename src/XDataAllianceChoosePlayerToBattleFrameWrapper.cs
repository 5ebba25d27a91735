/*
 * Holds a player-count label and an infinite list populator from the inspector, and hands its type
 * name and object to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceChoosePlayerToBattleFrameWrapper : MonoBehaviour {
    /// <summary>
    /// Null unless linked in the inspector.
    /// </summary>
    public UILabel PlayerCount;

   //榜
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulator;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
