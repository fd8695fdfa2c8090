// The start (the host's part, as no scene files are written): builds the game's main scene, loads
// an optional scene file beside it, then reads click, wait and show commands from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using GameFrame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        BuildScene(args.Length > 0 ? args[0] : null);
        Engine.Frame(1f / 30);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            if (words[0] == "click" || words[0] == "show" && arg != string.Empty)
            {
                GameObject go = GameObject.Find(arg);
                if (go == null)
                    Console.WriteLine("no active object " + arg);
                else if (words[0] == "click")
                    Engine.Click(go);
                else
                    Show(go.transform, 0);
            }
            else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Engine.Wait(seconds);
            else if (words[0] == "show")
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, 0);
            else if (words[0] != string.Empty)
                Console.WriteLine("unknown command: " + line + " (click PATH, wait SECONDS, show [PATH])");
        }
    }

    /// <summary>The main scene that the scripts expect: a camera, GameController with Main and
    /// Secondary, SoundsManager with blank clips, and the Canvas with UIManager and four tool slots.
    /// Returns the root of the scene file, if one is given.</summary>
    public static GameObject BuildScene(string sceneFile)
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var controller = new GameObject("GameController").AddComponent<GameController>();
        controller.mainRoot = new GameObject("Main").transform;
        controller.secondaryRoot = new GameObject("Secondary").transform;
        controller.mainRoot.SetParent(controller.transform);
        controller.secondaryRoot.SetParent(controller.transform);
        var sounds = new GameObject("SoundsManager").AddComponent<SoundsManager>();
        sounds.audiosource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.audiosource.clip = AudioClip.Create("Music", 1, 1, 44100, false);
        foreach (FieldInfo f in typeof(SoundsManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sounds, AudioClip.Create(f.Name, 1, 1, 44100, false));
        Transform tools = Engine.Load(Path.Combine(AppContext.BaseDirectory, "Canvas.xml")).transform.Find("Tools");
        for (int i = 0; i < 4; i++)
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIRes/EmptyTool"), tools, false).transform.localPosition = new Vector3(0, -1.2f * i);
        return sceneFile == null ? null : Engine.Load(sceneFile);
    }

    /// <summary>Each active object indented under its parent, with its position, its scale when not
    /// one, and any text it shows.</summary>
    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        Text text = t.GetComponent<Text>();
        Console.WriteLine(new string(' ', depth * 2) + t.name + " " + t.position
            + (t.localScale.x != 1 ? " scale " + t.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) : string.Empty)
            + (text != null && text.text != string.Empty ? " \"" + text.text + "\"" : string.Empty));
        foreach (Transform child in t) Show(child, depth + 1);
    }
}
