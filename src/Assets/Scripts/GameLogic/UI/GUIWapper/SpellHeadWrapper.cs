/*
 * Drives one hero portrait in the battle spell bar: the portrait shows the big spell's cooldown as
 * a radial fill with a marker line, the hero's HP bar, and a pulsing, enlarged ready state.
 * SetHero binds a hero and calls Reset to rebuild the visuals. Sync is then called repeatedly to
 * mirror cooldown, HP and death, and Spell forwards a tap to the hero. ResetScaleAndAlphaTween
 * unbinds the hero, after which Sync and Spell return at once. Awake may take its references from
 * an XDataSpellHeadWrapper on the same object.
 */
using LBE;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

namespace Assets.Scripts.GameLogic.UI.GUIWapper
{
    public class SpellHeadWrapper : MonoBehaviour
    {
        /// <summary>
        /// Grey background copy of the portrait; iconFill draws the same sprite in full colour over
        /// it, and its fillAmount shows how far the cooldown has run.
        /// </summary>
        public UISprite icon;
        public UISprite iconFill;
        public UISprite iconQuality;
        public UISprite IconDecoration;
        public UISprite StarSprite;
        /// <summary>
        /// Marker that SetCD moves up and down so it sits at the edge of the cooldown fill.
        /// </summary>
        public UISprite line;
        public ProgressBarView hpProgress;
        /// <summary>
        /// Its enabled flag doubles as the record of whether the portrait is in its ready state, so
        /// Sync plays the enter and leave transitions only once each.
        /// </summary>
        public TweenAlpha HeroSkillReadyIcon;
        public GameObject LockSkill;
        public GameObject SkillGuideArrow;
        /// <summary>
        /// Sent with the SkillCdOver message so the receiver can tell which portrait became ready.
        /// </summary>
        public int index;

        private Hero hero;
        /// <summary>
        /// True only for a user at level 0, and checked only when SetHero runs; it enables the
        /// SkillCdOver message.
        /// </summary>
        private bool needShowGuider = false;
        /// <summary>
        /// Set by Sync while the hero is dead, cleared by Reset and ResetDeadMask, and read through
        /// IsHeroDead.
        /// </summary>
        private bool isDead = false;

        public void SetHero(Hero hero)
        {
            this.hero = hero;
            // Reset must run after the hero is stored, because it hides the object when the hero
            // is null and otherwise reads the hero's config.
            this.Reset();
            DataSysUser userProfile = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            needShowGuider = (userProfile.ViewUser.level == 0);
        }

        public bool IsHeroDead()
        {
            return this.isDead;
        }

        public void Spell()
        {
            if (this.hero == null)
                return;
 
            // The spell type is read fresh on each tap and passed to the hero's tap handler.
            int spellType = hero.BigSpell.Type;
            hero.PostTapSpell(spellType);
        }

        public void ResetDeadMask()
        {
            isDead = false;
        }

        public void Reset()
        {
            this.isDead = false;
            if (this.hero == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);

            icon.color = new Color(0.5f, 0.5f, 0.5f, 1);
            // The warrior config keyed by the hero's type supplies one sprite name, used by both
            // the grey layer and the filled layer.
            config.PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(hero.Config.type);
            string iconName = warriorConf.icon;
            iconFill.spriteName = iconName;
            icon.spriteName = iconName;
            
            
            // The frame and decoration follow the hero's upgrade grade, and the star sprite
            // follows its star count.
            this.iconQuality.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.Config.upgrade);
            this.IconDecoration.spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.Config.upgrade);
            this.StarSprite.spriteName = UIUtils.GetStarSpriteByHeroStar(hero.Star);
  
            
            iconFill.color = new Color(1f, 1f, 1f);
            // Starts with an empty fill, full-colour tint, a visible HP bar and normal scale,
            // which undoes any death or ready visuals left from an earlier hero.
            this.SetCD(0);
            hpProgress.gameObject.SetActive(true);
            gameObject.transform.localScale = new Vector3(1, 1, 1);

