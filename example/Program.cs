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
        SceneManager.Define("Main", typeof(PhotonClientGameObj));
    }
}
