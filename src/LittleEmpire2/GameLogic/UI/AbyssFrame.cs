/*
 * Opens the abyss map window in place of the main UI. ShowFrame stores the chapter button
 * positions and an optional instance id on Instance, then activates the frame by its fixed
 * GameFrameID. Active sends the positions to the view, looks up the instance config to activate a
 * chapter, and then hides the main UI frame. DeActive brings the main UI back. The Android back
 * button is routed to the view's close handler.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 深渊副本窗口
    /// </summary>
    public class AbyssFrame : GUIFrame
    {
        public AbyssFrame(int id) : base(id)
        {
            Instance = this;
            isModal = false;
            needBlurScene = false;
            haveShowAnimation = false;
        }
        public static AbyssFrame Instance = null;

        private List<Vector3> buttonPositions;
        /// <summary>
        /// Null means no chapter is activated on show. An id with no matching config only logs a
        /// warning.
        /// </summary>
        private int? instanceID;

        public static void ShowFrame(List<Vector3> positions, int? instanceID)
        {
            Instance.buttonPositions = positions;
            Instance.instanceID = instanceID;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.AbyssFrame);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
            // When no positions are given, "UpdateChapterPositions" is not sent and the view keeps
            // its previous layout.
            if (buttonPositions != null)
            {
                CallWapperFunction("UpdateChapterPositions", buttonPositions);
            }

            if (instanceID.HasValue)
            {
                AbyssInstanceConfig instance = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceConfig(instanceID.Value);
                if (instance != null)
                {
                    CallWapperFunction("ActivateChapter", instance);
                }
                else
                {
                    Logger.LogWarning("Failed to get config for abyss instance: " + instanceID.Value);
                }
            }

            // The main UI is hidden here and reactivated in DeActive, so opening and closing this
            // window keep the two paired.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MainUIFrame, false);
        }

        public override void DeActive()
        {
            base.DeActive();
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
        }

        public override bool OnAndroidBackButton()
        {
            CallWapperFunction("OnCloseBtn", null);
            // Returning true reports the back press as handled after the view's "OnCloseBtn" has
            // run.
            return true;
        }
    }
}
