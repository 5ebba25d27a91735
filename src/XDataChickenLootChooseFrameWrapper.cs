/*
 * Declares no fields at all. Its only work is binding its GameObject to the CodeUpdateManager
 * singleton under its class name in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataChickenLootChooseFrameWrapper : MonoBehaviour
{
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
