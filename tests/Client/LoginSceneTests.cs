using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// Client tests share the engine stand-in's objects, PlayerPrefs and the client's statics (the
    /// request queue, the serializer's model), so they run on their own.
    /// </summary>
    [CollectionDefinition("Client", DisableParallelization = true)]
    public class ClientCollection
    {
    }

    /// <summary>
    /// The login screen as the start program runs it: its scenes, loaded and driven by input commands
    /// between frames. No game server is reachable here.
    /// </summary>
    [Collection("Client")]
    public class LoginSceneTests
    {
        static LoginSceneTests()
        {
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid() + ".txt"));
        }

        static LoginCanvas LoadLogin()
        {
            Program.DefineScenes();
            SceneManager.LoadScene("Login");
            EngineLoop.RunFrame();
            return UnityEngine.Object.FindObjectOfType<LoginCanvas>();
        }

        /// <summary>
        /// Runs a command and a frame. Without a server the screen turns input off for a moment after a
        /// failed connection queues a login; the command is retried until input is taken again.
        /// </summary>
        static void Send(string command)
        {
            var clock = Stopwatch.StartNew();
            string result;
            while ((result = EngineLoop.Execute(command)).Contains("input is blocked") && clock.Elapsed.TotalSeconds < 10)
            {
                EngineLoop.RunFrame();
            }
            Assert.Equal("", result);
            EngineLoop.RunFrame();
        }

        static string Label(Button button)
        {
            return button.GetComponentInChildren<Text>().text;
        }

        [Fact]
        public void ChoosingALanguage_RelabelsTheScreen_AndIsSaved()
        {
            var canvas = LoadLogin();

            Send("click LoginCanvas/buttons/deutschLangBtn");
            Assert.Equal("Konto", Label(canvas.accountSettingsBtn));
            Assert.Equal("Nicht verbunden", canvas.connectionStatusTxt.text);
            Assert.Equal("German", PlayerPrefs.GetString("PreferedLanguage"));

            Send("click LoginCanvas/buttons/russianLangBtn");
            Assert.Equal("Аккаунт", Label(canvas.accountSettingsBtn));
            Assert.Equal("Удалить аккаунт", Label(canvas.deleteUserBtn));

            Send("click LoginCanvas/buttons/englishLangBtn");
            Assert.Equal("Account", Label(canvas.accountSettingsBtn));
            Assert.Equal("English", PlayerPrefs.GetString("PreferedLanguage"));
        }

        [Fact]
        public void RegistrationStart_IsInteractableOnlyWithANameAndTheRulesAccepted()
        {
            var canvas = LoadLogin();
            // What the start button does while no user name is stored (it needs a connection).
            canvas.OnAccountRegistration();
            EngineLoop.RunFrame();
            Assert.False(canvas.startNewUserBtn.interactable);

            Send("type LoginCanvas/userRegistration/userNameInp Bob");
            Assert.False(canvas.startNewUserBtn.interactable);

            Send("toggle LoginCanvas/userRegistration/isAcceptRules");
            Assert.True(canvas.startNewUserBtn.interactable);

            Send("type LoginCanvas/userRegistration/userNameInp");
            Assert.False(canvas.startNewUserBtn.interactable);
        }
    }
}
