/*
 * Keeps a reference to a game-logic object chosen in the inspector and binds this GameObject to
 * CodeUpdateManager by class name during Awake.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

public class XDataHarvestBtnClk : MonoBehaviour
{
    public XDataLogicObj Building;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
