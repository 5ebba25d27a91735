/*
 * Holds the friend-invite grid, its item template and the selected-count label. In Awake it
 * registers its GameObject with the CodeUpdateManager singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataChickRunInviteFriendFrameWrapper : MonoBehaviour
{
    #region Components
    public GameObject Grid;
    public GameObject FriendItemObj;
    public UILabel SelNum;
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
