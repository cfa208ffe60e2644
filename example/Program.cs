// The start: does the engine's part of a Unity player for the client and no more. It names the scenes
// and their root scripts, loads the first scene and runs the frame loop, reading the input commands
// (click PATH, type PATH TEXT, toggle PATH, tap/press/release PATH, tapat/pressat/releaseat X Y, show,
// wait SECONDS, quit) from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        DefineScenes();
        SceneManager.LoadScene("Login");
        EngineLoop.Run(Console.In, Console.Out);
    }

    public static void DefineScenes()
    {
        SceneManager.Define("Login", typeof(PhotonClientGameObj), typeof(LoginCanvas), typeof(VersionScript), typeof(MuteButton), typeof(LoginScene));
        // MainScene comes first: it does what the scene file holds before the other scripts wake.
        SceneManager.Define("Main", typeof(MainScene), typeof(PhotonClientGameObj), typeof(MainCanvas), typeof(SpaceStation),
            typeof(SpaceStationCamera), typeof(Map), typeof(MapCameraController), typeof(RealtimeBattleScript),
            typeof(RealtimeCameraController), typeof(UI3DCamera), typeof(MusicManager), typeof(TutorialManager), typeof(ChatClient1));
    }
}
