/*
 * Tracks active effects by GameObject instance ID and owns two lazily created HP display
 * containers. Removal happens in two phases: RemoveEffect only queues an ID, and Sync, run from
 * Update and Clear, destroys and forgets the queued effects. AddEffect on an object already
 * tracked restarts its existing Effect, so an ID that is queued and then added again before the
 * next Sync is still destroyed there. Clear flushes the queue, destroys every effect and both
 * containers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2
{
    public class EffectMgr
    {
        private HPTextContainerWrapper TextContainer;
        private HPProgressBarContainerWrapper HpBarContainer;

        /// <summary>
        /// Keyed by GetInstanceID, so there is one entry per GameObject; the stored poolName is the
        /// one from the first AddEffect call.
        /// </summary>
        private Dictionary<int, Effect> effects = new Dictionary<int, Effect>();
        /// <summary>
        /// A set, so queuing the same object twice still destroys it only once.
        /// </summary>
        private HashSet<int> waitRemoveIds = new HashSet<int>();

        public EffectMgr() { }

        public void Clear()
        {
            // Flushing the queue first means queued effects are destroyed once, in Sync, before
            // the remaining ones are destroyed below.
            Sync();
            if (effects.Count > 0)
            {
                foreach (var pair in effects.Values)
                {
                    pair.Destroy();
                }
                effects.Clear();
            }
            if (TextContainer != null)
            {
                UnityEngine.Object.Destroy(TextContainer.gameObject);
                TextContainer = null;
            }
            if (HpBarContainer != null)
            {
                UnityEngine.Object.Destroy(HpBarContainer.gameObject);
                HpBarContainer = null;
            }
        }

        public void RemoveEffectSmooth(GameObject go)
        {
            // Untracked objects are ignored; a tracked one fades through Effect.RemoveSmooth,
            // which may call back into RemoveEffect.
            if (null == go)
                return;
            int goId = go.GetInstanceID();
            if (effects.ContainsKey(goId))
            {
                effects[goId].RemoveSmooth();
            }
        }

        public void RemoveEffect(GameObject go)
        {
            if (null == go)
                return;
            int goId = go.GetInstanceID();
            if (effects.ContainsKey(goId))
            {
                waitRemoveIds.Add(goId);
            }
        }

        public void AddEffect(GameObject go, string poolName)
        {
            // Unlike the removal methods, this has no null check, so go must not be null.
            int goId = go.GetInstanceID();
            Effect effect;
            if (effects.ContainsKey(goId))
            {
                effect = effects[goId];
            }
            else
            {
                effect = new Effect(go, poolName);
                effects.Add(goId, effect);
            }
            effect.Start();
        }

        public void Update()
        {
            Sync();
        }

        private void Sync()
        {
            if (waitRemoveIds.Count > 0)
            {
                foreach (var id in waitRemoveIds)
                {
                    if (effects.ContainsKey(id))
                    {
                        // Destroy returns the object to its pool before its entry is dropped from
                        // effects.
                        effects[id].Destroy();
                        effects.Remove(id);
                    }
                }
                waitRemoveIds.Clear();
            }
        }

        public void FreezingAll(bool freeze)
        {
            foreach (var pair in effects.Values)
            {
                pair.EnableFreezing(freeze);
            }
        }

        public void Freezing(GameObject go, bool freeze)
        {
            if (go == null)
                return;

            int goId = go.GetInstanceID();

            if (effects.ContainsKey(goId))
            {
                effects[goId].EnableFreezing(freeze);
            }
        }

        public HPProgressBarContainerWrapper GetHpProgressContainer()
        {
            if (HpBarContainer == null)
            {
                // Created once from the loaded resource and then cached; Clear destroys it so that
                // the next call builds a fresh one.
                GameObject HPBarContainer = GameObject.Instantiate(App.ResourceMgr.LoadRes("HPProgressBarContainer")) as GameObject;
                HpBarContainer = HPBarContainer.GetComponent<HPProgressBarContainerWrapper>();
            }
            return HpBarContainer;
        }

        public HPTextContainerWrapper GetHpTextContainer()
        {
            if (TextContainer == null)
            {
                GameObject HPTextContainer = GameObject.Instantiate(App.ResourceMgr.LoadRes("HPTextContainer")) as GameObject;
                TextContainer = HPTextContainer.GetComponent<HPTextContainerWrapper>();
            }
            return TextContainer;
        }
    }
}
