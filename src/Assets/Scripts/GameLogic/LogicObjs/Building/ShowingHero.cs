/*
 * Keeps one clan hero character shown under a given Transform and in step with a ClanPlayer
 * record. Refresh returns at once when the record is null. Otherwise it creates the character only
 * when the hero type differs from the previously shown record, and attaches a ShowingHeroComp to
 * it. On each such call it then pushes the dead flag (Hp at or below zero) and the click callback
 * into that component. Destroy releases the character.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Camera;

namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    class ShowingHero
    {

        private Transform root;
        /// <summary>
        /// The spawned character; null until the first Refresh that creates one, and null again
        /// after Destroy.
        /// </summary>
        private LittleEmpire2.GameLogic.LogicObjs.LogicObj go;
        /// <summary>
        /// The record from the previous Refresh; RefreshHero compares against its HeroType to
        /// decide whether to rebuild the character.
        /// </summary>
        private ClanPlayer data;

        public ShowingHero(Transform root)
        {
            this.root = root;
        }

        public void Destroy()
        {
            if (go != null)
            {
                go.Release();
                go = null;
            }
        }

        public void Refresh(ClanPlayer data, System.Action clickDelegate)
        {
            if (data == null)
                return;

            // RefreshHero runs before data is assigned so that its comparison sees the old record;
            // with these two lines swapped, a hero type change would never rebuild the character.
            RefreshHero(data.HeroType, data.Hp <= 0, clickDelegate);
            this.data = data;
        }

        private void RefreshHero(int heroType, bool dead, System.Action clickDelegate)
        {
            if (data == null || data.HeroType != heroType)
            {
                if (go != null)
                {
                    go.Release();
                    go = null;
                }

                // Any earlier character is released first, then a new one is spawned under root
                // with a freshly generated id.
                go = LittleEmpire2.GameLogic.LogicObjs.LogicObjFactory.CreateCharacter(
                    LittleEmpire2.Base.Util.SysUtil.GenId(),
                    LogicObjTypeID.OT_CLAN_HERO, heroType,
                    root,
                    new Vector3(0, 0, 2.5f), 7);
                Logger.LogYellow("Hero Root: " + root.transform.position);
                go.AddCompImmediate<ShowingHeroComp>(LogicObjCompID.COMPID_CLAN_HERO, true, null);
            }

            var heroComp = go.GetComp<ShowingHeroComp>(LogicObjCompID.COMPID_CLAN_HERO);
            heroComp.ShowAsDead(dead);
            heroComp.ClickDelegate = clickDelegate;
        }
    }
}
