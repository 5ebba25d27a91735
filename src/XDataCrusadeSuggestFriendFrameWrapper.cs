/*
 * Holds the suggested friend's icon, name, level, alliance and description widgets, and registers
 * with the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCrusadeSuggestFriendFrameWrapper : MonoBehaviour
{
    #region Components
    public UISprite Icon;
    public UILabel Name;
    public UILabel Level;
    public UILabel Alliance;
    /// <summary>
    /// The declaration of Desc spans two lines, but it is one ordinary UILabel field.
    /// </summary>
    public UILabel Desc
    ;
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
