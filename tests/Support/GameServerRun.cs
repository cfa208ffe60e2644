using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using SharedLib;
using Entities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace TestSupport
{
    /// <summary>
    /// The game server stand-in on SharedSettings.PhotonServerPort (the client has no other port) with its
    /// own data file and its log, and the steps a client test takes: frames until a condition, input commands.
    /// </summary>
    public sealed class GameServerRun : IDisposable
    {
        readonly string dataPath = Path.Combine(Path.GetTempPath(), "server-tests-" + Guid.NewGuid() + ".bin");
        readonly List<string> log = new List<string>();
        readonly GameServer.StandInServer server;

        /// <summary>Another run may hold the port for a moment (a server being stopped): retried for a while.</summary>
        public GameServerRun(Action<GameServer.MemoryDbWorker> seed = null)
        {
            ProtobufSerializer.SetTypeModel(new ProtobufTypeModel());
            // The chat events a former run's server sent and no chat window took (the queue is static).
            IUMobileApp.ChatOperationsEvents?.Clear();
            if (seed != null)
            {
                // The data file the server starts from: the stand-in's world and the rows the test puts in.
                var db = new GameServer.MemoryDbWorker(GameServer.World.CreateFixedTables());
                seed(db);
                db.SaveTables(dataPath, SharedSettings.UserRelatedEntities);
            }
            var clock = Stopwatch.StartNew();
            while (true)
            {
                server = new GameServer.StandInServer(SharedSettings.PhotonServerPort, dataPath) { Log = Record };
                try
                {
                    server.Start();
                    return;
                }
                catch (SocketException) when (clock.Elapsed.TotalSeconds < 30)
                {
                    server.Dispose();
                    Thread.Sleep(200);
                }
            }
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(dataPath);
        }

        /// <summary>The server's data, to give a player what another screen's job makes.</summary>
        public SharedLib.Data.RepoContainer Data
        {
            get { return (SharedLib.Data.RepoContainer)server.GetType().GetField("repo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server); }
        }

        void Record(string line)
        {
            lock (log)
            {
                log.Add(line);
            }
        }

        /// <summary>How many logged lines hold this text (requests: "&lt;- Code", replies: "-&gt; Code").</summary>
        public int Logged(string text)
        {
            lock (log)
            {
                return log.Count(x => x.Contains(text));
            }
        }

        /// <summary>The last logged line that holds this text, or null.</summary>
        public string LastLine(string text)
        {
            lock (log)
            {
                return log.LastOrDefault(x => x.Contains(text));
            }
        }

        public static void RunUntil(Func<bool> done, double seconds = 15)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
                EngineLoop.RunFrame();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs until the client is connected and nothing has moved for a few frames.</summary>
        public void Settle()
        {
            RunUntil(() => PhotonClient.Instance.IsConnectedToServer && Logged("] connected") > 0);
            int seen = -1, quiet = 0;
            RunUntil(() =>
            {
                var count = Logged("");
                quiet = count == seen && !IUMobileApp.IsRequestInProgress && IUMobileApp.RequestStatus != RequestStatus.Pending ? quiet + 1 : 0;
                seen = count;
                return quiet >= 15;
            });
        }

        /// <summary>Loads the login scene as the start does, in English, with this name stored (empty: none).</summary>
        public void LoadLogin(string userName)
        {
            IUMobileSettings.IUUserName = userName;
            IUMobileSettings.PreferedLanguage = Langs.English;
            IUMobileApp.IsDataLoaded = false;
            IUMobileApp.User = null;
            Program.DefineScenes();
            SceneManager.LoadScene("Login");
            Settle();
        }

        /// <summary>Registers the name on the login screen and runs until "Main" has the player's data.</summary>
        public void Register(string name)
        {
            Do("click LoginCanvas/buttons/startGameBtn");
            Do("type LoginCanvas/userRegistration/userNameInp " + name);
            Do("type LoginCanvas/userRegistration/userEmailInp " + name + "@example.com");
            Do("toggle LoginCanvas/userRegistration/isAcceptRules");
            Do("click LoginCanvas/startNewUserBtn");
            RunUntilInMain();
        }

        /// <summary>Starts the game with the stored name and runs until "Main" has the player's data.</summary>
        public void StartGame()
        {
            Do("click LoginCanvas/buttons/startGameBtn");
            RunUntilInMain();
            Settle();
        }

        void RunUntilInMain()
        {
            RunUntil(() => SceneManager.GetActiveScene().name == "Main" && IUMobileApp.IsDataLoaded && Logged("-> GetUser ") > 0);
        }

        /// <summary>An input command, retried while the screen has input off for a request in flight.</summary>
        public static void Do(string command)
        {
            string result = null;
            RunUntil(() => !(result = EngineLoop.Execute(command)).Contains("input is blocked"));
            Assert.Equal("", result);
            EngineLoop.RunFrame();
        }
    }
}
