/*
 * Holds the circle activity frame's reward and month-card objects, title and time labels, and the
 * mojo and reward-item arrays. Awake registers the GameObject with the CodeUpdateManager
 * singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCircleActivityFrameWrapper : MonoBehaviour
{
    #region Components
    public GameObject Reward;
    public GameObject MonthCard;
    public UILabel Title;
    public UILabel LeftTime;
    public UILabel MonthCardDesc;
    /// <summary>
    /// Mojos and RewardItems are separate arrays whose lengths come from the Inspector, and nothing
    /// here keeps them the same size.
    /// </summary>
    public UILabel[] Mojos;
    public GameObject[] RewardItems;
    public UILabel CurMojoCount;
    public UILabel DuringTime;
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
