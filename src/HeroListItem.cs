/*
 * Drives one hero card in the hero list; how it looks and what a tap does depend on the static
 * HeroListFrame.eOpenModel. InitHeroItem stores the hero and fills the labels, sprites and
 * equipment slots from config. In exp mode, InitExpBarSetting also builds a HeroExpBar and
 * restores the item count that HeroListFrame is tracking for this hero. A tap or a held press then
 * feeds experience items through UseItem, which adds exp, animates the bar and reports the running
 * count back to HeroListFrame, while Update turns hold time into item counts and spaces out
 * toasts. In reset modes a tap opens a confirmation dialog; otherwise it forwards the hero id to
 * the list frame by message.
 */
using UnityEngine;

public class HeroListItem : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject EquipObj;
    private string FunctionName;
    public UnityEngine.GameObject GOExpItem;
    public UnityEngine.GameObject GOFullExpFlag;
    public UnityEngine.GameObject GOLevelUp;
    public UISprite Border;
    public UISprite Icon;
    public UISprite IconBack;
    public UILabel LabelUsedNumber;
    public UILabel Level;
    public UILabel Name;
    public UnityEngine.GameObject[] HeroEquips;
    public UISprite PinZhi;
    public UISprite Star;
    public UISprite SpriteBarBg;
    public UISprite SpriteBar;
    public UISprite TypeIcon;
    public UISprite UpIcon;
    private const float tipsDelay = 1f;
    /// <summary>
    /// Seconds a press must be held before items start being used automatically on every frame.
    /// </summary>
    private const float pressDelay = 0.5f;
    /// <summary>
    /// Per-frame step added both to the hold counter and to the fractional item accumulator; at
    /// this rate about six frames make one item (6 × 0.17 = 1.02).
    /// </summary>
    private const float frameAddCount = 0.17f;
    /// <summary>
    /// Upper limit on the per-frame step during a long hold, giving roughly 0.85 items per frame.
    /// </summary>
    private const float maxFrameAddCount = 0.85f;
    /// <summary>
    /// Width range handed to the exp bar through setWidthRange, together with BAR_MAX_WIDTH.
    /// </summary>
    private const int BAR_MIN_WIDTH = 6;
    private const int BAR_MAX_WIDTH = 214;
    /// <summary>
    /// Items used on this hero since the count was last reset; it is seeded from
    /// HeroListFrame.Instance.count and sent back through SetHeroAndCount.
    /// </summary>
    private int currentUsed;
    /// <summary>
    /// Grows by frameAddCount on each frame of a continuous hold; once past 10 it speeds up item
    /// use. It is zeroed when a hold starts, on release and on drag.
    /// </summary>
    private float currentUsedNumByOnePressing;
    private HeroExpBar expBar;
    private bool expFull;
    private view.PBViewHero hero;
    private readonly Assets.Scripts.GameLogic.UI.Utils.ScaleController scaleController = new Assets.Scripts.GameLogic.UI.Utils.ScaleController(0.95f, 1.05f, 0.3f, 0.05f, 0.5f, 0.5f, 1f);
    /// <summary>
    /// Fraction of an item carried between frames. Only whole items are used, and the remainder
    /// stays here, even across presses, until InitExpBarSetting zeroes it.
    /// </summary>
    private float frameAccumulateCount;
    private int itemAddExp;
    /// <summary>
    /// Level-up effect clones, oldest first; OnTweenFinished destroys them in the same order.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> levelupObjs = new System.Collections.Generic.List<UnityEngine.GameObject>();
    private bool pressing;
    private float pressTime;
    /// <summary>
    /// None, StartPress (waiting out pressDelay) or Pressed (using items on every frame).
    /// </summary>
    private OperationState state = OperationState.OperationNone;
    /// <summary>
    /// Pending toast text; an empty string means there is nothing to show.
    /// </summary>
    private string showTips = string.Empty;
    private float tipsTime;
    private int totalUsedForShow;
    public HeroListItem()
    {
    }
    private void Start()
    {
    }
    public void InitFunctionName(string function)
    {
        FunctionName = function;
    }
    /// <summary>
    /// Every click path reads hero, so this must run before the card is used.
    /// </summary>
    public void InitHeroItem(view.PBViewHero heroView)
    {
        hero = heroView;
        InitUIbyHeroID(heroView);
    }
    private void OnDragStart()
    {
        // Ends any press in progress, so a hold that turns into a drag stops using items.
        state = OperationState.OperationNone;
    }
    private void ClearLevelText()
    {
        Level.GetComponent<UILabel>().text = string.Empty;
    }
    /// <summary>
    /// InitExpBarSetting runs first and hides GOExpItem outside exp mode; the master-level-reset
    /// branch below switches it back on to show the mastery level in place of a bar.
    /// </summary>
    private void InitUIbyHeroID(view.PBViewHero hero)
    {
        InitExpBarSetting(hero);
        // hero.level is shown plus one, so level 0 reads "Lv.1"; the level-up callback depends on
        // this "Lv." prefix.
        Level.text = "Lv." + (hero.level + 1).ToString();
        config.PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
        Name.text = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetHeroNameWithGrade(
            LittleEmpire2.MultilanguageMgr.GetMutiText(warriorConf.nameId),
            hero.upgrade
        );
        Name.color = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetTextColorByHeroGrade(hero.upgrade);
        Icon.spriteName = warriorConf.icon;
        IconBack.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteBackgroundNameByHeroGrade(
            hero.upgrade
        );
        Border.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
        PinZhi.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
        TypeIcon.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetHeroNewTypeIcon(warriorConf.type);
        Star.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetStarSpriteByHeroStar(hero.star);
        // Exp mode hides the up-arrow and the equipment. Reset shows the equipment. Master-level
        // reset shows only the mastery text. Any other mode shows the equipment and an up-arrow
        // driven by GetHeroIndicatorFlag.
        if (LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroExp)
        {
            UpIcon.gameObject.SetActive(false);
            EquipObj.SetActive(false);
        }
        else if (LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroReset)
        {
            UpIcon.gameObject.SetActive(false);
            EquipObj.SetActive(true);
            UpdateEquip(hero);
        }
        else if (LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroMasterLevelReset)
        {
            UpIcon.gameObject.SetActive(false);
            EquipObj.SetActive(false);
            GOExpItem.SetActive(true);
            SpriteBarBg.gameObject.SetActive(false);
            LabelUsedNumber.text = string.Empty;
            GOFullExpFlag.GetComponent<UILabel>().text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1387") + " Lv." + hero.masteryLevel.ToString();
        }
        else
        {
            UpIcon.gameObject.SetActive(LittleEmpire2.GameLogic.GameLogicUtil.GetHeroIndicatorFlag(hero));
            EquipObj.SetActive(true);
            UpdateEquip(hero);
        }
    }
    /// <summary>
    /// Fills the slot objects in HeroEquips in index order, using GetEquipId. A slot without a
    /// HeroEquipItem component is skipped, and an id that finds no equipment is drawn as an empty
    /// slot with -1 values.
    /// </summary>
    public void UpdateEquip(view.PBViewHero Hero)
    {
        for (int i = 0; i < HeroEquips.Length; i++)
        {
            long equipId = GetEquipId(Hero, i);
            var sysEquip = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ITEM) as LittleEmpire2.GameLogic.DataSystem.DataSysItem;
            var userSys = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER);
            HeroEquipItem heroEquipItem = HeroEquips[i].GetComponent<HeroEquipItem>();
            if (heroEquipItem != null)
            {
                view.PBViewEquip pbEquip = sysEquip.GetEquip(equipId);
                // In the cross-server PvP view the local lookup result is replaced by the
                // cross-server equipment, including a null result.
                if (LittleEmpire2.GameLogic.UI.HeroListFrame.viewMulServerPvpHeros)
                {
                    pbEquip = LittleEmpire2.GameLogic.DataSystem.DataSysBattleList.GetCrossEquip(equipId);
                }
                if (pbEquip != null)
                {
                    int state = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetEquipState(pbEquip);
                    heroEquipItem.InitHeroEquipItem(pbEquip.gid, pbEquip.level, state, equipId);
                }
                else
                {
                    heroEquipItem.InitHeroEquipItem(-1, -1, 0, -1);
                }
            }
        }
    }
    /// <summary>
    /// Maps a slot index to a hero field: 0 weapon, 1 cloth, 2 armet, 3 left decoration, 4 right
    /// decoration, 5 artifact. Any other index returns -1, so HeroEquips entries past the sixth
    /// show as empty.
    /// </summary>
    private long GetEquipId(view.PBViewHero Hero, int Index)
    {
        long equipId = -1;
        switch (Index)
        {
            case 0:
                equipId = Hero.weaponId;
                break;

            case 1:
                equipId = Hero.clothId;
                break;

            case 2:
                equipId = Hero.armetId;
                break;

            case 3:
                equipId = Hero.decorationLeftId;
                break;

            case 4:
                equipId = Hero.decorationRightId;
                break;

            case 5:
                equipId = Hero.artifactGid;
                break;
        }
        return equipId;
    }
    /// <summary>
    /// The code below runs only in exp mode, so expBar stays unset in every other mode; Update and
    /// UseItem are reached through exp-mode paths only.
    /// </summary>
    private void InitExpBarSetting(view.PBViewHero hero)
    {
        if (GOExpItem != null)
        {
            GOExpItem.SetActive(LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroExp);
        }
        if (LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroExp)
        {
            expBar = new HeroExpBar();
            expBar.SpriteBar = SpriteBar;
            expBar.setWidthRange(BAR_MIN_WIDTH, BAR_MAX_WIDTH);
            // Runs whenever the bar reports a level-up. It clones GOLevelUp in the same place,
            // restarts all of the clone's tweeners and bumps the Level label by parsing the number
            // after the three-character "Lv." prefix, so "Lv.7" becomes "Lv.8". GOLevelUp needs at
            // least one UITweener, because index 0 is used below.
            expBar.SetLevelUpCallback(() =>
            {
                GameObject levelup = Instantiate(GOLevelUp);
                levelup.transform.parent = GOLevelUp.transform.parent;
                levelup.SetActive(true);
                levelup.transform.localPosition = GOLevelUp.transform.localPosition;
                levelup.transform.localScale = Vector3.one;
                levelup.transform.localRotation = Quaternion.identity;
                levelupObjs.Add(levelup);
                UITweener[] tweenersArray = levelup.GetComponents<UITweener>();
                for (int j = 0; j < tweenersArray.Length; j++)
                {
                    tweenersArray[j].enabled = true;
                    tweenersArray[j].ResetToBeginning();
                    tweenersArray[j].PlayForward();
                }
                string strlv = Level.text;
                int lv = int.Parse(strlv.Substring(3));
                Level.text = "Lv." + (lv + 1).ToString();
                // The true argument makes the handler one-shot, so each clone triggers one
                // removal; the removal always takes the oldest clone.
                EventDelegate.Add(tweenersArray[0].onFinished, OnTweenFinished, true);
            }
            );
            // After an add animation ends, a hero that reached full exp gets the bar pinned at
            // 100% and the full flag refreshed, replacing whatever fraction the animation ended
            // on.
            expBar.SetAddAnimeFinishCallback(() =>
            {
                if (expFull)
                {
                    var heroSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_WARRIOR) as LittleEmpire2.GameLogic.DataSystem.DataSysWarrior;
                    expBar.SetPercent(1);
                    GOFullExpFlag.SetActive(heroSys.IsHeroFullExp(hero));
                }
            }
            );
            pressTime = 0f;
            frameAccumulateCount = 0f;
            // If HeroListFrame is already counting items for this hero, the count is restored so a
            // rebuilt card keeps showing it; other heroes start at zero with a blank label.
            if (hero.id == LittleEmpire2.GameLogic.UI.HeroListFrame.Instance.heroId)
            {
                currentUsed = LittleEmpire2.GameLogic.UI.HeroListFrame.Instance.count;
                totalUsedForShow = LittleEmpire2.GameLogic.UI.HeroListFrame.Instance.count;
                LabelUsedNumber.text = "X" + (totalUsedForShow).ToString();
            }
            else
            {
                currentUsed = 0;
                totalUsedForShow = 0;
                LabelUsedNumber.text = string.Empty;
            }
            itemAddExp = 0;
            expFull = false;
            config.PBItemConf itemConf = LittleEmpire2.App.Game.ConfigureMgr.GetItemConf(LittleEmpire2.GameLogic.UI.HeroListFrame.Instance.itemGid);
            // Exp per item comes from the config of the item gid currently selected in
            // HeroListFrame.
            itemAddExp = itemConf.exp;
            SetHeroExp();
        }
    }
    /// <summary>
    /// The bar fraction is exp into the current level over the exp that level needs; for example,
    /// xp 30 of 120 gives 0.25.
    /// </summary>
    private void SetHeroExp()
    {
        var heroSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_WARRIOR) as LittleEmpire2.GameLogic.DataSystem.DataSysWarrior;
        GOFullExpFlag.SetActive(heroSys.IsHeroFullExp(hero));
        float percent = hero.xp / (float)heroSys.GetHeroExpByLv(hero.level);
        expBar.SetPercent(percent);
    }
    /// <summary>
    /// Destroys the oldest level-up clone; with an empty list it does nothing.
    /// </summary>
    private void OnTweenFinished()
    {
        if (levelupObjs.Count > 0)
        {
            GameObject obj = levelupObjs[0];
            levelupObjs.RemoveAt(0);
            Destroy(obj);
        }
    }
    /// <summary>
    /// Uses up to count items on this hero, limited to the owned items minus those HeroListFrame
    /// retains. A count of 0, which is common during holds, only checks stock.
    /// </summary>
    private void UseItem(int count)
    {
        var itemSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ITEM) as LittleEmpire2.GameLogic.DataSystem.DataSysItem;
        var hSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_WARRIOR) as LittleEmpire2.GameLogic.DataSystem.DataSysWarrior;
        int retainCount = LittleEmpire2.GameLogic.UI.HeroListFrame.Instance.GetRetainCount();
        int usableCount = itemSys.GetItemCount(LittleEmpire2.GameLogic.UI.HeroListFrame.Instance.itemGid) - retainCount;
        // With nothing usable, a toast is queued and nothing else changes. During a hold this
        // repeats on every frame, but Update shows a toast at most about once a second.
        if (usableCount <= 0)
        {
            showTips = LittleEmpire2.MultilanguageMgr.GetMutiText("text_700");
            return;
        }
        int useCount = Mathf.Min(usableCount, count);
        int i = 0;
        int oldLv = hero.level;
        // The bar's starting point: the fraction of the current level already filled.
        float offset = (1f * hero.xp) / hSys.GetHeroExpByLv(hero.level);
        bool flg = false;
        for (i = 0; i < useCount; i++)
        {
            // Stops at the first item that finds the hero already full, marks expFull and queues
            // the full-exp toast.
            if (!hSys.IsHeroFullExp(hero))
            {
                flg = true;
                currentUsed++;
                totalUsedForShow++;
                hSys.AddHeroExp(hero, itemAddExp);
                if (hSys.IsHeroFullExp(hero))
                {
                    expFull = true;
                }
                // Progress in levels since this call began: levels gained plus the new fraction
                // minus the starting fraction. Going from level 3 at 50/100 (offset 0.5) to level
                // 4 at 20/200 gives 1 + 0.1 - 0.5 = 0.6. It is read after AddHeroExp, so it
                // reflects whatever that call changed on hero.
                float realOffset = hero.level - oldLv + (1f * hero.xp) / hSys.GetHeroExpByLv(hero.level) - offset;
                expBar.AddPercentWithAnime(realOffset);
            }
            else
            {
                expFull = true;
                showTips = LittleEmpire2.MultilanguageMgr.GetMutiText("text_701");
                break;
            }
        }
        // The frame and the label change only if at least one item was applied; the frame then
        // receives the running total for this hero.
        if (flg)
        {
            LittleEmpire2.GameLogic.UI.HeroListFrame.Instance.SetHeroAndCount(hero.id, currentUsed);
            LabelUsedNumber.text = "X" + (totalUsedForShow).ToString();
        }
    }
    /// <summary>
    /// Clears the counters only when the id matches this card's hero; a card without a hero ignores
    /// the call.
    /// </summary>
    private void RefreshCurrentUsedItemCount(long heroId)
    {
        if ((hero != null) && (hero.id == heroId))
        {
            currentUsed = 0;
            totalUsedForShow = 0;
            LabelUsedNumber.text = string.Empty;
        }
    }
    private void Update()
    {
        if (LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroExp)
        {
            if (state == OperationState.OperationStartPress)
            {
                pressTime += UnityEngine.Time.deltaTime;
                // Once the press has been held longer than pressDelay, the state switches to
                // continuous use and the counters restart.
                if (pressTime > pressDelay)
                {
                    state = OperationState.OperationPressed;
                    currentUsedNumByOnePressing = 0f;
                    pressTime = 0f;
                }
            }
            else if (state == OperationState.OperationPressed)
            {
                currentUsedNumByOnePressing += frameAddCount;
                // After the hold counter passes 10 (about 59 frames), the step grows by 0.01 for
                // each unit over 10; at 30 it is 0.17 + 0.2 = 0.37, and from 78 onward it stays at
                // maxFrameAddCount.
                if (currentUsedNumByOnePressing > 10f)
                {
                    frameAccumulateCount += Mathf.Min(frameAddCount + (currentUsedNumByOnePressing - 10f) * 0.01f, maxFrameAddCount);
                }
                else
                {
                    frameAccumulateCount += frameAddCount;
                }
                // Only whole items are used this frame; for example, an accumulator of 1.19 uses 1
                // item and keeps 0.19.
                int count = Mathf.FloorToInt(frameAccumulateCount);
                frameAccumulateCount -= count;
                this.UseItem(count);
            }
            // The bar animates with Time.deltaTime, while the toast timer uses the app clock's
            // delta.
            expBar.Update(UnityEngine.Time.deltaTime);
            tipsTime += LittleEmpire2.App.Clock.DeltaTimeSec;
            // tipsTime keeps growing while no toast is pending, so the first toast after a quiet
            // spell shows on the next frame and later ones wait over a second.
            if ((!string.IsNullOrEmpty(showTips) && (tipsTime > 1f)))
            {
                tipsTime = 0f;
                LittleEmpire2.GameLogic.UI.UICommon.ShowToast(showTips, 0f);
                showTips = string.Empty;
            }
        }
    }
    /// <summary>
    /// A press only arms StartPress; Update starts using items after pressDelay. Release returns
    /// the state to None and clears the hold counter but keeps the remainder in
    /// frameAccumulateCount.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        if (LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroExp)
        {
            state = isPressed ? OperationState.OperationStartPress : OperationState.OperationNone;
            pressTime = 0f;
            pressing = isPressed;
            if (!isPressed)
            {
                scaleController.Reset();
                currentUsedNumByOnePressing = 0f;
            }
        }
    }
    /// <summary>
    /// A drag resets the scale and the hold counter but leaves state unchanged; OnDragStart is what
    /// stops automatic use.
    /// </summary>
    private void OnDrag(UnityEngine.Vector2 delta)
    {
        if (LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroExp)
        {
            scaleController.Reset();
            currentUsedNumByOnePressing = 0f;
            pressing = false;
        }
    }
    private void OnClick()
    {
        // While HeroInheritFrame is active, taps on cards do nothing in every mode.
        if (LittleEmpire2.App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.HeroInheritFrame))
        {
            return;
        }
        if (LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroExp)
        {
            UseItem(1);
        }
        else if (
            LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel
            == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroReset
        )
        {
            // Asks for confirmation, with the hero's name formatted into the text. Confirming
            // sends one use of the bag frame's viewed item on this hero, and both buttons
            // deactivate frame 499.
            LittleEmpire2.GameLogic.UI.UICommon.ShowCommonDlg(
                string.Format(
                    LittleEmpire2.MultilanguageMgr.GetMutiText("text_1723"),
                    LittleEmpire2.MultilanguageMgr.GetMutiText(LittleEmpire2.GameLogic.PBViewHeroExtension.GetConf(hero).nameId)
                ),
                false,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                LittleEmpire2.MultilanguageMgr.GetMutiText("text_13"),
                LittleEmpire2.MultilanguageMgr.GetMutiText("text_98"),
                string.Empty,
                null,
                () =>
                {
                    LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendPBItemUseMessage(
                        LittleEmpire2.GameLogic.UI.BagFrame.viewItem.id,
                        1,
                        hero.id
                    );
                    LittleEmpire2.App.Game.GUIFrameMgr.DeActive(
                        499,
                        false
                    );
                },
                () =>
                {
                    LittleEmpire2.App.Game.GUIFrameMgr.DeActive(
                        499,
                        false
                    );
                }
            );
        }
        else if (
            LittleEmpire2.GameLogic.UI.HeroListFrame.eOpenModel
            == LittleEmpire2.GameLogic.UI.HeroListFrameOpenModel.eHeroMasterLevelReset
        )
        {
            // Same flow as reset but with a different message text; the same item id and count are
            // sent.
            LittleEmpire2.GameLogic.UI.UICommon.ShowCommonDlg(
                string.Format(
                    LittleEmpire2.MultilanguageMgr.GetMutiText("text_1724"),
                    LittleEmpire2.MultilanguageMgr.GetMutiText(LittleEmpire2.GameLogic.PBViewHeroExtension.GetConf(hero).nameId)
                ),
                false,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                LittleEmpire2.MultilanguageMgr.GetMutiText("text_13"),
                LittleEmpire2.MultilanguageMgr.GetMutiText("text_98"),
                string.Empty,
                null,
                () =>
                {
                    LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendPBItemUseMessage(
                        LittleEmpire2.GameLogic.UI.BagFrame.viewItem.id,
                        1,
                        hero.id
                    );
                    LittleEmpire2.App.Game.GUIFrameMgr.DeActive(
                        499,
                        false
                    );
                },
                () =>
                {
                    LittleEmpire2.App.Game.GUIFrameMgr.DeActive(
                        499,
                        false
                    );
                }
            );
        }
        else
        {
            // Without a function name from InitFunctionName, the tap is ignored.
            if (string.IsNullOrEmpty(FunctionName))
            {
                return;
            }
            if (!LittleEmpire2.GameLogic.UI.HeroListFrame.viewMulServerPvpHeros)
            {
                // The function name becomes the message name, and the hero id travels in _long.
                var msg = new LittleEmpire2.GameLogic.UI.QuickParamMsg(FunctionName);
                msg._long = hero.id;
                LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
            }
            else
            {
                // In the cross-server view, HeroInformationFrame is opened directly, with its
                // static fields set before Active is called.
                LittleEmpire2.GameLogic.UI.HeroInformationFrame.HeroID = hero.id;
                LittleEmpire2.GameLogic.UI.HeroInformationFrame.Hero = hero;
                LittleEmpire2.GameLogic.UI.HeroInformationFrame.ShowState = 1;
                LittleEmpire2.GameLogic.UI.HeroInformationFrame.OpenFromHeroList = true;
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.HeroInformationFrame);
            }
        }
    }
    /// <summary>
    /// The card's inherit button (a QuickParamButton sending upwards) gives the hero list's
    /// HeroListInherit the card's hero, as OnClick gives its function.
    /// </summary>
    private void HeroListInherit(LittleEmpire2.GameLogic.UI.QuickParamMsg msg)
    {
        // hero must already be set; the incoming message object itself is modified and sent on.
        msg._long = hero.id;
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }
    void Reset()
    {
    }
    /// <summary>
    /// When an XDataHeroListItem is on the same object, its enabled flag and UI references
    /// overwrite the serialized fields; private state such as FunctionName keeps its defaults.
    /// </summary>
    void Awake()
    {
        var xdataHeroListItem = GetComponent<XDataHeroListItem>();
        if (xdataHeroListItem != null)
        {
            this.enabled = xdataHeroListItem.enabled;
            this.Name = xdataHeroListItem.Name;
            this.Level = xdataHeroListItem.Level;
            this.TypeIcon = xdataHeroListItem.TypeIcon;
            this.UpIcon = xdataHeroListItem.UpIcon;
            this.Icon = xdataHeroListItem.Icon;
            this.IconBack = xdataHeroListItem.IconBack;
            this.Border = xdataHeroListItem.Border;
            this.PinZhi = xdataHeroListItem.PinZhi;
            this.Star = xdataHeroListItem.Star;
            this.HeroEquips = xdataHeroListItem.HeroEquips;
            this.EquipObj = xdataHeroListItem.EquipObj;
            this.GOLevelUp = xdataHeroListItem.GOLevelUp;
            this.GOExpItem = xdataHeroListItem.GOExpItem;
            this.GOFullExpFlag = xdataHeroListItem.GOFullExpFlag;
            this.SpriteBar = xdataHeroListItem.SpriteBar;
            this.SpriteBarBg = xdataHeroListItem.SpriteBarBg;
            this.LabelUsedNumber = xdataHeroListItem.LabelUsedNumber;
        }
    }

}
