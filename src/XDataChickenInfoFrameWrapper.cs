/*
 * Exposes the chicken info screen's player, protector and friend labels, hero and reward grids,
 * model root, action buttons and buff widgets as Inspector fields. Unlike most of these wrappers
 * it defines only Awake, where it registers its GameObject with the CodeUpdateManager singleton,
 * and has no Start.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataChickenInfoFrameWrapper : MonoBehaviour
{
    #region Components
    public UILabel PlayerName;
    public UILabel PlayerLevel;
    public UILabel AllianceName;
    public UILabel ProtectName;
    public UILabel DefenceCount;

    public UILabel FriendName;
    public UILabel LeftTime;
    /// <summary>
    /// The hero and reward grids are typed UIGrid rather than GameObject, so the Inspector accepts
    /// only objects carrying that component.
    /// </summary>
    public UIGrid MyHeroGrid;
    public UIGrid FriendHeroGrid;
    public GameObject FriendNoHeroHint;
    public GameObject FriendRoot;
    public GameObject HeroItem;
    public UIGrid RewardGrid;
    public GameObject RewardItem;
    public GameObject ChickenModelRoot;
    public GameObject LootButton;
    public GameObject RewardRoot;
    public GameObject FriendButton;


    public UISprite BuffIcon;
    public UILabel BuffLeftTime;
    public UILabel RemainAttackTime;
    #endregion
    #region MonoBehaviour
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    #endregion
}
