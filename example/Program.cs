/*
 * Drives the game from the console. It registers the scenes, plays Menu and runs
 * PlayerLoop.Run(1), then reads one command per line until end of input or quit, printing Screen
 * before every prompt. Command turns words into Press, Tap or Card followed by Run(1), or into a
 * wait of the given length. SceneObjects walks every root of the active scene and its children,
 * active or not, and SceneObject, Press, Card and Screen build on that walk.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's part: starts play on the menu, turns typed commands into button presses, taps and
/// waits, and prints the screen as text after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// How many clips of AdsControl's sfx.played have been printed already. Screen prints the rest
    /// and then sets this to the list's count.
    /// </summary>
    static int soundsShown;

    public static void Main()
    {
        Host.Register();
        PlayerLoop.Play("Menu");
        PlayerLoop.Run(1);
        Console.Write(Screen() + "> ");
        string line;
        // Stops at end of input, when ReadLine gives null, or at a line that reads quit once the
        // spaces around it are trimmed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // Each of these ends in this usage line: a missing word gives
                // IndexOutOfRangeException, an unparsable number or bool gives FormatException,
                // and an unknown command, method or name gives an ArgumentException. Any other
                // exception leaves Main.
                Console.WriteLine("commands: press METHOD [ARG] | tap X Y | card N | wait S | quit");
            }
            Console.Write(Screen() + "> ");
        }
        PlayerLoop.Quit();
        Console.WriteLine();
    }

    public static void Command(string[] words)
    {
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "press":
                Press(words[1], words.Length > 2 ? words[2] : null);
                PlayerLoop.Run(1);
                break;
            case "tap":
                Tap(new Vector3(Number(words[1]), Number(words[2])));
                PlayerLoop.Run(1);
                break;
            case "card":
                Card(int.Parse(words[1]));
                PlayerLoop.Run(1);
                break;
            case "wait":
                // No Run(1) follows a wait; the number given, fractions allowed, is what runs.
                PlayerLoop.Run(Number(words[1]));
                break;
            default:
                throw new ArgumentException(words[0]);
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Taps the scene's UI button wired to Button.METHOD; the argument is a word, true or false,
    /// or the name of one of the scene's objects.
    /// </summary>
    public static void Press(string method, string argument)
    {
        Button button = SceneObject("Button").GetComponent<Button>();
        MethodInfo target = typeof(Button).GetMethod(method) ?? throw new ArgumentException(method);
        // The single argument fills every parameter. With none given, each parameter takes its
        // declared default; one without a default gets DBNull, which Invoke rejects with an
        // ArgumentException that Main reports as usage. Given an argument, bool parameters parse
        // it and GameObject parameters look it up by name. Any other parameter receives the raw
        // string.
        object[] args = target.GetParameters().Select(p =>
            argument == null ? p.DefaultValue :
            p.ParameterType == typeof(bool) ? bool.Parse(argument) :
            p.ParameterType == typeof(GameObject) ? SceneObject(argument) : (object)argument).ToArray();
        Invoke(button, target, args);
    }

    /// <summary>
    /// Pointer on the world point, button down, held one more frame, then up.
    /// </summary>
    public static void Tap(Vector3 at)
    {
        PlayerLoop.Press(at);
        PlayerLoop.Frame();
        PlayerLoop.Frame();
        PlayerLoop.Release();
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Taps reward card n (from 1); when the tap starts its flip, the flip's event follows.
    /// </summary>
    public static void Card(int n)
    {
        // n counts from 1, so card 1 is child 0. Card 0, or a number past the last card, makes
        // GetChild throw ArgumentOutOfRangeException, which Main reports as usage.
        Button card = SceneObject("RewardUI").transform.GetChild(n - 1).GetComponent<Button>();
        Animator flip = card.GetComponent<Animator>();
        string before = flip.trigger;
        Invoke(card, typeof(Button).GetMethod("ShowReward"), null);
        // The Animator plays nothing and keeps only its last trigger, so the flip's SetReward
        // event is called by hand. That happens only when this tap changed the trigger to FlipIn.
        if (flip.trigger == "FlipIn" && before != "FlipIn")
            Invoke(card, typeof(Button).GetMethod("SetReward"), null);
    }

    static void Invoke(Button button, MethodInfo method, object[] args)
    {
        try
        {
            // An exception thrown inside the method arrives wrapped in TargetInvocationException
            // and is only logged, so the session goes on. Arguments Invoke cannot convert throw
            // ArgumentException before the call and reach Main instead.
            method.Invoke(button, args);
        }
        catch (TargetInvocationException e)
        {
            UnityEngine.Debug.LogException(e.InnerException);
        }
    }

    /// <summary>
    /// An object of the active scene by name, active or not.
    /// </summary>
    public static GameObject SceneObject(string name)
    {
        // Takes the first match in the depth-first walk, so of several objects sharing a name only
        // the earliest is found.
        return SceneObjects().FirstOrDefault(go => go.name == name) ?? throw new ArgumentException(name);
    }

    /// <summary>
    /// Every object of the active scene, active or not.
    /// </summary>
    public static IEnumerable<GameObject> SceneObjects()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
            foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject))
                yield return child;
    }

    public static string Screen()
    {
        var screen = new StringBuilder();
        string scene = SceneManager.GetActiveScene().name;
        screen.AppendLine("== " + scene + " ==");
        GameObject[] all = SceneObjects().ToArray();
        Map map = MapData<Map>.instance;
        if (map != null)
        {
            screen.AppendLine($"score {Text("score_text")} | shuffles {Text("shuffling_text")} | hints {Text("hint_text")} | level {Text("level_text")} | lives {Text("life_text")} | timer {map.timer:0.0} | star bar {GameObject.Find("fill_star").GetComponent<Image>().fillAmount:0.00} | stars {Sprites(GameObject.FindGameObjectsWithTag("star"))}");
            Board(screen, map, all);
        }
        // A popup is any object, active in the hierarchy, whose name ends in Pop or is selection;
        // inactive popups are not printed.
        foreach (GameObject popup in all.Where(go => go.activeInHierarchy && (go.name.EndsWith("Pop") || go.name == "selection")))
        {
            screen.Append("popup " + popup.name + ":");
            foreach (Text text in popup.GetComponentsInChildren<Text>())
                screen.Append($" {(text.transform.parent.gameObject == popup ? "" : text.transform.parent.name + ".")}{text.name}={text.text}");
            string stars = Sprites(popup.GetComponentsInChildren<Image>().Select(i => i.gameObject).ToArray());
            screen.AppendLine(stars.Length > 0 ? " | stars " + stars : "");
        }
        GameObject rewardUI = all.FirstOrDefault(go => go.name == "RewardUI");
        for (int i = 0; rewardUI != null && i < rewardUI.transform.childCount; i++)
        {
            Transform card = rewardUI.transform.GetChild(i);
            screen.AppendLine($"card {i + 1}: {card.GetComponentInChildren<Image>().sprite?.name ?? "-"} at ({card.position.x}, {card.position.y}) {card.GetComponent<Animator>().trigger}");
        }
        if (UIManager.instance != null)
            screen.AppendLine($"music icon {UIManager.instance.bgm.sprite?.name} | sound icon {UIManager.instance.sfx.sprite?.name}");
        if (AdsControl.instance != null)
        {
            List<AudioClip> played = AdsControl.instance.sfx.played;
            screen.AppendLine($"music {(AdsControl.instance.bgm.mute ? "muted" : "on")} | sound {(AdsControl.instance.sfx.mute ? "muted" : "on")} | played: {string.Join(" ", played.Skip(soundsShown).Select(c => c.name))}");
            soundsShown = played.Count;
        }
        // The last URL opened is kept, so once any has been opened this line appears on every
        // later screen.
        if (Application.openedURL != null)
            screen.AppendLine("url opened: " + Application.openedURL);
        screen.AppendLine($"banner {(BannerView.showing ? "shown" : "hidden")} | full-screen ads shown: {InterstitialAd.shownCount}");
        return screen.ToString();
    }

    static string Text(string name)
    {
        return GameObject.Find(name)?.GetComponent<Text>().text;
    }

    static string Sprites(GameObject[] images)
    {
        return string.Join(" ", images.OrderBy(go => go.transform.position.x).Select(go => go.GetComponent<Image>().sprite?.name ?? "-"));
    }

    /// <summary>
    /// The board's cells from top to bottom: a tile's ID, * on a highlighted tile, + where a line is
    /// drawn, . where the cell is empty.
    /// </summary>
    static void Board(StringBuilder screen, Map map, GameObject[] all)
    {
        // When the map camera is inactive, only this line is printed instead of the grid.
        if (!map.mapCamera.gameObject.activeSelf)
        {
            screen.AppendLine("(board hidden)");
            return;
        }
        Node[] nodes = map.GetComponentsInChildren<Node>();
        // Columns and rows come from every node's position, the outer ring included even when it
        // is drawn clear. With a 6 × 9 board that gives 8 columns from -3.5 to 3.5 and 11 rows
        // from 5 down to -5.
        float[] xs = nodes.Select(n => n.transform.position.x).Distinct().OrderBy(x => x).ToArray();
        float[] ys = nodes.Select(n => n.transform.position.y).Distinct().OrderByDescending(y => y).ToArray();
        Objective[] tiles = map.GetComponentsInChildren<Objective>();
        Vector3[] marked = GameObject.FindGameObjectsWithTag("effect").Select(e => e.transform.position).ToArray();
        Vector3[] lines = all.Where(go => go.GetComponent<SelfDestruction>() != null).Select(go => go.transform.position).ToArray();
        screen.AppendLine("   y\\x " + string.Concat(xs.Select(x => x.ToString(CultureInfo.InvariantCulture).PadLeft(5))));
        foreach (float y in ys)
        {
            screen.Append(y.ToString(CultureInfo.InvariantCulture).PadLeft(6));
            foreach (float x in xs)
            {
                // Positions must match exactly, so a tile between cells or off the grid shows in
                // no cell.
                Objective tile = tiles.FirstOrDefault(t => t.transform.position.x == x && t.transform.position.y == y);
                // A line object within half a cell on both axes counts. One at (-2.5, 0.5),
                // halfway between two cells, marks both of them.
                bool line = lines.Any(l => Math.Abs(l.x - x) <= 0.5f && Math.Abs(l.y - y) <= 0.5f);
                // A tile takes precedence over a line, and * only goes on a tile that has an
                // effect object exactly at its cell.
                string cell = tile != null ? tile.ID + (marked.Any(m => m.x == x && m.y == y) ? "*" : "") : line ? "+" : ".";
                screen.Append(cell.PadLeft(5));
            }
            screen.AppendLine();
        }
        // An explosion is listed once its Animator has any trigger, and because that trigger is
        // kept it stays listed afterwards.
        screen.AppendLine($"tiles {map.objList.Count} | lines drawn {lines.Length} | explosions at {string.Join(" ", GameObject.FindGameObjectsWithTag("explosion").Where(e => e.GetComponent<Animator>().trigger != null).Select(e => $"({e.transform.position.x}, {e.transform.position.y})"))}");
    }
}
