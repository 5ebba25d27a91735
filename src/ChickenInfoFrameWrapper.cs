/*
 * Fills a panel describing one chicken-run target: the owner, the escorting friend, the defence
 * tally, the rewards, a 3D chicken model and two countdowns. InitUI populates everything from the
 * target and starts a once-per-second repeating call to AutoCountingLeftTime. The two share
 * leftTime and totalTime, and CloseUI cancels that repeat. StartLoot checks the remaining attack
 * count, then opens hero preparation; its callback stores the target and enters battle. Awake can
 * replace every serialized reference with those of a sibling XData component.
 */
using System;
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;

public class ChickenInfoFrameWrapper : MonoBehaviour
{
    public UILabel PlayerName;
    public UILabel PlayerLevel;
    public UILabel AllianceName;
    public UILabel ProtectName;
    public UILabel DefenceCount;
    public UILabel FriendName;
    public UILabel LeftTime;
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

    /// <summary>
    /// leftTime holds the seconds left; it drops by one per tick and is clamped at 0. totalTime is
    /// kept only to find the buff's cut-off at half the total.
    /// </summary>
    private int leftTime;
    private int totalTime;

    void CloseUI()
    {
        // Stops the repeating countdown so no further ticks update labels after the frame is
        // deactivated.
        CancelInvoke("AutoCountingLeftTime");
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenInfoFrame);
    }

    void InviteFriend()
    {
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ChickRunInviteFriendFrame);
    }

    void InitUI(rpc.PBChickenRunLootSearchMessage.PBTarget target)
    {
        // The buff timer shows the time left until half of the total remains, computed as
        // remainTime - totalTime/2 with integer division. Example: totalTime 3600 and remainTime
        // 2500 give 2500 > 1800, so 700 seconds are shown. At remainTime 1800 or less the label is
        // cleared and the icon hidden.
        if (ChickenInfoFrame.Instance.BuffId != 0) {
            BuffIcon.spriteName = App.Game.ConfigureMgr.GetSkillConf(ChickenInfoFrame.Instance.BuffId).icon;
            if (target.totalTime / 2 < target.remainTime) {
                BuffLeftTime.text = SysUtil.ParseSecondsToTime(target.remainTime - target.totalTime / 2);
            } else {
                BuffLeftTime.text = string.Empty;
                BuffIcon.gameObject.SetActive(false);
            }
        }

        PlayerName.text = target.owner.nickname;
        // Level is displayed one-based, so a server level of 0 shows as "Lv.1".
        PlayerLevel.text = "Lv." + (target.owner.level + 1).ToString();
        AllianceName.text = string.IsNullOrEmpty(target.owner.allianceName) ? MultilanguageMgr.GetMutiText("text_289"):target.owner.allianceName;        

        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // The attack count label is written only when looting is allowed; otherwise the loot
        // button below is hidden and the label keeps its previous text.
        if (ChickenInfoFrame.Instance.CanLoot) {
            RemainAttackTime.text = data.RemainAttackCount.ToString();
        }

        LootButton.SetActive(ChickenInfoFrame.Instance.CanLoot);

        ProtectName.text = DataSysChickenRun.GetChickenNameByQuality(target.quality);
        // A per-target total takes precedence when the message carries one; otherwise the global
        // total from the data system is the denominator, e.g. "2/3".
        if (target.totalDefenceCountSpecified)
        {
            DefenceCount.text =  target.defenceCount.ToString() + "/" + target.totalDefenceCount.ToString();
        }
        else
        {
            DefenceCount.text =  target.defenceCount.ToString() + "/" + data.TotalDefenceCount_Global.ToString();
        }

        FriendName.text = (target.friend != null) ? target.friend.nickname : MultilanguageMgr.GetMutiText("text_289");
        totalTime = target.totalTime;
        LeftTime.text = SysUtil.ParseSecondsToTime(target.remainTime);
        leftTime = target.remainTime;
        // InvokeRepeating adds another schedule on each call, so cancelling first keeps a repeated
        // InitUI from ticking the countdown several times per second.
        CancelInvoke("AutoCountingLeftTime");
        InvokeRepeating("AutoCountingLeftTime",1f,1f);

        // The model for the target's quality is loaded, placed at the root's origin, scaled by 3
        // and turned 150 degrees about the vertical axis. It gets a RenderQueueController and is
        // moved, with all children, onto the GUI layer.
        GameObject chickenModel = Instantiate(Resources.Load(DataSysChickenRun.GetChickenModelNameByQuality(target.quality))) as GameObject;
        chickenModel.transform.parent = ChickenModelRoot.transform;
        chickenModel.transform.localPosition = Vector3.zero;
        chickenModel.transform.localScale = Vector3.one * 3f;
        chickenModel.transform.Rotate(Vector3.up, 150f);
        chickenModel.AddComponent<RenderQueueController>();
        chickenModel.SetLayerRecursively(LayerMask.NameToLayer("GUI"));

        // Each hero clones the HeroItem template and activates the copy. It reuses LotteryItem's
        // reward display by passing a PBViewReward whose type is the hero gid, plus upgrade and
        // star. repositionNow asks the grid to lay out the new children once.
        foreach (rpc.PBHero hero in target.owner.heros)
        {
            GameObject heroSprite = Instantiate(HeroItem);
            heroSprite.SetActive(true);
            view.PBViewReward pbReward = new view.PBViewReward();
            pbReward.type =  hero.gid;
            heroSprite.GetComponent<LotteryItem>().RefreshRewardItem(pbReward,hero.upgrade, hero.star);
            heroSprite.transform.parent = MyHeroGrid.transform;
            heroSprite.transform.localScale = Vector3.one;
            heroSprite.transform.localPosition = Vector2.zero;
        }
        MyHeroGrid.repositionNow = true;

        // With a friend, the friend's heroes are shown, the hint appears only when the friend has
        // none, and the invite button is hidden. Without a friend, the hint always shows and the
        // invite button appears only when the owner's nickname equals the current user's name.
        if (target.friend != null)
        {
            foreach (rpc.PBHero hero in target.friend.heros)
            {
                GameObject heroSprite = Instantiate(HeroItem);
                heroSprite.SetActive(true);
                view.PBViewReward pbReward = new view.PBViewReward();
                pbReward.type = hero.gid;
                heroSprite.GetComponent<LotteryItem>().RefreshRewardItem(pbReward, hero.upgrade, hero.star);
                heroSprite.transform.parent = FriendHeroGrid.transform;
                heroSprite.transform.localScale = Vector3.one;
                heroSprite.transform.localPosition = Vector2.zero;
            }
            FriendHeroGrid.repositionNow = true;
            FriendNoHeroHint.SetActive(0 == target.friend.heros.Count);
            FriendButton.SetActive(false);
        }
        else
        {
            FriendNoHeroHint.SetActive(true);
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            FriendButton.SetActive(dataUser.ViewUser.userInfo.name.Equals(target.owner.nickname));
        }

        // rewards is a flat list of (type, count) pairs, so the loop steps by 2. Example: [gold,
        // 500, itemId, 2] yields two icons labelled 500 and 2. The icon checks are independent
        // ifs: a later match overwrites an earlier sprite, and item types take their icon from
        // item config.
        RewardRoot.SetActive(target.rewards.Count > 0);
        for (int i = 0; i < target.rewards.Count; i += 2)
        {
            GameObject reward = Instantiate(RewardItem);
            reward.SetActive(true);
            int type = target.rewards[i];
            int count = target.rewards[i + 1];
            if (type == (int)GlobalType.Gold)
            {
                reward.GetComponent<UISprite>().spriteName = "icon_gold";
            }
            if (type == (int) GlobalType.Stamina)
            {
                reward.GetComponent<UISprite>().spriteName = "icon_fatigue";
            }
            if (type == (int)GlobalType.Mojo || type == (int)GlobalType.BindMojo)
            {
                reward.GetComponent<UISprite>().spriteName = "icon_mojo";
            }
            if (((GlobalType)type).IsItem())
            {
                reward.GetComponent<UISprite>().spriteName = App.Game.ConfigureMgr.GetItemConf(type).icon;
            }
            // The count label is expected as the first child of the reward template.
            reward.transform.GetChild(0).GetComponent<UILabel>().text = count.ToString();
            reward.transform.parent = RewardGrid.transform;
            reward.transform.localScale = Vector3.one;
            reward.transform.localPosition = Vector2.zero;
        }
        RewardGrid.repositionNow = true;
    }

    void AutoCountingLeftTime()
    {
        // The countdown stays at 0 but keeps ticking until CloseUI cancels it.
        leftTime--;
        if (leftTime < 0)
        {
            leftTime = 0;
        }

        // Applies the same half-of-total cut-off as InitUI, now against the ticking leftTime.
        if (ChickenInfoFrame.Instance.BuffId != 0) {
            if (totalTime / 2 < leftTime) {
                BuffLeftTime.text = SysUtil.ParseSecondsToTime(leftTime - totalTime / 2);
            } else {
                BuffIcon.gameObject.SetActive(false);
                BuffLeftTime.text = string.Empty;
            }
        }

        LeftTime.text = SysUtil.ParseSecondsToTime(leftTime);
    }

    void StartLoot()
    {
        DataSysChickenRun dataChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // The attack count is checked only when looting is allowed; with no attacks left, a toast
        // is shown and nothing opens.
        if (ChickenInfoFrame.Instance.CanLoot && dataChicken.RemainAttackCount == 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1753"), 0f);
            return;
        }

        // The preparation frame receives this callback. It sets the loot target before entering
        // the chicken-run battle and only then hides this frame.
        FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate { 
            dataChicken.CurrentLootTarget = ChickenInfoFrame.Instance.Target;
            Battle3DState.EnterBattle(EBattle3DType.eChickRunFight, null);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenInfoFrame);
        }, FightHeroPrepareFrame.EPrepareType.eChickenAttack);
    }

    void Awake()
    {
        // When a sibling XData component exists, its enabled flag and every reference overwrite
        // this component's inspector values.
        XDataChickenInfoFrameWrapper data = GetComponent<XDataChickenInfoFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
            PlayerName = data.PlayerName;
            PlayerLevel = data.PlayerLevel;
            AllianceName = data.AllianceName;
            ProtectName = data.ProtectName;
            DefenceCount = data.DefenceCount;
            FriendName = data.FriendName;
            LeftTime = data.LeftTime;
            MyHeroGrid = data.MyHeroGrid;
            FriendHeroGrid = data.FriendHeroGrid;
            FriendNoHeroHint = data.FriendNoHeroHint;
            FriendRoot = data.FriendRoot;
            HeroItem = data.HeroItem;
            RewardGrid = data.RewardGrid;
            RewardItem = data.RewardItem;
            ChickenModelRoot = data.ChickenModelRoot;
            LootButton = data.LootButton;
            RewardRoot = data.RewardRoot;
            FriendButton = data.FriendButton;
            BuffIcon = data.BuffIcon;
            BuffLeftTime = data.BuffLeftTime;
            RemainAttackTime = data.RemainAttackTime;
        }
    }
}
