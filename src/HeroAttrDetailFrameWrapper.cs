/*
 * Fills the hero attribute detail panel: a description, seven talent labels, twenty attribute
 * labels V1 to V20, four percentage labels and five growth labels. Attribute values come from an
 * Ability array searched by AbilityType. Growth values and talents come from the warrior config
 * for HeroAttrDetailFrame.Instance.HeroGid. Each private setter writes one kind of value, and
 * Awake may swap every label reference for those on an XDataHeroAttrDetailFrameWrapper attached to
 * the same object.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using config;
using LBE;
using LittleEmpire2.GameLogic.DataSystem;
using view;

public class HeroAttrDetailFrameWrapper : MonoBehaviour
{
    public UILabel HeroDesc;
    public UILabel HpGrow;
    public UILabel AtkGrow;
    public UILabel DefGrow;
    public UILabel FqGrow;
    public UILabel MkGrow;

    public UILabel V1;
    public UILabel V2;
    public UILabel V3;
    public UILabel V4;
    public UILabel V5;
    public UILabel V6;
    public UILabel V7;
    public UILabel V8;
    public UILabel V9;
    public UILabel V10;
    public UILabel V11;
    public UILabel V12;
    public UILabel V13;
    public UILabel V14;
    public UILabel V15;
    public UILabel V16;
    public UILabel V17;
    public UILabel V18;
    public UILabel V19;
    public UILabel V20;

    public UILabel V15Per;
    public UILabel V16Per;
    public UILabel V17Per;
    public UILabel V18Per;

    /// <summary>
    /// Talent labels in config order. SetHeroGift writes seven of them.
    /// </summary>
    public UILabel[] Gifts;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Scans the whole array. If the type appears more than once the last match wins, and a type
    /// that is absent gives 0.
    /// </summary>
    private float GetValue(AbilityType Type, Ability[] Abi)
    {
        float value = 0;
        for (int i = 0; i < Abi.Length; i++)
        {
            if (Type == Abi[i].type)
            {
                value = Abi[i].value;
            }
        }
        return value;
    }


    /// <summary>
    /// Also refreshes the talents using HeroGid and Star from HeroAttrDetailFrame.Instance, so
    /// those must be set before this is called.
    /// </summary>
    private void SetHeroDesc(string str)
    {
        HeroDesc.text = str;
        SetHeroGift(HeroAttrDetailFrame.Instance.HeroGid, HeroAttrDetailFrame.Instance.Star);
    }

    /// <summary>
    /// Fills seven talent labels, so Gifts needs at least seven entries. Labels up to Star are
    /// shown in yellow. For example, Star 3 colours the first three labels yellow. Labels past the
    /// hero's gift list are left empty.
    /// </summary>
    public void SetHeroGift(int HeroGid, int Star)
    {
        // i counts from 1 so it can be compared with Star directly, while Gifts is read at i - 1.
        // A label past the talent list has its text cleared but keeps its previous colour.
        for (int i = 1; i <= 7; i++)
        {
            PBWarriorItemConf warCnf = App.Game.ConfigureMgr.GetWarriorConf(HeroGid);
            if (warCnf != null && i - 1 < warCnf.intensifyId.Count)
            {
                Gifts[i - 1].text = MultilanguageMgr.GetMutiText(warCnf.intensifyId[i - 1]);
                if (Star >= i)
                {
                    Gifts[i - 1].color = Color.yellow;
                }
                else
                {
                    Gifts[i - 1].color = Color.white;
                }
            }
            else
            {
                Gifts[i - 1].text = string.Empty;
            }
        }
    }
    /// <summary>
    /// The integer labels truncate toward zero, so 123.9 shows as 123.
    /// </summary>
    private void SetAttrDetailValue(Ability[] Abi)
    {
        V1.text = ((int)GetValue(AbilityType.HP, Abi)).ToString();
        V2.text = ((int)GetValue(AbilityType.ATTACK, Abi)).ToString();
        V3.text = ((int)GetValue(AbilityType.PHYSICAL_ARMOR, Abi)).ToString();
        V4.text = ((int)GetValue(AbilityType.MAGIC_ARMOR, Abi)).ToString();
        V5.text = ((int)GetValue(AbilityType.AP, Abi)).ToString();
        V6.text = ((int)GetValue(AbilityType.APPENETRATE, Abi)).ToString();
        V7.text = ((int)GetValue(AbilityType.REAL_PHYSICAL, Abi)).ToString();
        V8.text = ((int)GetValue(AbilityType.REAL_MAGIC, Abi)).ToString();
        V9.text = ((int)GetValue(AbilityType.HEAL, Abi)).ToString();
        V10.text = ((int)GetValue(AbilityType.HEALED, Abi)).ToString();
        V11.text = ((int)GetValue(AbilityType.PHYSICALHURTABSORPTION, Abi)).ToString();
        V12.text = ((int)GetValue(AbilityType.MAGICHURTABSORPTION, Abi)).ToString();
        V13.text = ((int)GetValue(AbilityType.DAMAGE_FREE, Abi)).ToString();
        // WJFQ在EUI中 占用此值 进行显示
        V14.text = ((int)GetValue(AbilityType.Invalid, Abi)).ToString();
        V15.text = ((int)GetValue(AbilityType.SHOOT, Abi)).ToString();
        V16.text = ((int)GetValue(AbilityType.DODGE, Abi)).ToString();
        V17.text = ((int)GetValue(AbilityType.CRITICAL, Abi)).ToString();
        V18.text = ((int)GetValue(AbilityType.TENACITY, Abi)).ToString();

        // Action speed is a fraction shown as a percentage with one decimal, so 0.125 shows as
        // 12.5%.
        V19.text = (GetValue(AbilityType.ACTIONSPEED, Abi) * 100).ToString("F1") + "%";
        // Growth values come from the owned hero with the same gid. If no such hero is held, hero
        // is null here and the star the frame was given is used.
        PBWarriorItemConf HeroConf = App.Game.ConfigureMgr.GetWarriorConf(HeroAttrDetailFrame.Instance.HeroGid);
        DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        PBViewHero hero = dataSys.GetHeroWithSameGid(HeroAttrDetailFrame.Instance.HeroGid);
        int star = hero != null ? hero.star : HeroAttrDetailFrame.Instance.Star;
        // Growth is stored times ten and indexed by star, so each array needs an entry at that
        // star. A stored 125 displays as 12.5, and 120 displays as 12.
        this.HpGrow.text = ((float)HeroConf.hpGrow_X10[star] / 10).ToString();
        this.AtkGrow.text = ((float)HeroConf.attackGrow_X10[star] / 10).ToString();
        this.DefGrow.text = ((float)HeroConf.physicalArmorGrow_X10[star] / 10).ToString();
        this.FqGrow.text = ((float)HeroConf.apGrow_X10[star] / 10).ToString();
        this.MkGrow.text = ((float)HeroConf.magicArmorGrow_X10[star] / 10).ToString();
    }

    void SetAttackRange(float Value)
    {
        // Written as the plain float text with no rounding format.
        V20.text = Value.ToString();
    }
    /// <summary>
    /// Rates are fractions, so 0.25 shows as (25.0%). SetMiss, SetCritical and SetTenacity format
    /// V16Per, V17Per and V18Per the same way.
    /// </summary>
    void SetShoot(float Value)
    {
        V15Per.text = "(" + (Value * 100).ToString("F1") + "%)";
    }
    void SetMiss(float Value)
    {
        V16Per.text = "(" + (Value * 100).ToString("F1") + "%)";
    }
    void SetCritical(float Value)
    {
        V17Per.text = "(" + (Value * 100).ToString("F1") + "%)";
    }
    void SetTenacity(float Value)
    {
        V18Per.text = "(" + (Value * 100).ToString("F1") + "%)";
    }


    void Awake()
    {
        // Copies the enabled flag and every label reference from the XData component when one is
        // attached. Without it, the inspector references stay.
        XDataHeroAttrDetailFrameWrapper wrapper = GetComponent<XDataHeroAttrDetailFrameWrapper>();

        if (wrapper != null)
        {
            this.enabled = wrapper.enabled;
            HeroDesc = wrapper.HeroDesc;
            HpGrow = wrapper.HpGrow;
            AtkGrow = wrapper.AtkGrow;
            DefGrow = wrapper.DefGrow;
            FqGrow = wrapper.FqGrow;
            MkGrow = wrapper.MkGrow;

            V1 = wrapper.V1;
            V2 = wrapper.V2;
            V3 = wrapper.V3;
            V4 = wrapper.V4;
            V5 = wrapper.V5;
            V6 = wrapper.V6;
            V7 = wrapper.V7;
            V8 = wrapper.V8;
            V9 = wrapper.V9;
            V10 = wrapper.V10;
            V11 = wrapper.V11;
            V12 = wrapper.V12;
            V13 = wrapper.V13;
            V14 = wrapper.V14;
            V15 = wrapper.V15;
            V16 = wrapper.V16;
            V17 = wrapper.V17;
            V18 = wrapper.V18;
            V19 = wrapper.V19;
            V20 = wrapper.V20;

            V15Per = wrapper.V15Per;
            V16Per = wrapper.V16Per;
            V17Per = wrapper.V17Per;
            V18Per = wrapper.V18Per;

            Gifts = wrapper.Gifts;
        }
    }

}
