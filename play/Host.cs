// The host's part of the engine: registers the scene builders with the stand-in engine
// (stubs/UnityEngine), runs the frames, takes the typed commands and prints what a screen would show.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Everything the host reports, including errors, goes here.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// The load count already announced; it starts at 0, so the first load is announced.
    /// </summary>
    int loadsSeen;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Registers the four scenes and loads Game_start.</summary>
    public void Start()
    {
        Engine.Register("Game_start", Scenes.GameStart);
        Engine.Register("Game_1", Scenes.Game1);
        Engine.Register("Game_2", Scenes.Game2);
        Engine.Register("Game_3", Scenes.Game3);
        Engine.Load("Game_start");
        // Prints the scene's name and runs its first frame, so every Start has run before the
        // first command.
        Announce();
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless and a blank line does
        // nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            // Each case's when guard checks the word count; a command with the wrong count falls
            // through to "unknown command".
            case "click" when words.Length == 2:
                Button button = Target<Button>(words[1]);
                if (button == null) return true;
                // The click's handlers run first, and then one frame, so what they set shows up
                // after the frame.
                button.onClick.Invoke();
                return Frames(1);
            // Invariant culture makes "0.5" read with a dot whatever the machine's locale.
            case "slide" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                Slider slider = Target<Slider>(words[1]);
                if (slider == null) return true;
                slider.value = value;
                return Frames(1);
            case "press" when words.Length == 3:
            case "move" when words.Length == 3:
                // A coordinate that is not a number breaks out to "unknown command".
                if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) break;
                if (Camera.main == null)
                {
                    output.WriteLine("no camera");
                    return true;
                }
                // With the camera at (0, 0) and size 5 there are 720 / 10 = 72 pixels a unit, so
                // world (2, 1) becomes (640 + 144, 360 + 72) = (784, 432); a press is turned back
                // into world space when it is hit-tested.
                Vector3 pixels = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
                if (words[0] == "press") Input.Press(pixels); else Input.Move(pixels);
                return Frames(1);
            case "release" when words.Length == 1:
                Input.Release();
                return Frames(1);
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // 0.5 seconds is 0.5 × 60 = 30 frames; anything under half a frame (0.008 s)
                // rounds to 0 frames and does nothing.
                return Frames((int)Math.Round(seconds / Engine.FrameTime));
            case "show" when words.Length == 1:
                foreach (GameObject root in Engine.Roots()) Show(root, "");
                return true;
        }
        output.WriteLine("unknown command: " + line);
        return true;
    }

    T Target<T>(string name) where T : class
    {
        // GameObject.Find skips inactive objects, so FindAny is used to tell a hidden object from
        // a missing one.
        GameObject obj = GameObject.Find(name);
        if (obj == null)
        {
            output.WriteLine(Engine.FindAny(name) == null ? "no object " + name : name + " is hidden");
            return null;
        }
        T component = obj.GetComponent<T>();
        if (component == null) output.WriteLine(name + " has no " + typeof(T).Name);
        return component;
    }

    bool Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each frame is announced before quit is checked, so a scene loaded in the last frame
            // is still printed.
            Engine.Frame();
            Announce();
            if (Engine.quit)
            {
                output.WriteLine("quit");
                return false;
            }
        }
        return true;
    }

    /// <summary>Names a scene that has just loaded, and runs its first frame, as a screen shows it.</summary>
    void Announce()
    {
        // Recursion repeats the announcement when the first frame itself loads another scene.
        if (Engine.loads == loadsSeen) return;
        loadsSeen = Engine.loads;
        output.WriteLine("scene " + Engine.sceneName);
        Engine.Frame();
        Announce();
    }

    void Show(GameObject obj, string indent)
    {
        // An inactive object is skipped together with its children.
        if (!obj.activeSelf) return;
        Vector3 p = obj.transform.position;
        string line = indent + obj.name + " (" + Number(p.x) + ", " + Number(p.y) + ")";
        // An angle of 360 becomes 0 and is not printed.
        float angle = obj.transform.eulerAngles.z % 360;
        if (angle != 0) line += " turned " + Number(angle);
        Text text = obj.GetComponent<Text>();
        // " red" is added only for exact equality with Color.red.
        if (text != null) line += " \"" + text.text + "\"" + (text.color.Equals(Color.red) ? " red" : "");
        Slider slider = obj.GetComponent<Slider>();
        if (slider != null) line += " value " + Number(slider.value);
        AudioSource sound = obj.GetComponent<AudioSource>();
        if (sound != null && sound.isPlaying) line += " playing";
        output.WriteLine(line);
        foreach (Transform child in obj.transform) Show(child.gameObject, indent + "  ");
    }

    /// <summary>
    /// Two decimals in invariant form: 3.14159 prints as 3.14 and 2.0 as 2.
    /// </summary>
    static string Number(float value) => Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
}
