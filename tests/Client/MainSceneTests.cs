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
            // An eight-hex-digit random suffix makes the registered name differ on every run.
            var name = "Cmdr" + Guid.NewGuid().ToString("N").Substring(0, 8);
            run.LoadLogin(string.Empty);
            run.Register(name);
            run.Settle();

            var canvas = UnityEngine.Object.FindObjectOfType<MainCanvas>();
            Assert.True(canvas.introduction.activeSelf);
            Assert.False(canvas.okNotificationDialog.gameObject.activeSelf);
            // The header text must be the user's current values as formatted by NumToShortStr.
            Assert.Equal(IUMobileApp.User.Imperials.NumToShortStr(), canvas.imperialsTxt.text);
            Assert.Equal(IUMobileApp.User.Helium.NumToShortStr(), canvas.heliumTxt.text);

            // The introduction has to be dismissed before the menu buttons are used.
            GameServerRun.Do("click MainCanvas/introduction/startPlayBtn");
            GameServerRun.Do("click MainCanvas/menu/ModulesBtn");
            Assert.True(GameObject.Find("MainCanvas/Modules").activeInHierarchy);
            Assert.False(canvas.spaceStationModalWindow.activeSelf);
            GameServerRun.Do("click MainCanvas/menu/TechBtn");
            // Opening Tech makes it the current window and hides the Modules window that was open.
            Assert.Same(canvas.tech, canvas.currentWindow);
            Assert.False(canvas.modules.activeSelf);
        }
    }
}
