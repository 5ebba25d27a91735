/*
 * Runs the built player as a child process against an in-process game server and checks the
 * account flows from what the player logs and what the server receives. The constructor starts a
 * GameServer.Server on a loopback port, then builds this test's own data folder from the project's
 * Resources with a Deployment.json pointing at that server. Play writes the steps to an input
 * script, runs UnityPlayer.dll on the folder, and gathers stdout and stderr into one log. Screens
 * cuts that log into the blocks that each "screen" step printed, Received snapshots the server's
 * recorded messages, and Stored reads the player's saved prefs file. Dispose stops the server and
 * removes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using rpc;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The account jobs from the start, as the player runs them: each test starts the player
    /// stand-in (the built UnityPlayer) with an input script and a data folder of its own, whose
    /// settings point the game at the server stand-in this test serves on a free port, and reads
    /// what the game's log shows (its "screen" steps) and what the server received.
    /// </summary>
    public class LoginTests : IDisposable
    {
        // The frame by which the boot has long reached the quick-login view, and the frames given
        // to a request and its reply.
        const int Booted = 150;
        const int Reply = 90;

        /// <summary>
        /// A fresh GUID per test-class instance, so tests never share a data folder, input script
        /// or saved prefs.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "login-test-" + Guid.NewGuid().ToString("N"));
        GameServer.Server server;

        public LoginTests()
        {
            // Binding port 0 lets the OS pick a free port; the listener is stopped before the
            // server starts so the server can take that port.
            TcpListener port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            server = new GameServer.Server("http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/");
            port.Stop();
            server.Start();
            // The game's data: the project's Resources, with the settings pointing at this server.
            string resources = Path.Combine(RepoRoot(), "src", "Assets", "Resources");
            string data = Path.Combine(folder, "Assets", "Resources");
            // Copies every file under Resources and keeps its subfolder through the relative path;
            // each target directory is created first because File.Copy does not create
            // directories.
            foreach (string file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(data, Path.GetRelativePath(resources, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Written after the copy so it replaces any Deployment.json that came with Resources;
            // the server's URL is placed into the JSON string as it is.
            File.WriteAllText(Path.Combine(data, "Deployment.json"), "{\"Server\":{\"Urls\":[\"" + server.Url + "\"]}}");
        }

        public void Dispose()
        {
            server.Dispose();
            // An IOException during cleanup is ignored so disposal still finishes; any other
            // exception type propagates.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// CallerFilePath fills in this source file's compile-time path, and two levels up from
        /// tests/Assembly-CSharp.Tests is the repository root.
        /// </summary>
        static string RepoRoot([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
        }

        string Play(int after, params string[] steps)
        {
            return Play(after, null, steps);
        }

        /// <summary>Runs the player with the input script's steps ("at FRAME STEP") and the frames after the last
        /// step, and returns its log; each line of the log goes to onLine as it comes.</summary>
        string Play(int after, Action<string> onLine, params string[] steps)
        {
            // Every step must read "at FRAME ..." so its second word parses as an int; the run
            // length is the latest frame plus after, e.g. "at 150 screen" with after 5 gives 155
            // frames. An empty steps array makes Max throw.
            int frames = steps.Max(step => int.Parse(step.Split(' ')[1])) + after;
            string script = Path.Combine(folder, "input.txt");
            File.WriteAllLines(script, steps);
            // DOTNET_HOST_PATH is set when the tests run under the dotnet host; otherwise "dotnet"
            // is taken from PATH.
            ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                WorkingDirectory = folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"), "--frames", frames.ToString(), "--data", Path.Combine(folder, "Assets"), "--input", script })
                start.ArgumentList.Add(arg);
            // Points the player's persistent data into this test's folder, which is where Stored
            // reads PlayerPrefs.txt.
            start.Environment["UNITY_PLAYER_DATA"] = Path.Combine(folder, "PlayerData");
            StringBuilder log = new StringBuilder();
            using (Process player = new Process { StartInfo = start })
            {
                // One handler serves both streams, so errors and output interleave in a single
                // log. The events arrive on background threads, which is why the append is locked,
                // and onLine is called from those threads while the player is still running.
                DataReceivedEventHandler read = (sender, e) =>
                {
                    // A null Data marks the end of that stream.
                    if (e.Data == null) return;
                    lock (log) log.Append(e.Data).Append('\n');
                    if (onLine != null) onLine(e.Data);
                };
                player.OutputDataReceived += read;
                player.ErrorDataReceived += read;
                player.Start();
                player.BeginOutputReadLine();
                player.BeginErrorReadLine();
                // Waits at most two minutes and then kills the whole process tree; the
                // parameterless WaitForExit afterwards also waits for the redirected streams to
                // drain, so the log is complete.
                if (!player.WaitForExit(120000)) player.Kill(true);
                player.WaitForExit();
            }
            return log.ToString();
        }

        /// <summary>What each "screen" step showed, in order: a line for each label, input and toggle.</summary>
        static List<string[]> Screens(string log)
        {
            // Play joins lines with '\n', so each marker splits the log cleanly and Skip(1) drops
            // whatever came before the first screen. Each block keeps its leading lines that
            // contain "(Clone)/" and stops at the first line that does not: "Log:
            // Screen:\nA(Clone)/L label \"x\"\nother" gives one block holding just the label line.
            return log.Split("Log: Screen:\n").Skip(1)
                .Select(s => s.Split('\n').TakeWhile(l => l.Contains("(Clone)/")).ToArray())
                .ToList();
        }

        static void NoExceptions(string log)
        {
            // Depends on the summary line the player prints at exit, which reports the number of
            // frames and exceptions.
            Assert.Contains(" frames, 0 exceptions.", log);
        }

        List<T> Received<T>()
        {
            // Copies the list under a lock on the list itself, so callers iterate a snapshot
            // rather than the live collection.
            lock (server.Received) return server.Received.OfType<T>().ToList();
        }

        List<PBBaseMessage> Received(PBBaseMessage.Action action)
        {
            return Received<PBBaseMessage>().Where(m => m.action == action).ToList();
        }

        string Stored(string key)
        {
            string prefs = File.ReadAllText(Path.Combine(folder, "PlayerData", "Persistent", "PlayerPrefs.txt"));
            // Each prefs line is "key\tvalue"; First throws if the key was never saved, and Trim
            // strips a trailing '\r' or other whitespace.
            return prefs.Split('\n').Select(l => l.Split('\t')).First(l => l[0] == key)[1].Trim();
        }

        [Fact]
        public void BootAsksTheServerListAndShowsItsServerAndPlayerOnQuickLogin()
        {
            // Set before Play so the server-list reply carries these names to the quick-login
            // view.
            server.Servers[0].name = "Harbor";
            server.City.userInfo.name = "Aldric";

            string log = Play(5, "at " + Booted + " screen");

            // Assert.Single also proves that the boot sent the server-list request exactly once.
            PBGetServerListMessage2 request = Assert.Single(Received<PBGetServerListMessage2>());
            Assert.Equal("1.0.0", request.commonRequest.version);
            string[] screen = Assert.Single(Screens(log));
            Assert.Contains("AccountQuickLoginUI(Clone)/ServerButton/ServerLabel label \"Harbor\"", screen);
            Assert.Contains("AccountQuickLoginUI(Clone)/NameLabel label \"Aldric\"", screen);
            Assert.Equal("1001", Stored("LastLoginedAccountID"));
            NoExceptions(log);
        }

        [Fact]
        public void QuickLoginLogsTheStoredAccountInOnItsServerAndEntersTheCity()
        {
            // Reply frames after the tap leave time for the login round trip and the move into the
            // city state.
            string log = Play(Reply,
                "at " + Booted + " tap AccountQuickLoginUI(Clone)/QuickLogin");

            PBLoginMessage login = Assert.Single(Received(PBBaseMessage.Action.Login)).login;
            Assert.Equal(1001, login.request.id);
            Assert.Equal(1, login.request.serverId);
            // The player's record from the reply, then the switch to the city state.
            Assert.Contains("Login State: Player Lv.2 enters the city", log);
            Assert.Contains("Building State Begin...", log);
        }

        [Fact]
        public void AccountLoginWithoutPasswordShowsItsMessageAndSendsNothingThenLogsInWithBoth()
        {
            int at = Booted;
            // The first Login tap has no password; the screen five frames later should show the
            // message with the password field still empty.
            string log = Play(5,
                "at " + at + " tap AccountQuickLoginUI(Clone)/SwitchAccountButton",
                "at " + (at + 5) + " type AccountLoginUI(Clone)/Account player@example.com",
                "at " + (at + 6) + " tap AccountLoginUI(Clone)/Login",
                "at " + (at + 10) + " screen",
                "at " + (at + 15) + " type AccountLoginUI(Clone)/Password secret1",
                "at " + (at + 16) + " tap AccountLoginUI(Clone)/Login",
                "at " + (at + 16 + Reply) + " screen");

            // Exactly one GetServerList message overall shows that the password-less tap sent
            // nothing, and that the second tap sent both fields.
            PBGetServerListMessage.PBRequest request = Assert.Single(Received(PBBaseMessage.Action.GetServerList)).getServerList.request;
            Assert.Equal("player@example.com", request.email);
            Assert.Equal("secret1", request.password);
            List<string[]> screens = Screens(log);
            // screens[0] comes from the step at at+10 and screens[1] from the one after the second
            // tap's reply.
            Assert.Contains("ToastUI(Clone)/MessageLabel label \"text_168\"", screens[0]);
            Assert.Contains("AccountLoginUI(Clone)/Password input \"\"", screens[0]);
            // The server list of the account: quick login again, the login view closed.
            Assert.Contains("AccountQuickLoginUI(Clone)/NameLabel label \"Player\"", screens[1]);
            Assert.DoesNotContain(screens[1], l => l.StartsWith("AccountLoginUI"));
            NoExceptions(log);
        }

        [Fact]
        public void RegisterCompletesTheDeviceAccountAndQuickLoginShowsItsEmail()
        {
            int at = Booted;
            string log = Play(5,
                "at " + at + " tap AccountQuickLoginUI(Clone)/SwitchAccountButton",
                "at " + (at + 5) + " tap AccountLoginUI(Clone)/RegisterHint",
                "at " + (at + 10) + " type AccountRegisterUI(Clone)/AccountInput new@example.com",
                "at " + (at + 11) + " type AccountRegisterUI(Clone)/Password secret1",
                "at " + (at + 12) + " type AccountRegisterUI(Clone)/PasswordRepeat secret1",
                "at " + (at + 13) + " tap AccountRegisterUI(Clone)/Register",
                "at " + (at + 13 + Reply) + " screen");

            PBRegisterMessage.PBRequest request = Assert.Single(Received(PBBaseMessage.Action.Register)).register.request;
            Assert.Equal(1001, request.accountId);
            Assert.Equal("new@example.com", request.email);
            Assert.Equal("secret1", request.newPassword);
            string[] screen = Assert.Single(Screens(log));
            Assert.Contains("AccountQuickLoginUI(Clone)/AccountLabel label \"new@example.com\"", screen);
            Assert.DoesNotContain(screen, l => l.StartsWith("AccountRegisterUI"));
            NoExceptions(log);
        }

        [Fact]
        public void ChangePasswordSendsOldAndNewAndTheLoginViewFillsInTheNewOne()
        {
            // Gives the server's account an email, a password and finished registration before the
            // player runs.
            server.Account.email = "player@example.com";
            server.Account.password = "secret1";
            server.Account.reg_finished = true;

            int at = Booted;
            // A new password of any characters, six or more, as registration takes it.
            string log = Play(5,
                "at " + at + " tap AccountQuickLoginUI(Clone)/SwitchAccountButton",
                "at " + (at + 5) + " tap AccountLoginUI(Clone)/ChangPassWord",
                "at " + (at + 10) + " type AccountChangePasswordUI(Clone)/OldPassword secret1",
                "at " + (at + 11) + " type AccountChangePasswordUI(Clone)/Password new-pass",
                "at " + (at + 12) + " type AccountChangePasswordUI(Clone)/PasswordRepeat new-pass",
                "at " + (at + 13) + " tap AccountChangePasswordUI(Clone)/Confirm",
                "at " + (at + 13 + Reply) + " screen");

            PBChangePasswordMessage.PBRequest request = Assert.Single(Received(PBBaseMessage.Action.ChangePassword)).changePassword.request;
            Assert.Equal(1001, request.id);
            Assert.Equal("player@example.com", request.email);
            Assert.Equal("secret1", request.oldPassword);
            Assert.Equal("new-pass", request.password);
            string[] screen = Assert.Single(Screens(log));
            Assert.Contains("ToastUI(Clone)/MessageLabel label \"text_1463\"", screen);
            Assert.Contains("AccountLoginUI(Clone)/Password input \"new-pass\"", screen);
            Assert.DoesNotContain(screen, l => l.StartsWith("AccountChangePasswordUI"));
            NoExceptions(log);
        }

        [Fact]
        public void RetrievePasswordSendsTheEmailAndShowsTheServersAnswer()
        {
            int at = Booted;
            string log = Play(5,
                "at " + at + " tap AccountQuickLoginUI(Clone)/SwitchAccountButton",
                "at " + (at + 5) + " tap AccountLoginUI(Clone)/FindPassBackButton",
                "at " + (at + 10) + " type AccountRetrievePasswordUI(Clone)/Account player@example.com",
                "at " + (at + 11) + " tap AccountRetrievePasswordUI(Clone)/Confirm",
                "at " + (at + 11 + Reply) + " screen");

            Assert.Equal("player@example.com", Assert.Single(Received(PBBaseMessage.Action.recoverAccount)).recoverAccount.request.accountName);
            Assert.Contains("ToastUI(Clone)/MessageLabel label \"text_2031\"", Assert.Single(Screens(log)));
            NoExceptions(log);
        }

        [Fact]
        public void ServerSelectListsTheServersAndQuickLoginLogsInOnTheOneChosen()
        {
            // The second server shares the test server's URL, so the login sent to it still
            // reaches this server.
            server.Servers.Add(new PBViewServer { serverId = 2, name = "Second", status = 0, timeZoneId = 1, url = server.Url });

            int at = Booted;
            string log = Play(Reply,
                "at " + at + " tap AccountQuickLoginUI(Clone)/ServerButton",
                "at " + (at + 10) + " screen",
                // The rows: recent servers' title, the last server, all servers' title, then both.
                "at " + (at + 11) + " tap ServerSelectUI(Clone)/Grid/item3/Server2",
                "at " + (at + 15) + " screen",
                "at " + (at + 16) + " tap AccountQuickLoginUI(Clone)/QuickLogin");

            List<string[]> screens = Screens(log);
            Assert.Contains("ServerSelectUI(Clone)/Grid/item1/Server1/Name label \"Local\"", screens[0]);
            Assert.Contains("ServerSelectUI(Clone)/Grid/item3/Server2/Name label \"Second\"", screens[0]);
            Assert.Contains("AccountQuickLoginUI(Clone)/ServerButton/ServerLabel label \"Second\"", screens[1]);
            PBLoginMessage login = Assert.Single(Received(PBBaseMessage.Action.Login)).login;
            Assert.Equal(1001, login.request.id);
            Assert.Equal(2, login.request.serverId);
            // The chosen server's id is saved as the last one used.
            Assert.Equal("2", Stored("LastLoginedServerID"));
        }

        [Fact]
        public void LoginWhileTheServerIsDownShowsTheNetworkErrorDialogWhoseConfirmSendsAgain()
        {
            // Kept so a replacement server can be bound to the same address the player already
            // uses.
            string url = server.Url;
            // Guards the shutdown so it happens only once, even though the NameLabel line shows up
            // again on later screens.
            bool down = false;
            int at = Booted;
            // The server goes down once the quick-login view shows, and is back once the error dialog shows.
            string log = Play(Reply, line =>
                {
                    if (!down && line.StartsWith("AccountQuickLoginUI(Clone)/NameLabel"))
                    {
                        down = true;
                        server.Dispose();
                    }
                    else if (line.StartsWith("CommonDialogUI(Clone)/Desc"))
                    {
                        // The field now refers to the new server, so the Received and Dispose
                        // calls made later act on it, and the single Login asserted below is the
                        // one sent after Sure.
                        server = new GameServer.Server(url);
                        server.Start();
                    }
                },
                "at " + at + " screen",
                "at " + (at + 5) + " tap AccountQuickLoginUI(Clone)/QuickLogin",
                "at " + (at + 5 + Reply) + " screen",
                "at " + (at + 5 + 2 * Reply) + " tap CommonDialogUI(Clone)/Btn1/Sure");

            // Index 1 is the screen taken one Reply after the failed tap, while the error dialog
            // is showing.
            string[] dialog = Screens(log)[1];
            Assert.Contains("CommonDialogUI(Clone)/Desc label \"text_911\"", dialog);
            Assert.Contains("CommonDialogUI(Clone)/Btn1/Sure/Label label \"text_311\"", dialog);
            Assert.Equal(1001, Assert.Single(Received(PBBaseMessage.Action.Login)).login.request.id);
            Assert.Contains("Login State: Player Lv.2 enters the city", log);
        }
    }
}
