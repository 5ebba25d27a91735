/*
 * Holds four atlases and the labels, sprites and state objects of a sign-in reward cell, and
 * registers its GameObject with the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;

public class XDataSignRewardItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    /// <summary>
    /// These four UIAtlas fields match those in XDataVipRewardItem. Each is an Inspector asset
    /// reference, and nothing in this class chooses among them.
    /// </summary>
    public UIAtlas HeadAtlas;
    public UIAtlas RalrorexAtlas;
    public UIAtlas IconAtlas;
    public UIAtlas ArtifactAtlas;
    public UILabel NumberLabel;
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UILabel Name;
    public UnityEngine.GameObject Soul;
    public UnityEngine.GameObject Fragment;
    public UnityEngine.GameObject ArtView;
    public UnityEngine.GameObject GoGotReward;
    public UnityEngine.GameObject GoVipGet;
    public UnityEngine.GameObject GoDouble;
    public UnityEngine.GameObject RewardStaus;
    public UnityEngine.GameObject GetEffect;
    public UnityEngine.GameObject HeroGroup;
    public UILabel LabVipDouble;
}
