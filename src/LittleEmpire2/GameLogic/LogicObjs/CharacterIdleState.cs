/*
 * Idle state for a character: on entering, every legacy Animation component in the character's
 * hierarchy is set to loop. It also listens for the ImageBallArrive event from construction until
 * Release, though the handler only casts the event.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.GameLogic.GameEvent;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// 闲置状态类。
    /// </summary>
    public class CharacterIdleState : LogicObjState
    {
        private GameObject imageBall;

        public CharacterIdleState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
            // The handler is registered once per state instance, when it is constructed, not on
            // Enter, and unregistered on Release.
            App.Game.EventMgr.RegisterHandler(EventID.ImageBallArrive, ImageBallArrive);
        }

        public override void Release()
        {
            App.Game.EventMgr.UnRegisterHandler(EventID.ImageBallArrive, ImageBallArrive);
        }

        public override void Enter()
        {
            Animation[] objAni = Mgr.Owner.Go.GetComponentsInChildren<Animation>();
            foreach (var item in objAni)
            {
                item.GetComponent<Animation>().wrapMode = WrapMode.Loop;
            }
        }

        public override void Update()
        {
        }

        public override void Exit()
        {
        }

        public void ImageBallArrive(LittleEmpire2.GameLogic.GameEvent.Event even)
        {
            // The as cast yields null when the event is not a NorGameEvent.
            var e = even as NorGameEvent;
        }
    }
}
