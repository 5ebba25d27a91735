/*
 * Holds GameObject references for a soldier upgrade cell, the labels included. Awake registers its
 * GameObject with the CodeUpdateManager singleton, keyed by the runtime type name.
 */
using UnityEngine;

public class XDataSoldierUpgradeItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject BK;
    public UnityEngine.GameObject Gold;
    public UnityEngine.GameObject GoldLabel;
    public UnityEngine.GameObject LevelLabel;
    public UnityEngine.GameObject LockedLabel;
    public UnityEngine.GameObject SoldierRoot;
    public UnityEngine.GameObject nameLabel;
    public UnityEngine.GameObject textureUI;
}
