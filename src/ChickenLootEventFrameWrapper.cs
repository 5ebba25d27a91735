/*
 * Shows one loot event: attacker name and level, chicken name, remaining time, a win or lose
 * marker, the attacker's heroes and the looted items. InitUI reads the event, trip id and quality
 * from the ChickenLootEventFrame singleton and caches the event and trip id. PlayPlayBack later
 * uses those cached values to request the battle playback, so InitUI must run before it.
 */
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.Util;
using rpc;

public class ChickenLootEventFrameWrapper : MonoBehaviour
{
    public UILabel PlayerName;
    public UILabel PlayerLevel;
    public UILabel ChickenName;
    public UILabel LeftTime;
    public UIGrid MyHeroGrid;
    public GameObject HeroItem;
    public UIGrid RewardGrid;
    public GameObject RewardItem;
    public GameObject WinObject;
    public GameObject LoseObject;
    public UILabel LostItems;

    /// <summary>
    /// These fields stay unset until InitUI runs, and PlayPlayBack reads lootEvent.id from them.
    /// </summary>
    private PBChickenSingleRunning.PBLootEvent lootEvent;
    private long tripId;

    void InitUI()
    {
        lootEvent = ChickenLootEventFrame.Instance.LootEvent;
        tripId = ChickenLootEventFrame.Instance.TripId;
        PlayerName.text = lootEvent.attacker.nickname;
        // Level is displayed one-based: server level 0 shows as "Lv.1".
        PlayerLevel.text = "Lv." + (lootEvent.attacker.level + 1).ToString();
        ChickenName.text = DataSysChickenRun.GetChickenNameByQuality(ChickenLootEventFrame.Instance.Quality);
        LeftTime.text = SysUtil.ParseSecondsToTime(lootEvent.remainTime);

        // Exactly one of the win and lose markers is active.
        WinObject.SetActive(lootEvent.win);
        LoseObject.SetActive(!lootEvent.win);

        foreach (rpc.PBHero hero in lootEvent.attacker.heros)
        {
            GameObject heroSprite = Instantiate(HeroItem);
            heroSprite.SetActive(true);
            view.PBViewReward pbReward = new view.PBViewReward();
            pbReward.type = hero.gid;
            heroSprite.GetComponent<LotteryItem>().RefreshRewardItem(pbReward, hero.upgrade, hero.star);
            heroSprite.transform.parent = MyHeroGrid.transform;
            heroSprite.transform.localScale = Vector3.one;
            heroSprite.transform.localPosition = Vector2.zero;
        }
        MyHeroGrid.repositionNow = true;
             
        // lootItems is a flat list of (type, count) pairs, like the rewards on the info frame.
        // Here PlayerXP, not stamina, maps to the fatigue icon. A later matching if overwrites an
        // earlier sprite.
        for (int i = 0; i < lootEvent.lootItems.Count; i += 2)
        {
            GameObject reward = Instantiate(RewardItem);
            reward.SetActive(true);
            int type = lootEvent.lootItems[i];
            int count = lootEvent.lootItems[i + 1];
            if (type == (int)GlobalType.Gold)
            {
                reward.GetComponent<UISprite>().spriteName = "icon_gold";
            }
            if (type == (int)GlobalType.PlayerXP)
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
            reward.transform.GetChild(0).GetComponent<UILabel>().text = count.ToString();
            reward.transform.parent = RewardGrid.transform;
            reward.transform.localScale = Vector3.one;
            reward.transform.localPosition = Vector2.zero;
        }
        // The fallback text appears only when nothing was looted.
        LostItems.text = lootEvent.lootItems.Count > 0 ? string.Empty : MultilanguageMgr.GetMutiText("text_289");
        RewardGrid.repositionNow = true;      
    }

    void PlayPlayBack()
    {
        // Requests the playback for this trip and event using the ids cached by InitUI.
        HttpChickenRunSender.SendChickenRunLootPlayback(tripId, lootEvent.id);
    }

    void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenLootEventFrame);
    }

    void Awake()
    {
        XDataChickenLootEventFrameWrapper data = GetComponent<XDataChickenLootEventFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
            PlayerName = data.PlayerName;
            PlayerLevel = data.PlayerLevel;
            ChickenName = data.ChickenName;
            LeftTime = data.LeftTime;
            MyHeroGrid = data.MyHeroGrid;
            HeroItem = data.HeroItem;
            RewardGrid = data.RewardGrid;
            RewardItem = data.RewardItem;
            WinObject = data.WinObject;
            LoseObject = data.LoseObject;
            // The LostItems label is supplied by the XData component's Title field.
            LostItems = data.Title;
        }
    }
}
