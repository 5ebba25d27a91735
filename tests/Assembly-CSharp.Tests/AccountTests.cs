using System;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The account and dialog frames behind the city's scene (email binding, the name dialog, the
    /// tip, the description dialog), in the tests' run of the program: from their views'
    /// buttons, tapped through PlayerInput, to the request, what the view shows and what the client
    /// holds.
    /// </summary>
    public class AccountTests : IDisposable
    {
        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }

        readonly int exceptions;

        public AccountTests()
        {
            Assert.NotNull(Client);
            exceptions = Client.Exceptions.Count;
            Client.AtRest();
        }

        /// <summary>Fails the test on any exception the program logged while it ran.</summary>
        public void Dispose()
        {
            Assert.Empty(Client.Exceptions.Skip(exceptions));
        }

        static string Shown(string path)
        {
            return GameObject.Find("/" + path).GetComponent<UILabel>().text;
        }

        /// <summary>Taps the view's button, with the server answering the action as answer says, and returns the request once the client handled the reply.</summary>
        static PBBaseMessage Tap(string path, PBBaseMessage.Action action, Action<PBBaseMessage> answer = null)
        {
            int mark = Client.ReceivedCount;
            int log = Client.Log.Count;
            Client.Server.Answering = (request, reply) => { if (answer != null && request.action == action) answer(reply); };
            try
            {
                PlayerInput.Tap(path);
                PBBaseMessage sent = Client.WaitFor(action, mark);
                List<string> errors = Client.Log.Skip(log).Where(line => line.Contains("xception") || line.StartsWith("PlayerInput")).ToList();
                Assert.True(errors.Count == 0, string.Join("\n", errors));
                return sent;
            }
            finally
            {
                Client.Server.Answering = null;
            }
        }

        [Fact]
        public void EmailBindingFromTheBindEmailActivitySendsTheCodeThenBindsTheAddressAndCloses()
        {
            string email = Client.Server.Account.email;
            PBViewUserSimple player = App.Game.DataSysMgr.DataSysUser.ViewUser.userInfo;
            bool registered = player.reg_finished;
            // A registered account (the register job, LoginTests, completes it).
            player.reg_finished = true;
            try
            {
                // The bind-email activity's page, from the main view's activity button.
                PlayerInput.Tap("MainUI(Clone)/Values/ActivityBtn");
                Transform icons = GameObject.Find("/ActivityUI(Clone)/Pages/Icons/Grid").transform;
                UICamera.Tap(Enumerable.Range(0, icons.childCount).Select(i => icons.GetChild(i)).Single(i => i.Find("Name").GetComponent<UILabel>().text == "Bind email").gameObject);
                PlayerInput.Tap("ActivityUI(Clone)/Pages/EmailBinding/Bind");

                PlayerInput.Type("AccountMailUI(Clone)/Account", "new@example.com");
                PBBaseMessage code = Tap("AccountMailUI(Clone)/SendCode", PBBaseMessage.Action.accountVerifyCode);
                Assert.Equal("new@example.com", code.accountVerifyCode.request.email);
                Assert.Equal("text_2012", Shown("ToastUI(Clone)/MessageLabel"));

                PlayerInput.Type("AccountMailUI(Clone)/VerifyCode", "4321");
                PBBaseMessage bind = Tap("AccountMailUI(Clone)/Bind", PBBaseMessage.Action.bindEmail);

                Assert.Equal("new@example.com", bind.bindEmail.request.email);
                Assert.Equal("4321", bind.bindEmail.request.verifyCode);
                Assert.Equal("text_2015", Shown("ToastUI(Clone)/MessageLabel"));
                Assert.False(Frames.IsActive((int)GameFrameID.EmailBindingFrame));
                PlayerInput.Tap("ActivityUI(Clone)/Close");
            }
            finally
            {
                player.reg_finished = registered;
                Client.Server.Account.email = Client.Server.City.userInfo.email = email;
                Frames.DeActive((int)GameFrameID.EmailBindingFrame, false);
                Frames.DeActive((int)GameFrameID.ActivityFrame, false);
            }
        }

        [Fact]
        public void NameDialogAfterTheIntroOffersTheSuggestedNamesAndSetsTheOneConfirmed()
        {
            DataSysLocalAccount accounts = (DataSysLocalAccount)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT);
            string name = Client.Server.City.userInfo.name;
            string held = accounts.GetLastLoginUserAccount().lastUserName;
            // The names the login's reply suggested (GameData.json), offered in turn.
            List<string> names = Client.Server.Names;
            try
            {
                // The city's intro ends (its camera path, which is art, calls this at its end, as its skip button does).
                ((BuildingState)App.Game.GameStateMgr.ActiveState).OnCgOver();
                string offered = Shown("CreateNameDialogUI(Clone)/InputName/Label");
                Assert.Contains(offered, names);
                PlayerInput.Tap("CreateNameDialogUI(Clone)/RandomButton");
                string next = names[(names.IndexOf(offered) + 1) % names.Count];
                Assert.NotEqual(offered, next);
                Assert.Equal(next, Shown("CreateNameDialogUI(Clone)/InputName/Label"));

                PBBaseMessage sent = Tap("CreateNameDialogUI(Clone)/Confirm", PBBaseMessage.Action.SetName);

                Assert.Equal(next, sent.setName.request.name);
                Assert.Equal(next, accounts.GetLastLoginUserAccount().lastUserName);
                Assert.False(Frames.IsActive((int)GameFrameID.CreateNameFrame));
            }
            finally
            {
                Client.Server.City.userInfo.name = name;
                accounts.SetLastLoginedUserName(held);
                Frames.DeActive((int)GameFrameID.CreateNameFrame, false);
            }
        }

        [Fact]
        public void NameRefusedShowsTheErrorAndTheServersSuggestionAndKeepsTheDialog()
        {
            // The city's intro ends (its camera path, which is art, calls this at its end).
            ((BuildingState)App.Game.GameStateMgr.ActiveState).OnCgOver();
            try
            {
                PlayerInput.Type("CreateNameDialogUI(Clone)/InputName", "Taken");
                PBBaseMessage sent = Tap("CreateNameDialogUI(Clone)/Confirm", PBBaseMessage.Action.SetName, reply =>
                {
                    reply.setName.commonResponse = new PBCommonResponse { success = false, error = 5 };
                    reply.setName.response.name = "Taken2";
                });

                Assert.Equal("Taken", sent.setName.request.name);
                Assert.Equal("error_5", Shown("ToastUI(Clone)/MessageLabel"));
                Assert.Equal("Taken2", Shown("CreateNameDialogUI(Clone)/InputName/Label"));
                Assert.True(Frames.IsActive((int)GameFrameID.CreateNameFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.CreateNameFrame, false);
            }
        }

        [Fact]
        public void TipShowsItsTextAtTheIconAndATapClosesIt()
        {
            // As the main UI's population icon opens it.
            TipFrame tip = (TipFrame)Frames.GetFrame((int)GameFrameID.TipFrame);
            tip.Text = "Population 3/20";
            tip.Position = new Vector2(600f, 300f);
            Frames.Active((int)GameFrameID.TipFrame);

            Assert.Equal("Population 3/20", Shown("TipUI(Clone)/ContentLabel"));
            Transform label = GameObject.Find("/TipUI(Clone)/ContentLabel").transform;
            UILabel content = label.GetComponent<UILabel>();
            // Near the top right corner the label is kept 20 inside the screen's edges (1280 x 720,
            // measured from its centre); the arrow keeps the icon's x.
            Assert.Equal(new Vector3(640f - 20f - content.width, 360f - 20f - content.height, 0f), label.localPosition);
            Assert.Equal(new Vector3(600f, 360f - 20f - content.height, 0f), GameObject.Find("/TipUI(Clone)/Arrow").transform.localPosition);
            PlayerInput.Tap("TipUI(Clone)");

            Assert.False(Frames.IsActive((int)GameFrameID.TipFrame));
        }

        [Fact]
        public void DescriptionDialogShowsTheTextAndItsCloseClosesIt()
        {
            // The tavern from its building's menu (the tap on the building is the ray the stand-in
            // does not cast), and its description button.
            ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.HeroTavern));
            PlayerInput.Tap("BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/ButtonFeature");
            Client.RunFrames(2);
            PlayerInput.Tap("BistroUI(Clone)/NormalRoot/Root/Info");

            Assert.Equal("text_1310", Shown("DescriptionDialogUI(Clone)/Text"));
            PlayerInput.Tap("DescriptionDialogUI(Clone)/Close");

            Assert.False(Frames.IsActive((int)GameFrameID.DescriptionDialogFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.BistroFrame));
            PlayerInput.Tap("BistroUI(Clone)/NormalRoot/Root/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.BistroFrame));
        }
    }
}
