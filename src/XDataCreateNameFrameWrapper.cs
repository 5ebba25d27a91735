/*
 * Keeps the single UIInput used for entering a name, and registers its GameObject with the
 * CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCreateNameFrameWrapper : MonoBehaviour
{
    #region Components

    public UIInput InputName;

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