            // Each listed battle type and the default case both hide LockSkill, so the lock
            // indicator ends up hidden whatever the battle type.
            switch (Battle3DState.CurrentBattleType)
            {
                case EBattle3DType.eChickRunFight:
                case EBattle3DType.eRobSlave:
                case EBattle3DType.eRescueSlave:
                case EBattle3DType.eCrossArena:
                case EBattle3DType.eAllianceBattle:
                case EBattle3DType.eArena:
                case EBattle3DType.eLoot:
                case EBattle3DType.eBattleReport:
                    this.LockSkill.SetActive(false);
                    break;
                default:
                    this.LockSkill.SetActive(false);
                    break;
            }
        }

        public void ResetScaleAndAlphaTween()
        {
            // Sync runs first, while the hero is still bound, so the final HP and death state are
            // drawn before the hero is cleared; passing false leaves the guide arrow alone there.
            this.Sync(false);
            TweenAlpha readyTween = this.HeroSkillReadyIcon;
            readyTween.value = 0;
            readyTween.enabled = false;
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            this.SkillGuideArrow.SetActive(false);
            // With hero null, later Sync and Spell calls return immediately.
            hero = null;
        }

        public void Sync(bool showHintArrow)
        {
            if (this.hero == null)
                return;
            TweenAlpha readyTween = this.HeroSkillReadyIcon;
            if (hero.IsDead)
            {
                // An active HP bar means the death visuals have not been applied yet; hiding it
                // below makes this block run once per death.
                if (hpProgress.gameObject.activeSelf)
                {
                    // A dead hero shows a full, dark red fill and loses any ready pulse or
                    // enlargement.
                    this.SetCD(1);
                    iconFill.color = new Color(0.5f, 0.2f, 0.2f, 1f);
                    readyTween.value = 0;
                    readyTween.enabled = false;
                    gameObject.transform.localScale = new Vector3(1, 1, 1);
                    hpProgress.gameObject.SetActive(false);
                    if (showHintArrow)
                    {
                        SkillGuideArrow.SetActive(false);
                    }
                }
                // Set on every call while the hero is dead, even after the visuals are done.
                this.isDead = true;
            }
            else
            {
                BigSpell spell = hero.BigSpell;
                float cd_rate = spell.CDRate;
                this.SetCD(cd_rate);
                // Ready requires both a fully run cooldown and a positive spell status; a full
                // cooldown with status 0 or less counts as not ready.
                if (spell.CDRate >= 1 && spell.Status > 0)
                {
                    // Entering the ready state restarts the pulse from 0 and enlarges the portrait
                    // to 1.2.
                    if (!readyTween.enabled)
                    {
                        readyTween.value = 0;
                        readyTween.enabled = true;
                        
                        gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        if (showHintArrow)
                        {
                            this.SkillGuideArrow.SetActive(true);
                            if (needShowGuider)
                            {
                                // Sent only for a level 0 user and only when arrows are shown; it
                                // goes to this object and its parents, carrying this portrait's
                                // index.
                                this.SendMessageUpwards("SkillCdOver", this.index);
                            }
                        }
                    }
                }
                else
                {
                    // Leaving the ready state undoes the pulse and scale exactly once, because the
                    // tween is disabled afterwards.
                    if (readyTween.enabled)
                    {
                        readyTween.value = 0;
                        readyTween.enabled = false;
                        gameObject.transform.localScale = new Vector3(1, 1, 1);
                        
                        if (showHintArrow)
                        {
                            this.SkillGuideArrow.SetActive(false);
                        }
                    }
 
                }
            }
            // Runs for both alive and dead heroes, so the HP bar value keeps updating even while
            // the bar is hidden.
            this.hpProgress.SetProgress(hero.HpRate);
        }


        // Use this for initialization
        void Awake()
        {
            // When an XDataSpellHeadWrapper is present, its references and index replace the
            // serialized ones and this component takes its enabled flag.
            XDataSpellHeadWrapper xData = GetComponent<XDataSpellHeadWrapper>();
            if (xData != null)
            {
                this.enabled = xData.enabled;
                this.icon = xData.icon;
                this.line = xData.line;
                this.iconFill = xData.iconFill;
                this.iconQuality = xData.iconQuality;
                this.IconDecoration = xData.IconDecoration;
                if (xData.hpProgress != null)
                {
                    // An existing ProgressBarView on the HP object is reused; one is added only if
                    // none is there.
                    this.hpProgress = xData.hpProgress.gameObject.GetComponent<ProgressBarView>();
                    if (this.hpProgress == null)
                    {
                        this.hpProgress = xData.hpProgress.gameObject.AddComponent<ProgressBarView>();
                    }
                }
                this.HeroSkillReadyIcon = xData.HeroSkillReadyIcon;
                this.LockSkill = xData.LockSkill;
                this.SkillGuideArrow = xData.SkillGuideArrow;
                this.StarSprite = xData.StarSprite;
                this.index = xData.index;
            }
        }

        /// <summary>
        /// Maps cooldown progress from 0 to 1 onto the fill amount and the marker's Y position.
        /// </summary>
        private void SetCD(float process)
        {
            iconFill.fillAmount = process;
            // Example: 0 gives (0*2-1)*37-2.5 = -39.5 and 0.5 gives -2.5; 1 would give 34.5 but is
            // forced to 37 below.
            float offsetY = (process * 2 - 1) * 37 - 2.5f;
            if (process >= 1f)
            {
                offsetY = 37;
            }
            line.transform.localPosition = new Vector3(0, offsetY, 0);
        }
    }
}
