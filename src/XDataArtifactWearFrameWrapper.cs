/*
 * Holds an infinite list populator and a grid from the inspector, and hands its type name and
 * object to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataArtifactWearFrameWrapper : MonoBehaviour
{
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator InfListPopulator;
    public UIGrid ListGrid;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
    // Use this for initialization
	void Start () {
	
	}
}
