/*
 * Gives every test the same start: a reset engine, the chosen UI culture, tips at level 1, an
 * initialised advert setup, and a fresh console capture; then it builds the main scene plus an
 * optional scene file and runs one frame. Find, Click and Text wrap active-object lookups, so
 * inactive objects count as absent.
 */
using System;
using System.Globalization;
using System.IO;
using GameFrame;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the Player does: its main scene, a scene file from Scenes/, one frame.</summary>
static class Game
{
    public static StringWriter Output;

    public static Transform Start(string sceneFile = null, string culture = "en-US")
    {
        Engine.Reset();
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Tips.level = 1;
        Tips.activeTipsID = 0;
        Advertisement.Initialize(ADInfo.Instance.Unity_Ad_GameId);
        // A new writer for each start keeps log assertions limited to the current test's output.
        Console.SetOut(Output = new StringWriter());
        GameObject root = Program.BuildScene(sceneFile == null ? null : Path.Combine(AppContext.BaseDirectory, "Scenes", sceneFile));
        Engine.Frame(1f / 30);
        return root?.transform;
    }

    public static GameObject Find(string path) => GameObject.Find(path);

    public static void Click(string path, float wait = 0)
    {
        GameObject go = GameObject.Find(path);
        // The test fails if the path has no active object, rather than clicking nothing; wait then
        // advances game time.
        Assert.True(go != null, "no active " + path);
        Engine.Click(go);
        Engine.Wait(wait);
    }

    public static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;
}
