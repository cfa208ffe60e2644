using System;
using Entities;
using TestSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The main screen's shell as the start program runs it against the game server stand-in.
    /// </summary>
    [Collection("Client")]
    public class MainSceneTests : IDisposable
    {
        readonly GameServerRun run = new GameServerRun();

        public void Dispose()
        {
            run.Dispose();
        }

        [Fact]
        public void AfterRegistering_TheHeaderShowsTheResources_AndTheMenuOpensOneWindowAtATime()
        {
            IUMobileSettings.IUUserName = string.Empty;
            IUMobileSettings.PreferedLanguage = Langs.English;
            IUMobileApp.IsDataLoaded = false;
            IUMobileApp.User = null;
            Program.DefineScenes();
            SceneManager.LoadScene("Login");
            run.Settle();
            var name = "Cmdr" + Guid.NewGuid().ToString("N").Substring(0, 8);
            GameServerRun.Do("click LoginCanvas/buttons/startGameBtn");
            GameServerRun.Do("type LoginCanvas/userRegistration/userNameInp " + name);
            GameServerRun.Do("type LoginCanvas/userRegistration/userEmailInp " + name + "@example.com");
            GameServerRun.Do("toggle LoginCanvas/userRegistration/isAcceptRules");
            GameServerRun.Do("click LoginCanvas/startNewUserBtn");
            GameServerRun.RunUntil(() => SceneManager.GetActiveScene().name == "Main" && IUMobileApp.IsDataLoaded && run.Logged("-> GetUser ") > 0);
            run.Settle();

            var canvas = UnityEngine.Object.FindObjectOfType<MainCanvas>();
            Assert.True(canvas.introduction.activeSelf);
            Assert.Equal(IUMobileApp.User.Imperials.NumToShortStr(), canvas.imperialsTxt.text);
            Assert.Equal(IUMobileApp.User.Helium.NumToShortStr(), canvas.heliumTxt.text);

            GameServerRun.Do("click MainCanvas/introduction/startPlayBtn");
            GameServerRun.Do("click MainCanvas/menu/ModulesBtn");
            Assert.True(GameObject.Find("MainCanvas/Modules").activeInHierarchy);
            Assert.False(canvas.spaceStationModalWindow.activeSelf);
            GameServerRun.Do("click MainCanvas/menu/TechBtn");
            Assert.Same(canvas.tech, canvas.currentWindow);
            Assert.False(canvas.modules.activeSelf);
        }
    }
}
