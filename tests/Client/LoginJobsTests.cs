/*
 * Drives the client's login scene and PhotonClient's request queue against a
 * GameServer.StandInServer. Each test starts one on SharedSettings.PhotonServerPort with a fresh
 * data file. The server logs every line through Record, and Lines and Received count those lines,
 * with "<- " marking a received request. RunUntil pumps EngineLoop frames until a condition holds,
 * Settle waits for a connection and a quiet spell, and Do sends one input command. Tests load the
 * scene with LoadLogin, act through Do or direct SendRequest calls, then assert on the counted
 * lines and the client's static state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Entities;
using Entities.RequestResults;
using SharedLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The login scene's jobs and PhotonClient's queue rules against the game server stand-in, which each
    /// test starts on SharedSettings.PhotonServerPort (the client has no other port) with its own data file.
    /// </summary>
    [Collection("Client")]
    public class LoginJobsTests : IDisposable
    {
        /// <summary>
        /// SharedSettings reads GAME_SERVER_ADDRESS in a static field initializer, so it is set when the
        /// test assembly loads, before any test touches SharedSettings; PlayerPrefs go to a temporary file.
        /// </summary>
        [ModuleInitializer]
        internal static void PointTheClientAtTheLocalServer()
        {
            // Every server this class starts listens locally.
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "127.0.0.1");
            // A PlayerPrefs path already given in the environment is kept. Otherwise each load of
            // the assembly gets its own new file.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")))
            {
                Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid() + ".txt"));
            }
        }

        /// <summary>
        /// Each test instance gets a new path, deleted in Dispose. A restart within the same test
        /// reopens this same file.
        /// </summary>
        readonly string dataPath = Path.Combine(Path.GetTempPath(), "server-tests-" + Guid.NewGuid() + ".bin");
        /// <summary>
        /// Record writes to this list and Lines reads it, each only under a lock on the list.
        /// </summary>
        readonly List<string> log = new List<string>();
        /// <summary>
        /// This is replaced on every start attempt and again on a restart.
        /// </summary>
        GameServer.StandInServer server;

        public LoginJobsTests()
        {
            StartServer();
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(dataPath);
        }

        /// <summary>
        /// Another run may hold the port for a moment (a server being stopped): retried for a while.
        /// </summary>
        void StartServer()
        {
            ProtobufSerializer.SetTypeModel(new ProtobufTypeModel());
            var clock = Stopwatch.StartNew();
            while (true)
            {
                // Each attempt gets a fresh server, because a failed one is disposed.
                server = new GameServer.StandInServer(SharedSettings.PhotonServerPort, dataPath) { Log = Record };
                try
                {
                    server.Start();
                    return;
                }
                catch (SocketException) when (clock.Elapsed.TotalSeconds < 30)
                {
                    // A SocketException thrown within the first 30 s leads to disposal and a retry
                    // after 200 ms. A later one, or any other exception, reaches the caller.
                    server.Dispose();
                    Thread.Sleep(200);
                }
            }
        }

        void Record(string line)
        {
            lock (log)
            {
                log.Add(line);
            }
        }

        string[] Lines(string text)
        {
            lock (log)
            {
                // The text may match anywhere in a line, so Lines("") returns every line.
                return log.Where(x => x.Contains(text)).ToArray();
            }
        }

        /// <summary>
        /// How many requests the server received whose logged code and parameters start with this text.
        /// </summary>
        int Received(string text)
        {
            // Only lines holding "<- " followed by the text count, so lines with "-> " and the
            // same code do not.
            return Lines("<- " + text).Length;
        }

        static void RunUntil(Func<bool> done, double seconds = 15)
        {
            // The condition is checked before any frame, so one that is already true returns at
            // once. Each pass asserts the time left, runs one frame and sleeps 20 ms, and the
            // assert fails with "timed out" after 15 s by default.
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
                EngineLoop.RunFrame();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs until the client is connected to this server and nothing has moved for a few frames, so a
        /// login queued by an earlier reconnect is answered before the test acts.
        /// </summary>
        void Settle()
        {
            // Both the client's flag and the server's own "] connected" line must appear.
            RunUntil(() => PhotonClient.Instance.IsConnectedToServer && Lines("] connected").Length > 0);
            // seen starts at -1, so the first check never counts as quiet.
            int seen = -1, quiet = 0;
            RunUntil(() =>
            {
                var count = Lines("").Length;
                // A pass is quiet only if no new log line arrived and no request is in flight or
                // pending. Any other pass resets the run to 0.
                quiet = count == seen && !IUMobileApp.IsRequestInProgress && IUMobileApp.RequestStatus != RequestStatus.Pending ? quiet + 1 : 0;
                seen = count;
                // Fifteen quiet passes in a row, each at least 20 ms apart, give at least 0.3 s of
                // stillness.
                return quiet >= 15;
            });
        }

        /// <summary>
        /// Loads the login scene as the start program does, in English, with the user name a former run left
        /// (null: the one stored).
        /// </summary>
        LoginCanvas LoadLogin(string rememberedName)
        {
            // string.Empty is stored like any other name; only null leaves the stored one in
            // place.
            if (rememberedName != null)
            {
                IUMobileSettings.IUUserName = rememberedName;
            }
            IUMobileSettings.PreferedLanguage = Langs.English;
            // Scenes are defined before Login is loaded by name.
            Program.DefineScenes();
            SceneManager.LoadScene("Login");
            Settle();
            return UnityEngine.Object.FindObjectOfType<LoginCanvas>();
        }

        /// <summary>
        /// An input command, retried while the screen has input off for a request in flight.
        /// </summary>
        static void Do(string command)
        {
            string result = null;
            // Execute returns an empty string on success. A reply holding "input is blocked" is
            // retried on the next frame, and any other reply fails the assert below.
            RunUntil(() => !(result = EngineLoop.Execute(command)).Contains("input is blocked"));
            Assert.Equal("", result);
            // One more frame lets the command's effects run before the next step.
            EngineLoop.RunFrame();
        }

        /// <summary>
        /// An account made earlier (on another device, or in a former run).
        /// </summary>
        void Register(string name, string email)
        {
            var done = false;
            // The request goes straight through PhotonClient, not the screens. done takes the
            // reply's ok, so a refused registration waits until RunUntil times out.
            PhotonClient.Instance.SendRequest<int>(RequestCode.RegisterUser, (ok, msg, id) => done = ok,
                name, email, Platform.Android, LoginCanvas.GetDeviceId(), Langs.English.ToString());
            RunUntil(() => done);
        }

        static string NewName()
        {
            // Eight hex digits of a new GUID give each test its own commander name.
            return "Cmdr" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        void StartGame()
        {
            Do("click LoginCanvas/buttons/startGameBtn");
            // This waits for the Main scene, the loaded flag and the server's GetUser reply line.
            RunUntil(() => SceneManager.GetActiveScene().name == "Main" && IUMobileApp.IsDataLoaded && Lines("-> GetUser ").Length > 0);
            Settle();
        }

        [Fact]
        public void RegisteringACommander_LandsInMain_WithTheFixedAndUserDataLoaded()
        {
            LoadLogin(string.Empty);
            // Both are cleared so the wait below needs a fresh load and a fresh user.
            IUMobileApp.IsDataLoaded = false;
            IUMobileApp.User = null;
            var name = NewName();

            Do("click LoginCanvas/buttons/startGameBtn");
            Do("type LoginCanvas/userRegistration/userNameInp " + name);
            Do("type LoginCanvas/userRegistration/userEmailInp " + name + "@example.com");
            Do("toggle LoginCanvas/userRegistration/isAcceptRules");
            Do("click LoginCanvas/startNewUserBtn");
            RunUntil(() => SceneManager.GetActiveScene().name == "Main" && IUMobileApp.IsDataLoaded && Lines("-> GetUser ").Length > 0);
            Settle();

            Assert.True(IUMobileApp.IsFixedEntitiesDataLoaded);
            // Every fixed type must have arrived with rows.
            Assert.All(SharedSettings.FixedEntities, type => Assert.NotEmpty(IUMobileApp.FixedEntities[type]));
            Assert.Equal(1, Received("RegisterUser {0: \"" + name + "\", 1: \"" + name + "@example.com\""));
            Assert.Equal(1, Received("Login {0: \"" + name + "\""));
            // The client sends one GetUserRelatedEntityData request per distinct user-related
            // type.
            Assert.Equal(SharedSettings.UserRelatedEntities.Distinct().Count(), Received("GetUserRelatedEntityData"));
            Assert.Equal(1, Received("GetUser "));
            Assert.Equal(name, IUMobileApp.User.Name);
            Assert.Equal(name, PlayerPrefs.GetString("IUUserName"));
            // A new commander owns exactly one module, the space station.
            var station = Assert.Single(IUMobileApp.UserRelatedEntities[typeof(Module)].Cast<Module>());
            Assert.Equal(ModuleType.SpaceStation, station.Type);
        }

        [Fact]
        public void StartingAgain_StartGameLogsInWithTheRememberedName()
        {
            var name = NewName();
            LoadLogin(string.Empty);
            Register(name, string.Empty);
            // What the registration stored; a new start reads the settings again.
            IUMobileSettings.IUUserName = name;
            IUMobileSettings.SetFromSaves();

            LoadLogin(null);
            // The count is taken after the scene has loaded, so only the login StartGame causes is
            // measured.
            var logins = Received("Login {0: \"" + name + "\"");
            StartGame();

            Assert.Equal(logins + 1, Received("Login {0: \"" + name + "\""));
            Assert.Equal(name, IUMobileApp.User.Name);
        }

        [Fact]
        public void RestoringByEMail_StoresTheName_AndAWrongCodeShowsTheError()
        {
            var name = NewName();
            var canvas = LoadLogin(string.Empty);
            Register(name, name + "@example.com");

            Do("click LoginCanvas/buttons/accountSettingsBtn");
            Do("type LoginCanvas/userSettings/emailForRestoreInp " + name + "@example.com");
            Do("click LoginCanvas/sendCodeBtn");
            RunUntil(() => canvas.userSettingsErrorTxt.text == "The code has been sent to your e-mail");
            // The server logs exactly one line for the code, and its last word is the code itself.
            var code = Lines("Restore code for " + name).Single().Split(' ').Last();

            // A leading "1" makes the typed code differ from the real one.
            Do("type LoginCanvas/userSettings/restoreCodeInp 1" + code);
            Do("click LoginCanvas/restoreUserBtn");
            RunUntil(() => canvas.userSettingsErrorTxt.text == "Wrong code");
            // A wrong code leaves the stored name empty.
            Assert.Equal(string.Empty, IUMobileSettings.IUUserName);

            Do("type LoginCanvas/userSettings/restoreCodeInp " + code);
            Do("click LoginCanvas/restoreUserBtn");
            RunUntil(() => IUMobileSettings.IUUserName == name);
            Assert.Equal("Account restored", canvas.userSettingsErrorTxt.text);
            Assert.Equal(name, PlayerPrefs.GetString("IUUserName"));
        }

        [Fact]
        public void DeletingTheAccount_ForgetsTheNameOnThisDeviceOnly()
        {
            var name = NewName();
            var canvas = LoadLogin(name);
            // No Register call is made for this name. The count is taken after the scene loads.
            var logins = Received("Login {0: \"" + name + "\"");

            Do("click LoginCanvas/buttons/accountSettingsBtn");
            Do("click LoginCanvas/deleteUserBtn");
            // Deleting clears the stored name at once, shows the introduction again and enables
            // the restore button.
            Assert.Equal(string.Empty, PlayerPrefs.GetString("IUUserName"));
            Assert.True(IUMobileSettings.IsShowIntroduction);
            Assert.True(canvas.restoreUserBtn.interactable);

            // Start game now opens the registration instead of logging in.
            Do("click LoginCanvas/userSettings/closeUserSettingsBtn");
            Do("click LoginCanvas/buttons/startGameBtn");
            Assert.True(canvas.userRegistration.activeSelf);
            // With no stored name, Start game sends no login.
            Assert.Equal(logins, Received("Login {0: \"" + name + "\""));
        }

        [Fact]
        public void AfterAServerRestart_TheClientReconnectsAndLogsInAgain()
        {
            var name = NewName();
            LoadLogin(string.Empty);
            Register(name, string.Empty);
            LoadLogin(name);
            StartGame();
            var session = PhotonClient.Instance.SessionGuid;

            // The old server is stopped, and the client must notice the drop before the new one
            // starts.
            server.Dispose();
            RunUntil(() => !PhotonClient.Instance.IsConnectedToServer);
            // The log is cleared so the counts below see only the restarted server.
            lock (log)
            {
                log.Clear();
            }
            StartServer();
            // A changed SessionGuid and a GetUser reply show that the client logged in again by
            // itself.
            RunUntil(() => PhotonClient.Instance.SessionGuid != session && Lines("-> GetUser ").Length > 0);

            Assert.Equal(1, Received("Login {0: \"" + name + "\""));
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Equal(name, IUMobileApp.User.Name);
        }

        [Fact]
        public void ARepeatedRequest_IsDroppedWhileOneIsQueued()
        {
            LoadLogin(string.Empty);
            var replies = 0;
            Action<bool, string, string> callback = (ok, msg, userName) => replies++;

            // The second call repeats the first exactly while the first is still queued, and gets
            // no reply. The third differs in its e-mail and is sent.
            PhotonClient.Instance.SendRequest(RequestCode.RestoreUser, callback, string.Empty, "a@example.com", string.Empty);
            PhotonClient.Instance.SendRequest(RequestCode.RestoreUser, callback, string.Empty, "a@example.com", string.Empty);
            PhotonClient.Instance.SendRequest(RequestCode.RestoreUser, callback, string.Empty, "b@example.com", string.Empty);
            RunUntil(() => replies == 2);
            Settle();

            Assert.Equal(2, replies);
            // Each distinct request reached the server once.
            Assert.Equal(1, Received("RestoreUser {0: \"\", 1: \"a@example.com\""));
            Assert.Equal(1, Received("RestoreUser {0: \"\", 1: \"b@example.com\""));
        }

        [Fact]
        public void ARequestThatNeedsASession_IsNotSentBeforeLogin()
        {
            LoadLogin(string.Empty);
            // An empty GUID means no session. GetUser is held back, while RestoreUser, which needs
            // no session, is sent and answered.
            PhotonClient.Instance.SessionGuid = Guid.Empty.ToString();
            var answered = new List<RequestCode>();

            PhotonClient.Instance.SendRequest<User>(RequestCode.GetUser, (ok, msg, user) => answered.Add(RequestCode.GetUser));
            PhotonClient.Instance.SendRequest<string>(RequestCode.RestoreUser, (ok, msg, userName) => answered.Add(RequestCode.RestoreUser),
                string.Empty, "a@example.com", string.Empty);
            RunUntil(() => answered.Count > 0);
            Settle();

            Assert.Equal(new[] { RequestCode.RestoreUser }, answered);
            // GetUser was never sent.
            Assert.Equal(0, Received("GetUser"));
        }

        [Fact]
        public void TheBusyFlag_FollowsReadOnlyRequest()
        {
            LoadLogin(string.Empty);

            // A read-only request leaves the busy flag false, even right after the call.
            PhotonClient.Instance.SendRequest<AllianceStatResult>(RequestCode.GetAllianceStat, null, 1);
            Assert.False(IUMobileApp.IsRequestInProgress);
            RunUntil(() => Lines("-> GetAllianceStat").Length > 0);
            Settle();

            PhotonClient.Instance.SendRequest<string>(RequestCode.RestoreUser, null, string.Empty, "a@example.com", string.Empty);
            // RestoreUser sets the flag at once, and the flag clears when the reply arrives.
            Assert.True(IUMobileApp.IsRequestInProgress);
            RunUntil(() => !IUMobileApp.IsRequestInProgress);
            Assert.Equal(1, Received("RestoreUser"));
        }
    }
}
