/*
 * Shows a particle hint on a warrior just before its big spell is ready. Initiate finds the
 * warrior's first BigSpell and subscribes to that spell's trigger event and to the warrior's
 * state, miss and HP events. OnResLoaded then spawns the "PreSpell" prefab under the owner and
 * collects its particle systems. Update turns the hint on when the spell is almost ready and off
 * when its time runs out. Death, a miss, damage taken, enabling, disabling and the spell firing
 * all cut the hint short. DeactiveSpellHint and ActiveSpellHint are the only places that start or
 * stop the particles.
 */
using LBE;
using LBE.Actions;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace Assets.Scripts.GameLogic.LogicObjs.Component
{
    class PrespellComp : LogicObjComp
    {
        public override int ID
        {
            get { return 207; }
        }

        /// <summary>
        /// The first BigSpell found in the warrior's spells. If it stays null, no hint is created
        /// and the component disables itself once resources load.
        /// </summary>
        BigSpell bigSpell;
        bool isPrespellActive;
        Warrior source;
        GameObject spellHint;
        /// <summary>
        /// Seconds of hint left while isPrespellActive is true. OnTriggered also lowers it.
        /// </summary>
        float hintDuration = 0;

        ParticleSystem[] particleSystem;

        /// <summary>
        /// Must run before resources load, because OnResLoaded decides on bigSpell. The loop stops
        /// at the first BigSpell, so only one spell is tracked. If there is none, bigSpell ends up
        /// null and nothing is subscribed.
        /// </summary>
        public void Initiate(Warrior source)
        {
            this.source = source;

            foreach(var spell in source.Spells)
            {
                bigSpell = spell as BigSpell;
                if (bigSpell != null)
                {
                    bigSpell.Trigged += OnTriggered;
                    source.OnStateChanged += OnStateChanged;
                    source.OnMiss += OnMiss;
                    source.OnDeltaHp += OnDeltaHp;
                    return;
                }
            }
        }

        void OnStateChanged(Warrior.State newState, Warrior.State oldState)
        {
            switch(newState)
            {
                case Warrior.State.eDead:
                    DeactiveSpellHint();
                    break;
            }
        }

        // A dodge and a hurt are events of the warrior, not states.
        void OnMiss(Warrior self, Bullet bullet)
        {
            DeactiveSpellHint();
        }

        void OnDeltaHp(Warrior attacker, int spellType, float delta, DamageType damageType)
        {
            if (delta < 0)
            {
                DeactiveSpellHint();
            }
        }

        protected override void OnEnableInternal()
        {
            DeactiveSpellHint();
        }

        protected override void OnDisableInternal()
        {
            DeactiveSpellHint();
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            if (bigSpell != null)
            {
                spellHint = (GameObject)GameObject.Instantiate(App.ResourceMgr.LoadRes("PreSpell"));
                spellHint.transform.parent = this.OwnerGo.transform;
                spellHint.transform.localPosition = Vector3.zero;

                particleSystem = spellHint.GetComponentsInChildren<ParticleSystem>();

                // Raising the flag first makes the next call really stop the freshly spawned
                // particles. DeactiveSpellHint does nothing while the flag is false.
                isPrespellActive = true;
                DeactiveSpellHint();
            }
            else
            {
                // With no big spell, Update and the hint never run for this warrior.
                this.enabled = false;
            }
        }

        protected override void OnDestoryInternal()
        {
            base.OnDestoryInternal();
            if(bigSpell != null)
            {
                bigSpell.Trigged -= OnTriggered;
                source.OnStateChanged -= OnStateChanged;
                source.OnMiss -= OnMiss;
                source.OnDeltaHp -= OnDeltaHp;
            }
            GameObject.Destroy(spellHint);
        }

        void Update()
        {
            if(!source.IsFighting || bigSpell == null)
            {
                return;
            }
            
            if (isPrespellActive)
            {
                hintDuration -= Time.deltaTime;
                if(hintDuration <= 0 || !bigSpell.ValidState)
                {
                    DeactiveSpellHint();
                }
            }
            else
            {
                var waitingTime = bigSpell.EstimateReadyWaitTime;
                // The window is open at both ends. For example, 0.2 s left on a valid spell shows
                // the hint for 0.5 s, while a wait of exactly 0 does not show it.
                if(waitingTime < 0.3f && waitingTime > 0 && bigSpell.ValidState)
                {
                    ActiveSpellHint(0.5f);
                }
            }
        }

        void OnTriggered()
        {
            // Firing takes a full second off the hint. For example, 0.4 s left becomes -0.6, and
            // the next fighting Update clears the hint.
            hintDuration -= 1;
        }


        void DeactiveSpellHint()
        {
            // The guard makes repeated calls harmless. It also keeps this from touching
            // particleSystem before OnResLoaded fills it, because the flag starts false.
            if(isPrespellActive)
            {
                foreach (var p in particleSystem)
                {
                    p.Stop();
                }
                this.isPrespellActive = false;
            }
        }


        void ActiveSpellHint(float hintDuration)
        {
            if (!isPrespellActive)
            {
                foreach (var p in particleSystem)
                {
                    p.Play();
                }
                this.isPrespellActive = true;
                this.hintDuration = hintDuration;
            }
        }
    }
}
