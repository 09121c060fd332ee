// The host's part, which Unity plays in the game: it loads the scene named on the command line, then
// runs the commands read from standard input, each followed by a frame:
//   click PATH     OnPress, then OnClick, to an active object
//   wait SECONDS   runs frames for that long
//   show PATH      prints the subtree: names, inactive objects, sprites, labels and bar fills
//   load SCENE     loads Shop, Daily or Battle
// It ends at the end of input or when the game quits.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "Save");
        Run("load " + (args.Length > 0 ? args[0] : "Shop"), Console.Out);
        string line;
        while (!Host.Quitted && (line = Console.ReadLine()) != null)
        {
            Run(line, Console.Out);
        }
    }

    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        GameObject target = words[0] == "click" || words[0] == "show" ? Host.Find(arg, words[0] == "click") : null;
        if (words[0] == "load")
        {
            Application.LoadLevel(arg);
        }
        else if (words[0] == "wait")
        {
            float seconds = float.Parse(arg, CultureInfo.InvariantCulture);
            int frames = Math.Max(1, (int)Math.Ceiling(seconds * 10));
            for (int i = 0; i < frames; i++)
            {
                Host.Frame(seconds / frames);
            }
        }
        else if (words[0] == "click" && target != null)
        {
            target.SendMessage("OnPress");
            target.SendMessage("OnClick");
        }
        else if (words[0] == "show" && target != null)
        {
            Show(target, string.Empty, output);
        }
        else
        {
            output.WriteLine(words[0] == "click" || words[0] == "show" ? "no such object: " + arg : "unknown command: " + line);
        }
        Host.Frame(0);
        if (Host.Quitted)
        {
            output.WriteLine("the game quit");
        }
    }

    private static void Show(GameObject go, string indent, TextWriter output)
    {
        string line = indent + go.name + (go.activeSelf ? string.Empty : " (inactive)");
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            line += " sprite=" + sprite.spriteName + (sprite.color.Equals(Color.black) ? " black" : string.Empty)
                + (sprite.fillAmount < 1 ? " fill=" + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty);
        }
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            line += " label=" + label.text;
        }
        output.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, indent + "  ", output);
        }
    }
}
