/*
 * Holds references for a soldier list cell and registers its GameObject with the CodeUpdateManager
 * singleton on Awake.
 */
using UnityEngine;

public class XDataSoldierItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Every field here, the labels included, is typed as plain GameObject. A UILabel or other
    /// component must be fetched from it before use.
    /// </summary>
    public UnityEngine.GameObject BK;
    public UnityEngine.GameObject Gold;
    public UnityEngine.GameObject GoldLabel;
    public UnityEngine.GameObject Icon;
    public UnityEngine.GameObject LevelLabel;
    public UnityEngine.GameObject LockedLabel;
    public UnityEngine.GameObject NumLabel;
    public UnityEngine.GameObject Population;
    public UnityEngine.GameObject PopulationLabel;
    public UnityEngine.GameObject SoldierInfo;
    public UnityEngine.GameObject SoldierRoot;
    public UnityEngine.GameObject nameLabel;
    public UnityEngine.GameObject time;
    public UnityEngine.GameObject timeLabel;
}
