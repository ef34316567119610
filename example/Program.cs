// The start: it does the engine's part for the game's scripts. It sets the screen up as the app's
// first scene would, builds scene 1 when it is loaded, and carries out commands read from standard
// input, one a line, until the input ends or the game's activity is asked to quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    const float FrameLength = 1 / 30f;

    /// What the app's first scene does: the screen, and the bridge to the activity, kept across loads.
    public static void Boot()
    {
        Screen.SetResolution(1080, 1920, true);
        Host.AddScene(1, GameScene.Build);
        new GameObject("AndroidInterface").AddComponent<AndroidInterface>();
    }

    static void Main()
    {
        Boot();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot do that: " + e.Message);
                Environment.ExitCode = 1;
            }
        }
    }

    /// Carries out one command: pref KEY VALUE, load N, run SECONDS, send OBJECT METHOD [ARG],
    /// key NAME [SECONDS] or show.
    public static void Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "pref":
                PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                break;
            case "load":
                SceneManager.LoadScene(int.Parse(words[1]));
                Run(FrameLength);
                break;
            case "run":
                Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "send":
                GameObject target = GameObject.Find(words[1]) ?? throw new ArgumentException("no active object " + words[1]);
                target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "key":
                float seconds = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : FrameLength;
                Host.Hold(Enum.Parse<KeyCode>(words[1]), seconds);
                Run(seconds);
                break;
            case "show":
                Show();
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// Runs frames of 1/30 s for the given time.
    public static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / FrameLength)) && !Host.QuitRequested; frame++)
        {
            Host.Frame(FrameLength);
        }
    }

    static void Show()
    {
        Transform[] shown = Object.FindObjectsOfType<Transform>();
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("  " + text.name + ": " + text.text);
        }
        Console.WriteLine("  Progress: " + GameObject.Find("ProgressImage")?.GetComponent<Image>().fillAmount.ToString("F2", CultureInfo.InvariantCulture));
        Console.WriteLine("  Open: " + string.Join(", ", shown.Where(t => t.name.EndsWith("Panel") || t.name.StartsWith("Best")).Select(t => t.name)
            .Concat(shown.Where(t => t.name.EndsWith("Prize")).Select(t => t.parent.name + " " + t.name))));
        Console.WriteLine("  Patterns: " + string.Join(", ", shown.Where(t => t.name.StartsWith("Pattern") && t.name.EndsWith("(Clone)")).Select(t => t.name)));
        Console.WriteLine("  Buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Select(b => b.name + (b.interactable ? "" : " (off)"))));
        Console.WriteLine("  Player model: " + GameObject.Find("Body")?.transform.GetChild(1).name
            + ", bracelets: " + string.Join(", ", shown.Where(t => t.name.StartsWith("Bracelet")).Select(t => Model(t) + " " + t.parent.name.Substring(10) + " " + t.name)));
        Console.WriteLine("  At: " + string.Join(", ", new[] { "Player", "CameraRig", "ShopCamera", "ChestCamera", "TestDrive", "Spark" }.Select(n => n + " " + (GameObject.Find(n)?.transform.position.ToString() ?? "gone"))));
        Console.WriteLine("  TestDrive faces " + GameObject.Find("TestDrive")?.transform.forward + ", canvas match " + Object.FindObjectOfType<CanvasScaler>()?.matchWidthOrHeight
            + ", camera depth " + Camera.main?.depthTextureMode + ", time scale " + Time.timeScale);
        Console.WriteLine("  Saved: " + string.Join(" ", PlayerPrefs.Saved.Select(p => p.Key + "=" + p.Value)));
    }

    static string Model(Transform bone)
    {
        while (bone.parent.name.StartsWith("mixamorig:") || bone.name.StartsWith("Bracelet"))
        {
            bone = bone.parent;
        }
        return bone.parent.name;
    }
}
