/*
 * Holds the crusade challenge frame's player object array and title label, and binds to the
 * CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCrusadeChallengeFrameWrapper : MonoBehaviour 
{
    public GameObject[] CrusadePlayers;
    public UILabel Title;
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
