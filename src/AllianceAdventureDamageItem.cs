/*
 * Fills one row of an alliance adventure damage ranking, for either the member ranking or the
 * personal ranking. The rank is drawn as digit sprites, followed by the damage value, name, level
 * and icon. The member variant looks up name, level and icon by user id in the local alliance
 * member list. The person variant reads them, plus the alliance name, straight from the server
 * record. Awake copies the widget references from the sibling XData component.
 */
using UnityEngine;
using view;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;

/// <summary>
/// Pairs a zero-based rank position with a member's damage record.
/// </summary>
public class MemberRankItemArgs
{
    public int Rank;
    public PBViewAllianceInstanceMemberRank Info;

    public MemberRankItemArgs(int r, PBViewAllianceInstanceMemberRank i)
    {
        Rank = r;
        Info = i;
    }
}
public class PersonRankItemArgs
{
    public int Rank;
    public PBViewAllianceInstancePersonRank Info;

    public PersonRankItemArgs(int r, PBViewAllianceInstancePersonRank i)
    {
        Rank = r;
        Info = i;
    }
}

public class AllianceAdventureDamageItem : MonoBehaviour {

    public UIGrid Rank;
    public UILabel Damage;
    public UILabel Name;
    public UILabel LvNum;
    public UISprite HeroIcon;
    public UILabel AllianceName;

	void Start () {
	}

	void Update () {
	}

    /// <summary>
    /// Clones child 0 of the Rank grid once per decimal digit and names each clone's sprite
    /// icon_&lt;digit&gt;. For example, rank 12 yields icon_1 and then icon_2. Ranks 1 to 3 are
    /// scaled to 42/34 of normal size. If the grid has no template child, an error is logged and
    /// nothing is drawn.
    /// </summary>
    protected void SetRankValue(int rank)
    {
        if (rank <= 3)
        {
            Rank.transform.localScale = Vector3.one * 42 / 34;
        }
        else
        {
            Rank.transform.localScale = Vector3.one;
        }
        if (Rank.transform.childCount <= 0)
        {
            Logger.LogError("No Rank Number sprite.");
            return;
        }
        Transform digitTemplate = Rank.transform.GetChild(0);

        List<int> digits = SpliteInt(rank);

        foreach (int digit in digits)
        {
            GameObject go = Instantiate(digitTemplate.gameObject);
            go.SetActive(true);
            go.transform.parent = Rank.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            UISprite digitSprite = go.GetComponent<UISprite>();
            if (digitSprite != null)
            {
                digitSprite.spriteName = "icon_" + digit;
            }
        }
    }

    /// <summary>
    /// Returns the decimal digits with the most significant first, so 305 gives 3, 0, 5. Zero or a
    /// negative number gives an empty list, and then no digit is drawn.
    /// </summary>
    protected List<int> SpliteInt(int number)
    {
        List<int> digits = new List<int>();
        while (number > 0)
        {
            int digit = number % 10;
            number /= 10;
            digits.Insert(0, digit);
        }
        return digits;
    }

    void InitMemberRankDamageItem(MemberRankItemArgs args)
    {
        // args.Rank is zero-based, so position 0 is drawn as 1.
        SetRankValue(args.Rank + 1);
        // A null record still draws the rank but leaves the other labels unchanged.
        if (args.Info == null)
        {
            return;
        }
        Damage.text = args.Info.dps.ToString();
        
        DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        view.PBViewAllianceMember allianceInfo = dataSysUser.GetAllianceMember(args.Info.userId);
        // If the user is not in the local member list, the damage is shown but name, level and
        // icon are not updated.
        if (allianceInfo == null)
        {
            return;
        }
        Name.text = allianceInfo.name;
        LvNum.text = "Lv." + (allianceInfo.level + 1);
        HeroIcon.spriteName = UIUtils.GetUserIcon(allianceInfo.icon);
    }

    void InitPersonRankDamageItem(PersonRankItemArgs args)
    {
        SetRankValue(args.Rank + 1);
        if (args.Info == null)
        {
            return;
        }
        Damage.text = args.Info.dps.ToString();
        
        Name.text = args.Info.nickname;
        // The level is stored zero-based and shown one higher.
        LvNum.text = "Lv." + (args.Info.level + 1);
        HeroIcon.spriteName = UIUtils.GetUserIcon(args.Info.icon);
        AllianceName.text = args.Info.allianceName;
    }

    private void Awake()
    {
        XDataAllianceAdventureDamageItem xData = GetComponent<XDataAllianceAdventureDamageItem>();
        if (xData != null)
        {
            enabled = xData.enabled;

            Rank = xData.Rank;
            Damage = xData.Damage;
            Name = xData.Name;
            LvNum = xData.LvNum;
            HeroIcon = xData.HeroIcon;
            AllianceName = xData.AllianceName;
        }
    }
}
