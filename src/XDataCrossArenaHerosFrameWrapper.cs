/*
 * Holds five parallel sprite arrays for the cross-arena heroes list plus level and name labels.
 * Awake binds the GameObject to the CodeUpdateManager singleton under the class name.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataCrossArenaHerosFrameWrapper : MonoBehaviour
{
    public UISprite[] Frms;
    public UISprite[] ItemBks;
    public UISprite[] ItemIcons;
    public UISprite[] QuaIcons;
    public UISprite[] StarIcons;
    public UILabel Lv;
    public UILabel Name;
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
