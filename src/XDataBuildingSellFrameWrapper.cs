/*
 * Keeps a single Inspector-set reference, the description object of the building sell frame, and
 * registers its GameObject with the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataBuildingSellFrameWrapper : MonoBehaviour
{
    #region Components
    public GameObject Desc;
    #endregion
    #region MonoBehaviour
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #endregion
}
