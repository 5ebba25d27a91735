/*
 * Holds a Grid GameObject and a SoldierItemObj GameObject, and binds with CodeUpdateManager on
 * Awake.
 */
using UnityEngine;

public class XDataSoldierListWapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject SoldierItemObj;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
