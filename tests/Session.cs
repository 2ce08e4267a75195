/*
 * Runs the game for a test. Each instance points the persistent data path at its own temporary
 * folder and optionally seeds the save file there. It then starts the host, which writes into a
 * StringWriter, and feeds it text commands while exposing the save and scene lookups for
 * assertions.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game as a user starts it: the host with its own save folder, driven by commands.</summary>
public class Session
{
    readonly StringWriter output = new StringWriter();
    readonly Host host;
    readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
    public bool running = true;

    public Session(Save saved = null)
    {
        Application.persistentDataPath = Path.Combine(folder, "data");
        if (saved != null) File.WriteAllText(SavePath, JsonUtility.ToJson(saved));
        host = new Host(output);
        host.Start();
    }

    public string SavePath => Application.persistentDataPath + "\\mysave.txt";
    public Save Saved => JsonUtility.FromJson<Save>(File.ReadAllText(SavePath));

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        // running keeps only the last command's result.
        foreach (string command in commands) running = host.Execute(command);
        return output.ToString();
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// GameObject.Find returns null for inactive or missing objects, so hidden panels count as not
    /// shown.
    /// </summary>
    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static string[] Children(string name) =>
        GameObject.Find(name).transform.Cast<Transform>().Select(child => child.name).ToArray();
}
