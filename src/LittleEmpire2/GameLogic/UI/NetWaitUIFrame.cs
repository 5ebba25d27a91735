/*
 * Network wait overlay driven by the static OnHttpStart and OnHttpEnd hooks around HTTP batches. A
 * batch counts as background, and shows no overlay, when every request was queued in
 * BackgroundMsgs or every request's action is in the fixed background set. Otherwise the frame
 * with ID NetWaitProgressGUIFrame is activated. On activation the frame shows either a progress
 * bar, when the batch holds a GetConf request, or a loading ball with a tip, login or
 * config-update text. OnHttpStart writes to Instance, so a frame must have been constructed first.
 */
using System;

using System.Collections.Generic;
using rpc;
using System.Linq;
using UnityEngine;
using LittleEmpire2.Base.Util;
using Object = UnityEngine.Object;

namespace LittleEmpire2.GameLogic.UI
{
    internal class NetWaitUIFrame : GUIFrame
    {
        #region fields

        public static NetWaitUIFrame Instance;
        /// <summary>
        /// Actions whose requests never show the overlay. The set is filled once in the static
        /// constructor.
        /// </summary>
        private static HashSet<PBBaseMessage.Action> BackgroundActionSet;
        /// <summary>
        /// Specific request objects that callers mark as background for the next batch. They are
        /// matched by Contains and cleared on every check, whether or not they matched.
        /// </summary>
        public static List<PBBaseMessage> BackgroundMsgs;
        #endregion

        #region Constructors

        public NetWaitUIFrame(int id)
            : base(id)
        {
            isModal = true;
            needBlurScene = false;
            haveShowAnimation = false;
            needResBarType = ENeedResBarType.eIgnore;

            Instance = this;
        }

        static NetWaitUIFrame()
        {
            Instance = null;

            BackgroundMsgs = new List<PBBaseMessage>();

            BackgroundActionSet = new HashSet<PBBaseMessage.Action>();
            BackgroundActionSet.Add(PBBaseMessage.Action.LoadAllUserData);
            BackgroundActionSet.Add(PBBaseMessage.Action.ArenaSearchReq);
            BackgroundActionSet.Add(PBBaseMessage.Action.ArenaChallenge);
            BackgroundActionSet.Add(PBBaseMessage.Action.ArenaReset);
            BackgroundActionSet.Add(PBBaseMessage.Action.ArenaSweep);
            BackgroundActionSet.Add(PBBaseMessage.Action.CrusadeReset);
            BackgroundActionSet.Add(PBBaseMessage.Action.NormalAttackResult);
            BackgroundActionSet.Add(PBBaseMessage.Action.ArenaSearchReq);
            BackgroundActionSet.Add(PBBaseMessage.Action.ArenaChallenge);
            BackgroundActionSet.Add(PBBaseMessage.Action.PvpStatusReq);
            BackgroundActionSet.Add(PBBaseMessage.Action.GetWorldBossInfo);
        }
        #endregion

        #region methods

        public static void OnHttpStart(List<PBBaseMessage> requests)
        {
            if (!IsAllBackgroundRequests(requests))
            {
                // Progress mode is on when any request in the batch is GetConf. It is written
                // before activation because Active reads it.
                Instance.isProgressMode = requests.Any((e) => e.action == PBBaseMessage.Action.GetConf);
                App.Game.GUIFrameMgr.Active((int)GameFrameID.NetWaitProgressGUIFrame);

                // A batch holding only a single SvrTime request skips the boat fade-in; any other
                // batch keeps the fade-in.
                if (requests.Count == 1 && requests[0].action == PBBaseMessage.Action.SvrTime)
                {
                    if (null != Instance)
                    {
                        Instance.shouldDismissFadeInEffect = true;
                    }
                }
                else
                {
                    if (null != Instance)
                    {
                        Instance.shouldDismissFadeInEffect = false;
                    }
                }
            }
        }
        
        public static void OnHttpEnd()
        {
            if (null != Instance)
            {
                // Clears progress mode before closing, so the next activation shows the bar only
                // if OnHttpStart sets it again.
                Instance.isProgressMode = false;
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.NetWaitProgressGUIFrame);
        }

        private static bool IsAllBackgroundRequests(List<PBBaseMessage> requests)
        {
            // BackgroundMsgs is tested first and then emptied, so marks last for exactly one
            // batch. For an empty batch All returns true, so an empty list counts as background
            // and shows nothing.
            var isAllBackgroundRequest = requests.All((e) => BackgroundMsgs.Contains(e));
            BackgroundMsgs.Clear();
            if (!isAllBackgroundRequest)
            {
                // Fallback check: every action must be in BackgroundActionSet, so a single
                // foreground action makes the whole batch show the overlay.
                isAllBackgroundRequest = requests.All((e) => BackgroundActionSet.Contains(e.action));
            }
            return isAllBackgroundRequest;
        }

        private bool shouldDismissFadeInEffect;
        private bool isProgressMode; /*进度条模式*/
        /// <summary>
        /// These flags choose the loading text. DeActive resets both, so callers must set them
        /// before each showing.
        /// </summary>
        public bool isFirstLogin;
        public bool isConfUpdateing;



        public override void Active()
        {
            base.Active();
            needBlurScene = false;
            // Child objects are found by path under Root, and a null Root skips all of this setup.
            if (null != Root)
            {
                GameObject loadingIns = Root.transform.FindChild("LoadingBall").gameObject;
                GameObject progressIns = Root.transform.FindChild("ProgressBarGroup").gameObject;

                progressIns.SetActive(isProgressMode);
                loadingIns.SetActive(!isProgressMode);

                if (!isProgressMode)
                {
                    if (shouldDismissFadeInEffect)
                    {
                        DismissFadeInEffect();
                    }
                    var tmpDesc = Root.transform.FindChild("LoadingBall/WaitingBoat/desc");
                    if (null != tmpDesc)
                    {
                        // Config-update text takes priority over the first-login text, which takes
                        // priority over a tip from TipLabel.GetTip.
                        if (this.isConfUpdateing)
                        {
                            tmpDesc.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_2009");
                        }
                        else
                        {
                            tmpDesc.GetComponent<UILabel>().text = isFirstLogin ? MultilanguageMgr.GetMutiText("frist_login_net_wait") : TipLabel.GetTip();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the boat at once: full alpha, its fade and move tweens turned off, and its
        /// background made almost transparent.
        /// </summary>
        private void DismissFadeInEffect()
        {
            var boat = Root.transform.FindChild("LoadingBall/WaitingBoat");
            if (boat != null)
            {
                var sprite = boat.GetComponent<UISprite>();
                if (sprite != null)
                {
                    sprite.alpha = 1f;
                }

                var fadeInCompoent = boat.GetComponent<TweenAlpha>();
                if (fadeInCompoent != null)
                {
                    fadeInCompoent.enabled = false;
                }


                var moveCompoent = boat.GetComponent<TweenPosition>();
                if (moveCompoent != null)
                {
                    moveCompoent.enabled = false;
                }

                var background = Root.transform.FindChild("LoadingBall/WaitingBoat/Background");
                if (background != null)
                {
                    var bgSprite = background.GetComponent<UISprite>();
                    if (bgSprite != null)
                    {
                        bgSprite.alpha = 0.01f;//set an approximate zero value
                    }
                }
            }
        }

        public override void DeActive()
        {
            base.DeActive();
            needBlurScene = false;
            this.isFirstLogin = false;
            this.isConfUpdateing = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        public override bool OnAndroidBackButton()
        {
            return true;
        }

        private void HandleXMessage(GUIMsg msg)
        {

        }
        

        #endregion
    }
}
