/*
 * Reuses weapon components so projectile objects are not loaded and instantiated for every shot,
 * keeping them in one shared queue. Fetch chooses the fly image from the skill config, takes the
 * first live queued component or instantiates the WeaponObj resource, then initialises and
 * activates it. Recycle hides a weapon and queues it for a later Fetch. Clear destroys every
 * queued object and empties the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;

namespace Assets.Scripts.GameLogic.LogicObjs.Weapon
{
    class WeaponsPool
    {
        /// <summary>
        /// The constructor is private, so every caller goes through this one instance and shares
        /// its queue.
        /// </summary>
        public static readonly WeaponsPool Instance = new WeaponsPool();

        /// <summary>
        /// Holds hidden weapons in the order they were returned. A queued component whose object
        /// Unity has destroyed compares equal to null, and Fetch and Clear skip such entries.
        /// </summary>
        Queue<WeaponComp> weapons = new Queue<WeaponComp>();

        private WeaponsPool()
        {
        }

        public WeaponComp Fetch(LBE.Actions.WeaponAction action)
        {
            // Default fly image. It is kept when the skill type is 0 or when the skill config has
            // an empty flyEffect.
            string imageName = "imageBall";
            config.PBSkillConf skillConfig = App.Game.ConfigureMgr.GetSkillConf(action.SpellConfig.type);
            if (action.SpellConfig.type != 0)
            {
                if (skillConfig == null)
                {
                    Logger.LogError("can't find skill config, gid: " + action.SpellConfig.type);
                    // Nothing has been dequeued at this point, so the pool is unchanged and the
                    // caller receives null.
                    return null;
                }

                if (!string.IsNullOrEmpty(skillConfig.flyEffect))
                {
                    imageName = skillConfig.flyEffect;
                }
            }
            else
            {
                Logger.LogError("can't find warroir config, gid: " + action.Source.Config.type);
            }

            WeaponComp weaponComp = null;
            WeaponComp pooledWeapon = null;
            // Discards null entries until it finds a live one. If the queue runs out first,
            // pooledWeapon ends as null and a new object is created below.
            while (weapons.Count > 0)
            {
                pooledWeapon = weapons.Dequeue();
                if (pooledWeapon != null)
                {
                    pooledWeapon.enabled = true;
                    break;
                }
            }

            if (pooledWeapon == null)
            {
                UnityEngine.Object prefab = Resources.Load("WeaponObj");

                GameObject weaponObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
                weaponComp = weaponObject.GetComponent<WeaponComp>();
                if (weaponComp == null)
                {
                    weaponComp = weaponObject.AddComponent<WeaponComp>();
                }
            }else
	        {
                weaponComp = pooledWeapon;
	        }

            // Initiate runs before SetActive(true), so a reused weapon is set up for the new
            // action before it becomes visible.
            weaponComp.Initiate(action, imageName);
            weaponComp.gameObject.SetActive(true);
            return weaponComp;
        }

        public void Recycle(WeaponComp weapon)
        {
            // The weapon is deactivated before it is queued, so it stays hidden until Fetch
            // reactivates it.
            weapon.gameObject.SetActive(false);
            weapons.Enqueue(weapon);

        }

        public void Clear()
        {
            foreach (WeaponComp w in weapons)
            {
                if (w != null)
                {
                    GameObject.Destroy(w.gameObject);
                }
            }
            weapons.Clear();
        }
    }
}
