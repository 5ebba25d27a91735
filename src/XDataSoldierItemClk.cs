/*
 * Holds a reference to a soldier item GameObject and registers its own GameObject with the
 * CodeUpdateManager singleton in Awake.
 */
using UnityEngine;

public class XDataSoldierItemClk : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject SoldierItem;
}
