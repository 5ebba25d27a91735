/*
 * Holds three parallel sets of stat labels and two hero objects for a break-out frame. Awake
 * passes the type name and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroBreakOutFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// The sets suffixed 1 and 2 and the unsuffixed set repeat the same five name stems in the same
    /// order, so a change to one set usually needs matching changes in the others.
    /// </summary>
    public UILabel HpGrow1;
    public UILabel AttkGrow1;
    public UILabel MagicGrow1;
    public UILabel DefGrow1;
    public UILabel MkGrow1;


    public UILabel HpGrow2;
    public UILabel AttkGrow2;
    public UILabel MagicGrow2;
    public UILabel DefGrow2;
    public UILabel MkGrow2;


    public UILabel Hp;
    public UILabel Attk;
    public UILabel Magic;
    public UILabel Def;
    public UILabel Mk;
    /// <summary>
    /// Hero1 and Hero2 are plain GameObjects; any component on them has to be fetched separately.
    /// </summary>
    public GameObject Hero1;
    public GameObject Hero2;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }


    //程序部分
    // Use this for initialization
    void Start()
    {
    }
}
