/*
 * Keeps a Grid and a SoldierUpgradeItemObj GameObject, and binds with CodeUpdateManager when Awake
 * runs.
 */
using UnityEngine;

public class XDataSoldierUpgradeFrameWapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject SoldierUpgradeItemObj;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
