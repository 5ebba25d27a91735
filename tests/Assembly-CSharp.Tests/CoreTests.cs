using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The rules of the core (game states, frames, data systems, the reply path) that the jobs rest
    /// on, through the program as it starts and joins them.
    /// </summary>
    public class CoreTests : IDisposable
    {
        const float Frame = 1f / 30f;

        readonly int exceptions = GameClient.Shared.Exceptions.Count;

        /// <summary>Fails the test on any exception the program logged while it ran.</summary>
        public void Dispose()
        {
            Assert.Empty(GameClient.Shared.Exceptions.Skip(exceptions));
        }

        // The program, logged in and in the city state; the tests share it.
        static void StartProgram()
        {
            Assert.NotNull(GameClient.Shared);
        }

        // A frame of the global UI, as GUIFrameFact.BuildGlobalUI builds it once the bundles are in.
        static T GlobalFrame<T>(GameFrameID id) where T : GUIFrame
        {
            return App.Game.GUIFrameMgr.GetFrame((int)id) as T ?? App.Game.GUIFrameMgr.GUIFrameBuilder.BuildGuiFrame<T>((int)id);
        }

        // Game states

        [Fact]
        public void SwitchToTheRunningStateWithoutSceneKeepsItRunning()
        {
            StartProgram();
            GameStateMgr states = App.Game.GameStateMgr;
            GameState running = states.ActiveState;
            List<string> log = new List<string>();
            Action<string, LogType> listen = (text, type) => log.Add(text);
            Debug.logged += listen;

            // As BattleSceneController.Transit goes on to a battle's next wave.
            states.SwitchTo(running.ID, null);
            Debug.logged -= listen;

            Assert.Same(running, states.ActiveState);
            // Neither left nor entered again (GameStateMgr logs each entry), so its data stays.
            Assert.DoesNotContain(log, text => text.Contains("enter state"));
        }

        // Frames

        [Fact]
        public void FrameWhoseDeActiveClosesItselfCloses()
        {
            StartProgram();
            GlobalFrame<GoToEvaluateGUIFrame>(GameFrameID.GoToEvaluateGUIFrame);
            GUIFrameMgr frames = App.Game.GUIFrameMgr;
            frames.Active((int)GameFrameID.GoToEvaluateGUIFrame);

            // GoToEvaluateGUIFrame.DeActive closes the frame by its id again (Clean).
            frames.DeActive((int)GameFrameID.GoToEvaluateGUIFrame, false);

            Assert.False(frames.IsActive((int)GameFrameID.GoToEvaluateGUIFrame));
        }

        [Fact]
        public void FrameGetsANewViewAtEachOpeningAndDropsItAfterClosing()
        {
            StartProgram();
            GUIFrame frame = GlobalFrame<GoToEvaluateGUIFrame>(GameFrameID.GoToEvaluateGUIFrame);
            GUIFrameMgr frames = App.Game.GUIFrameMgr;

            frames.Active(frame.ID);
            GameObject first = frame.Root;
            Assert.True(first.activeSelf);
            // The closing code may still read the view (PlayerInfoFrame reads the sign after
            // closing); it is gone once the frame has ended.
            frames.DeActive(frame.ID, false);
            Assert.Same(first, frame.Root);
            PlayerLoop.RunFrame(Frame);
            Assert.True(frame.Root == null);

            // A wrapper that reads its data only in Start reads it again.
            frames.Active(frame.ID);
            Assert.True(frame.Root != null);
            Assert.NotSame(first, frame.Root);
            frames.DeActive(frame.ID, false);
        }

        [Fact]
        public void ItemConfirmOpensAtOneAfterAnEarlierUseRaisedTheCount()
        {
            StartProgram();
            GUIFrameMgr frames = App.Game.GUIFrameMgr;
            PBViewItem held = BagFrame.viewItem;
            // The bag's item, three of it, as the bag's sell hands it over.
            BagFrame.viewItem = new PBViewItem { id = 1, gid = 50000003, count = 3 };
            try
            {
                frames.Active((int)GameFrameID.ItemConfirmFrame);
                PlayerInput.Tap("ItemConfirmUI(Clone)/Increase");
                PlayerInput.Tap("ItemConfirmUI(Clone)/Close");
                PlayerLoop.RunFrame(Frame);

                frames.Active((int)GameFrameID.ItemConfirmFrame);
                Assert.Equal("1", GameObject.Find("/ItemConfirmUI(Clone)/Num").GetComponent<UILabel>().text);
                PlayerInput.Tap("ItemConfirmUI(Clone)/Close");
                PlayerLoop.RunFrame(Frame);
            }
            finally
            {
                BagFrame.viewItem = held;
            }
        }

        // Data systems

        [Fact]
        public void DataSystemsCountDownEachFrame()
        {
            StartProgram();
            DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            PBViewItem item = new PBViewItem { leftTime = 5 };
            user.ViewUser.items.Add(item);

            // DataSysItem takes a second off each running item's leftTime once a second has passed.
            for (int f = 0; f < 60 && item.leftTime == 5; f++)
            {
                PlayerLoop.RunFrame(Frame);
            }
            user.ViewUser.items.Remove(item);

            Assert.Equal(4, item.leftTime);
        }
    }
}
