/*
 * A modal fade frame, with no scene blur and no show animation, that passes a caller's callback to
 * its UI wrapper when it opens. Show stores the callback and requests activation, and Active then
 * forwards it under the name SetFadeInCallback.
 */
using System;
using UnityEngine;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    public class FadingFrame : GUIFrame
    {
        private Action fadeInCallback;

        public FadingFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
            haveShowAnimation = false;
        }

        public static FadingFrame Instance = null;

        /// <summary>
        /// Does nothing while the frame is already active, so a second call during a fade drops its
        /// callback and the first one stays in place.
        /// </summary>
        public void Show(Action fadeInCallback)
        {
            if (!App.Game.GUIFrameMgr.IsActive(id))
            {
                this.fadeInCallback = fadeInCallback;
                App.Game.GUIFrameMgr.Active(id);
            }
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        /// <summary>
        /// Runs after base activation and forwards whatever fadeInCallback holds, which is null if
        /// Show was never used.
        /// </summary>
        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetFadeInCallback", fadeInCallback);
        }
    }
}
