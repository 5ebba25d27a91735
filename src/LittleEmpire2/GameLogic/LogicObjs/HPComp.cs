/*
 * Floats HP, energy, miss, buff and skill text above a warrior and keeps its HP progress bar
 * current. Initiate stores the warrior and creates the sliced bar and three reusable labels.
 * OnResLoaded subscribes to HP and energy changes and fetches the shared text and bar containers.
 * Every text request is pushed onto a small capped queue. Update releases one queued label roughly
 * every 0.1 s, reusing the three labels in turn, and flushes summed energy once per frame. All
 * text requests are dropped while a battle is being skipped. HP changes also redraw the progress
 * bar, which is created lazily the first time it is needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LBE;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class HPComp : LogicObjComp
    {
        /// <summary>
        /// Heights added on top of the head effect's Y to place the bar and the text above the
        /// model.
        /// </summary>
        float addHpBarHeight = 0.3f;
        float addHpTextHeight = 0.3f;

        //the hp item may show queuely, or it is combing, but would not exist completely independent
        Queue<HPItem> hpItems = new Queue<HPItem>();

        /// <summary>
        /// Kept equal to hpItems.Count: every enqueue adds one and every dequeue subtracts one.
        /// </summary>
        int currentActiveItemNum = 0;
        /// <summary>
        /// Trimming only starts once Count exceeds 3. With 4 queued, a new item drops the oldest
        /// and the queue stays at 4.
        /// </summary>
        int maxQueueNum = 3;   //the max number for queue
        /// <summary>
        /// Seconds between label releases. Update adds deltaTime until it reaches 0.1, then shows
        /// one label and restarts the count.
        /// </summary>
        float minMessageShowTime = 0.1f;   //show some words max some time
        /// <summary>
        /// Full width of the random sideways jitter. The offset is (value - 0.5) * 0.5, which gives
        /// -0.25 to +0.25.
        /// </summary>
        float xRandomOffset = 0.5f;
        EffectComp effectComp;
        GameObject mainCamera;
        float messageTimeCounter;
        GameObject myHpBarItem;
        Warrior warrior;

        HPTextContainerWrapper hpWrapper;
        HPProgressBarContainerWrapper progressBarWrapper;
        SlicedProgressBar slicedBar;
        /// <summary>
        /// Labels are handed out round-robin through curEftLabelIndex, so a fourth message reuses
        /// the first label.
        /// </summary>
        ScaleLabel[] effectLabels = new ScaleLabel[3];

        public HPComp()
            : base()
        {
        }

        public static bool IsShowOtherHpText = true;

        bool needShowEnergy;
        int cachedEnergy;
        public override int ID
        {
            get { return LogicObjCompID.COMPID_HP; }
        }

        /// <summary>
        /// Must be called before OnResLoaded, which reads warrior.IsWall and subscribes to the
        /// warrior's events.
        /// </summary>
        public void Initiate(Warrior source)
        {
            this.warrior = source;
            this.isFirstShowHp = true;
            this.mainCamera = GameObject.Find("Main Camera");
            this.slicedBar = SlicedProgressBar.Create("ProgressAtlas");
            for (int i = 0; i < effectLabels.Length; i++)
            {
                effectLabels[i] = ScaleLabel.Create("NumAtlas");
            }
        }

        void Update()
        {
            if (needShowEnergy)
            {
                // Energy gained since the last frame is shown as one summed label, but only if at
                // least one gain came with spellType 0.
                ShowHP(cachedEnergy, EHPShowType.eEnergy, DamageType.NORMAL);
                needShowEnergy = false;
            }
            // The sum is cleared every frame, so gains that arrived with no spellType 0 event are
            // not carried into the next frame.
            cachedEnergy = 0;
            // Nothing queued and nothing pending, so the timer stays where it was.
            if (hpItems.Count == 0 && currentActiveItemNum == 0) return;
            if (messageTimeCounter < minMessageShowTime)
                messageTimeCounter += Time.deltaTime;
            else
            {
                if (hpItems.Count > 0)
                {
                    ShowOneLabelMessage();
                }
                messageTimeCounter = 0f;
            }
        }

        protected override void OnDestoryInternal()
        {
            this.HideHPProgressBarImmediately();
            if (null != myHpBarItem)
            {
                GameObject.Destroy(myHpBarItem);
                myHpBarItem = null;
            }
            // Removing handlers that were never added, as happens for walls, leaves the events
            // unchanged.
            warrior.OnDeltaHp -= this.OnDeltaHp;
            warrior.OnDeltaEnergy -= this.OnDeltaEnergy;
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            // Walls never get floating HP or energy text or bar updates from these events.
            if (!warrior.IsWall)
            {
                warrior.OnDeltaHp += this.OnDeltaHp;
                warrior.OnDeltaEnergy += this.OnDeltaEnergy;
            }
            hpWrapper = App.Game.EffectMgr.GetHpTextContainer();
            progressBarWrapper = App.Game.EffectMgr.GetHpProgressContainer();
            effectComp = Owner.GetComp(LogicObjCompID.COMPID_EFFECT) as EffectComp;
        }
        
        void OnDeltaEnergy(Warrior source, int spellType, float delta)
        {
            if (GameState.Battle3DState.IsSkippingBattle) return;
            // The fraction is truncated. For example, -12.7 gives 12, and -0.4 gives 0, which
            // ShowHP later drops.
            int showNum = (int)System.Math.Abs(delta);
            this.cachedEnergy += showNum;
            if (spellType == 0)
            {
                this.needShowEnergy = true;
            }
        }

        //every time call me, I may increase too much number for animation, so I used a message queue to handle it
        void OnDeltaHp(Warrior source, int spellType, float delta, DamageType damageType)
        {
            if (GameState.Battle3DState.IsSkippingBattle) return;
            // Uses the same truncation as energy. ShowHP ignores a result of 0.
            int showNum = (int)System.Math.Abs(delta);

            EHPShowType showType;

            #region //for  hp progress bar
            if (warrior.IsHero)
            {
                if (!warrior.IsDead)
                {
                    // In alliance instance battles, the first change force-sets the bar to the
                    // current HP with no animated delta.
                    if (isFirstShowHp && GameState.Battle3DState.CurrentBattleType == GameState.EBattle3DType.eAllianceInstance)
                    {
                        this.ShowHpChangeInProgressBar((int)System.Math.Abs(warrior.CurrentHp), 0, (int)(warrior.MaxHp), delta > 0, true);
                        isFirstShowHp = false;
                    }
                    else
                    {
                        ShowHpChangeInProgressBar((int)System.Math.Abs(warrior.CurrentHp), showNum, (int)(warrior.MaxHp), delta > 0, false);
                    }
                }
            }
            else
            {
                if (!warrior.IsDead)
                {
                    if (isFirstShowHp && GameState.Battle3DState.CurrentBattleType == GameState.EBattle3DType.eAllianceInstance)
                    {
                        this.ShowHpChangeInProgressBar((int)System.Math.Abs(warrior.CurrentHp), 0, (int)(warrior.MaxHp), delta > 0, true);
                        isFirstShowHp = false;
                    }
                    else
                    {
                        ShowHpChangeInProgressBar((int)System.Math.Abs(warrior.CurrentHp), showNum, (int)(warrior.MaxHp), delta > 0, false);
                    }
                }
            }
            #endregion

            // Heals are labelled by the healer's type.
            if( delta > 0)
            {
                showType = source.IsHero ? EHPShowType.eIncreaseHpByHero : EHPShowType.eIncreaseHpByWarrior;
            }
            else
            {
                // Damage the warrior deals to itself uses the hero damage style.
                if (warrior.Id == source.Id)
                    showType = EHPShowType.eDecreaseHpByHero;
                else//it is the skill damage announce
                {
                    // Spells whose config kind is 3 get the big-spell hit style, which is placed
                    // without jitter.
                    LBE.Configs.SpellConfig sc = LBE.Configs.ConfigsManager.Instance.GetSpellConfig(spellType, 0);
                    if(sc.kind == 3)
                        showType = EHPShowType.eBigSpellHit;
                    else if(warrior.IsHero)
                        showType = EHPShowType.eDecreaseHpByHero;
                    else
                        showType = source.IsHero ? EHPShowType.eDecreaseHpByHero : EHPShowType.eDecreaseHpByWarrior;
                }
            }
            ShowHP(showNum, showType, damageType);
        }

        public void ShowMiss()
        {
            if (GameState.Battle3DState.IsSkippingBattle) return;
            // Same trimming as in ShowHP, so requests of every kind share one cap of about four.
            if (hpItems.Count > maxQueueNum)
            {
                hpItems.Dequeue();
                currentActiveItemNum--;
            }
            hpItems.Enqueue(new HPItem(MultilanguageMgr.GetMutiText("attribute_013"), EHPShowType.eMiss, DamageType.NORMAL,EHPFontType.eSkillName));
            currentActiveItemNum++;
        }

        public void ShowAddEffect(AbilityType effectType, float delta)
        {
            if (GameState.Battle3DState.IsSkippingBattle) return;

            EHPShowType showType;

            if (delta > 0)
                showType = EHPShowType.eGoodEffectAdd;
            else
                showType = EHPShowType.eBadEffectAdd;

            if (hpItems.Count > maxQueueNum)
            {
                hpItems.Dequeue();
                currentActiveItemNum--;
            }
            
            string effectName = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(effectType).nameId);

            hpItems.Enqueue(new HPItem(effectName,showType, DamageType.NORMAL, EHPFontType.eSkillName));
            currentActiveItemNum++;
        }

        bool isFirstShowHp = false;

        /// <summary>
        /// Returns early during a CG sequence for warriors not shown on the left. Without a bar
        /// container, the call fetches the container and draws nothing this time.
        /// </summary>
        public void ShowHpChangeInProgressBar(int currentHp, int deltaHp, int maxHp, bool isAddHp,bool forceSetPorgress = false)
        {
            if (App.Game.NeedCg && !warrior.IsShowingLeft)
            {
                return;
            }
            if (progressBarWrapper != null)
            {
                if (null == effectComp)
                    effectComp = Owner.GetComp(LogicObjCompID.COMPID_EFFECT) as EffectComp;
                // The bar object comes from the shared container once. If none is available,
                // nothing is drawn.
                if (myHpBarItem == null)
                {
                    myHpBarItem = progressBarWrapper.NewHpBarItem();
                    if (myHpBarItem == null)
                        return;

                    HPProgressHelper helper = myHpBarItem.GetComponent<HPProgressHelper>();
                    if (helper == null)
                        helper = myHpBarItem.AddComponent<HPProgressHelper>();
                    // The helper keeps the bar attached to the owner at head-effect height plus
                    // addHpBarHeight.
                    helper.SetOwner(OwnerGo.transform, Vector3.up * (effectComp.GetHeadEffectY() + addHpBarHeight),warrior.IsShowingLeft);
                }

                HPProgressBarContainerWrapper.ShowHp(mainCamera.transform, currentHp, deltaHp, maxHp, isAddHp, myHpBarItem, forceSetPorgress,
                    slicedBar, OwnerGo.transform.position + Vector3.up * (effectComp.GetHeadEffectY() + addHpBarHeight));
            }
            else
            {
                progressBarWrapper = App.Game.EffectMgr.GetHpProgressContainer();
            }
        }

        /// <summary>
        /// Draws the bar at current 0 out of max 1, with no delta and no heal flag.
        /// </summary>
        public void HpProgressToZero()
        {
            ShowHpChangeInProgressBar(0, 0, 1, false, false);
        }

        //when the owner not active, I need reset total content
        public void HideHPProgressBarImmediately()
        {
            if (myHpBarItem != null)
            {
                myHpBarItem.SetActive(false);
            }
            if (slicedBar != null)
                slicedBar.active = false;
            if (effectLabels != null)
                foreach (var item in effectLabels)
                {
                    if (item != null)
                        item.active = false;
                }
        }

        void ShowOneLabelMessage()
        {
            // The item is removed before the container check, so it is lost if hpWrapper is still
            // null.
            HPItem item = hpItems.Dequeue();
            currentActiveItemNum--;
            if (null == effectComp)
                effectComp =  Owner.GetComp(LogicObjCompID.COMPID_EFFECT) as EffectComp;
            Vector3 pos;
            // Big-spell hits appear centred over the owner, while other text is jittered sideways.
            // Y is absolute: head effect height plus 0.3, not an offset from the owner's position.
            if (item.type == EHPShowType.eBigSpellHit || item.type == EHPShowType.eBigSpellHitBlink)
            {
                pos = new Vector3(Owner.Go.transform.position.x, effectComp.GetHeadEffectY() + addHpTextHeight, Owner.Go.transform.position.z - 0.1f);
            }
            else
            {
                pos = new Vector3(
                    Owner.Go.transform.position.x + (UnityEngine.Random.value - 0.5f) * xRandomOffset,
                    effectComp.GetHeadEffectY() + addHpTextHeight,
                    Owner.Go.transform.position.z - 0.1f);
            }

            if (null != hpWrapper)
            {
                hpWrapper.ShowHp(pos, this.mainCamera.transform, item.text, item.type, item.damageType, item.fontType, effectLabels[curEftLabelIndex]);
                // Cycles through label slots 0, 1, 2, then back to 0.
                curEftLabelIndex++;
                if (curEftLabelIndex >= effectLabels.Length)
                    curEftLabelIndex = 0;
            }
            else
            {
                hpWrapper = App.Game.EffectMgr.GetHpTextContainer();
            }
        }

        int curEftLabelIndex = 0;
        #region show skill name and buff

        public void ShowBuff(string text)
        {
            if (GameState.Battle3DState.IsSkippingBattle) return;
            if (hpItems.Count > maxQueueNum)
            {
                hpItems.Dequeue();
                currentActiveItemNum--;
            }
            hpItems.Enqueue(new HPItem(text, EHPShowType.eBuff, DamageType.NORMAL, EHPFontType.eSkillName));
            currentActiveItemNum++;
        }

        public void ShowSkill(string skillName)
        {
            if (GameState.Battle3DState.IsSkippingBattle) return;

            if (hpItems.Count > maxQueueNum)
            {
                hpItems.Dequeue();
                currentActiveItemNum--;
            }

            hpItems.Enqueue(new HPItem(skillName, EHPShowType.eSkill, DamageType.NORMAL, EHPFontType.eSkillName));
            currentActiveItemNum++;
        }

        #endregion

        private void ShowHP(int num, EHPShowType showType, DamageType damageType)
        {
            if (GameState.Battle3DState.IsSkippingBattle) return;

            // A zero amount, such as a truncated 0.4, queues nothing.
            if (num == 0) return;
            if (hpItems.Count > maxQueueNum)
            {
                hpItems.Dequeue();
                currentActiveItemNum--;
            }

            if (showType == EHPShowType.eBigSpellHit)
            {
                hpItems.Enqueue(new HPItem(num.ToString(), EHPShowType.eBigSpellHit, damageType, EHPFontType.ebigSpell));
                currentActiveItemNum++;
            }
            else if (showType == EHPShowType.eEnergy)
            {
                string eName = MultilanguageMgr.GetMutiText("text_1304");
                // Builds the localised energy word followed by " +" and the amount. For example,
                // an amount of 25 gives that word plus " +25".
                eName = eName + " +" + num.ToString();
                hpItems.Enqueue(new HPItem(eName, showType, damageType, EHPFontType.eSkillName));
                currentActiveItemNum++;
            }
            else
            {
                // Ordinary HP numbers also use the ebigSpell font type. Only energy, miss, buff
                // and skill text use eSkillName.
                hpItems.Enqueue(new HPItem(num.ToString(), showType, damageType, EHPFontType.ebigSpell));
                currentActiveItemNum++;
            }            
        }
    }
}
