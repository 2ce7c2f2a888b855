/*
 * Registers what the game's scripts load or enter by name. Under Resources paths it places blank
 * sprites and three prefabs, and under PlayerLoop scene names it places one builder per scene, so
 * Register has to run before any scene plays. Each builder creates its scene's objects through
 * Make, which names, tags, parents and places a GameObject. BlankArt then fills sprite and sound
 * fields by reflection. All level scenes share Level: it gets mode, gravity and search kind from
 * the closure registered for its name and lays the board out as Node children of Map.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The part that Unity's editor would hold: each scene's objects, the prefabs and the blank art in
/// Resources, with the values a saved scene would carry. It holds no rule of the game.
/// </summary>
public static class Host
{
    /// <summary>
    /// Arcade level n plays the n-th of these gravities; Classic keeps still; ClassicHard searches
    /// with A*; Endless refills.
    /// </summary>
    public static readonly Gravity[] arcadeGravity = Enum.GetValues<Gravity>().Where(g => g != Gravity.None && g != Gravity.Endless).ToArray();
    /// <summary>
    /// Counts of Classic and ClassicHard levels. Register makes the scenes Classic1, Classic2,
    /// ClassicHard1 and ClassicHard2 from them, and Menu copies them into AdsControl's max_classic
    /// and max_hard.
    /// </summary>
    public const int classicLevels = 2, hardLevels = 2;
    /// <summary>
    /// Drawn board size in cells. Level centres it on the origin, so the 6 columns sit at x = -2.5
    /// … 2.5 and the 9 rows at y = -4 … 4.
    /// </summary>
    public const int columns = 6, rows = 9;

    public static void Register()
    {
        // Paths objective/objective_0 through objective/objective_95, each a Sprite named after
        // its last part; LoadAll on objective finds all 96.
        for (int i = 0; i < 96; i++)
            Resources.Register("objective/objective_" + i, Blank<Sprite>("objective_" + i));
        foreach (string piece in new[] { "4TR", "4TL", "4BR", "4BL", "T", "B", "L", "R", "0" })
            Resources.Register("border/border_" + piece, Blank<Sprite>("border_" + piece));

        GameObject obj = Make("obj");
        obj.AddComponent<SpriteRenderer>();
        obj.AddComponent<Objective>();
        Resources.Register("obj", obj);

        GameObject line = Make("line");
        line.AddComponent<SpriteRenderer>();
        // Program.Board counts every object with a SelfDestruction component as a drawn line, so
        // any other prefab given one would show as + too.
        line.AddComponent<SelfDestruction>().delay = 1.5f;
        Resources.Register("line", line);

        GameObject reward = Make("reward", null, new Vector3(-5, -2));
        reward.AddComponent<Animator>();
        reward.AddComponent<Button>();
        // Made at the world origin after reward was placed at (-5, -2), so the card's local
        // position comes out as (5, 2).
        GameObject card = Make("card", reward);
        card.AddComponent<Image>();
        card.AddComponent<RewardCard>();
        Resources.Register("reward", reward);

        PlayerLoop.RegisterScene("Menu", Menu);
        PlayerLoop.RegisterScene("Reward", Reward);
        // Levels count from 1: ArcadeN plays arcadeGravity[N - 1]. There are as many arcade scenes
        // as gravities left once None and Endless are removed.
        for (int i = 1; i <= arcadeGravity.Length; i++)
            RegisterLevel(Mode.Arcade, i, arcadeGravity[i - 1], Algor.Breadth1stSearch);
        for (int i = 1; i <= classicLevels; i++)
            RegisterLevel(Mode.Classic, i, Gravity.None, Algor.Breadth1stSearch);
        for (int i = 1; i <= hardLevels; i++)
            RegisterLevel(Mode.ClassicHard, i, Gravity.None, Algor.aStar);
        PlayerLoop.RegisterScene("Endless", () => Level(Mode.Endless, Gravity.Endless, Algor.Breadth1stSearch));
    }

    static void RegisterLevel(Mode mode, int level, Gravity gravity, Algor algor)
    {
        // The lambda captures this call's own parameters, so each scene keeps its mode, gravity
        // and search. A lambda written directly in Register's for loops would share the loop
        // variable i and see only its final value.
        PlayerLoop.RegisterScene(mode.ToString() + level, () => Level(mode, gravity, algor));
    }

    static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Gives each sprite and sound field of a script a blank placeholder named after the field.
    /// </summary>
    static void BlankArt(Component script)
    {
        // GetFields() returns public fields only and the type test is exact, so private art fields
        // and fields of derived types stay unset.
        foreach (FieldInfo field in script.GetType().GetFields())
            if (field.FieldType == typeof(Sprite) || field.FieldType == typeof(AudioClip))
            {
                var art = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                art.name = field.Name;
                field.SetValue(script, art);
            }
    }

    static GameObject Make(string name, GameObject parent = null, Vector3 position = default(Vector3), string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.transform.position = position;
        return go;
    }

    static T Make<T>(string name, GameObject parent = null, Vector3 position = default(Vector3), string tag = "Untagged") where T : Component
    {
        return Make(name, parent, position, tag).AddComponent<T>();
    }

    /// <summary>
    /// Each text becomes a Text child named after it. The popup starts inactive, so Program.Screen
    /// lists it only after something activates it.
    /// </summary>
    static GameObject Popup(string name, params string[] texts)
    {
        GameObject popup = Make(name);
        foreach (string text in texts)
            Make<Text>(text, popup);
        popup.SetActive(false);
        return popup;
    }

    static void Menu()
    {
        Make<Camera>("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");

        AdsControl ads = Make<AdsControl>("AdsControl");
        ads.bgm = Make<AudioSource>("bgm", ads.gameObject);
        ads.sfx = Make<AudioSource>("sfx", ads.gameObject);
        BlankArt(ads);
        ads.max_arcade = arcadeGravity.Length;
        ads.max_classic = classicLevels;
        ads.max_hard = hardLevels;

        UIManager ui = SoundSwitches();
        ui.selection = Popup("selection");

        GameObject rankPop = Popup("rankPop");
        ScoreFetch fetch = rankPop.AddComponent<ScoreFetch>();
        fetch.arcade = Make("arcade", rankPop);
        fetch.classic = Make("classic", rankPop);
        fetch.endless = Make("endless", rankPop);
        // Three groups of five Text children, rank1 to rank5. While rankPop is active,
        // Program.Screen prints them as arcade.rank1=… and so on.
        foreach (GameObject group in new[] { fetch.arcade, fetch.classic, fetch.endless })
            for (int i = 1; i <= 5; i++)
                Make<Text>("rank" + i, group);

        Make<GameSettings>("GameSettings");
        // Program.Press finds the object named Button and calls its Button component. Reward
        // builds none, so a press there ends in Main's usage message.
        Make<Button>("Button");
    }

    static UIManager SoundSwitches()
    {
        UIManager ui = Make<UIManager>("UIManager");
        ui.bgm = Make<Image>("bgm", ui.gameObject);
        ui.sfx = Make<Image>("sfx", ui.gameObject);
        BlankArt(ui);
        return ui;
    }

    /// <summary>
    /// A board of columns × rows drawn cells centred on the origin, then a ring of cells around
    /// it: undrawn for the breadth-first search's detours, bordered for A*.
    /// </summary>
    static void Level(Mode mode, Gravity gravity, Algor algor)
    {
        Make<Camera>("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");
        Make<Camera>("2. Camera Scale", null, new Vector3(0, 0, -10));
        Make<SpriteRenderer>("BG0");
        foreach (string text in new[] { "score_text", "shuffling_text", "hint_text", "level_text", "life_text" })
            Make<Text>(text);
        Make<Image>("fill_star");
        for (int i = -1; i <= 1; i++)
            Make<Image>("star", null, new Vector3(i, 6), "star");
        // Both effect objects and both explosions start at (100, 100, 100), off the board. Board
        // stars a tile only where an effect sits exactly on it.
        for (int i = 0; i < 2; i++)
            Make(i == 0 ? "effect" : "effect2", null, Vector3.one * 100f, "effect");
        for (int i = 0; i < 2; i++)
            Make<Animator>(i == 0 ? "explosion" : "explosion2", null, Vector3.one * 100f, "explosion");

        GameObject gameoverPop = Popup("gameoverPop", "score_text", "bestscore_text");
        GameObject gameendPop = Popup("gameendPop", "score_text", "bestscore_text");
        for (int i = -1; i <= 1; i++)
            Make<Image>("endstar", gameendPop, new Vector3(i, 0), "endstar");
        GameObject congratPop = Popup("congratPop");
        congratPop.AddComponent<Animator>();
        Popup("pausePop");
        Popup("rewardPop");

        SoundSwitches();
        Make<GameSettings>("GameSettings");
        Make<GameSettings2>("GameSettings2");
        Make<Button>("Button");

        Map map = Make<Map>("Map");
        map.playMode = mode;
        map.gravity = gravity;
        map.algor = algor;
        map.typeLength = mode == Mode.Endless ? 6 : 10;
        map.crNum = new Vector2(columns, rows);
        BlankArt(map);
        map.gameoverPop = gameoverPop;
        map.gameendPop = gameendPop;
        map.congratPop = congratPop;

        float left = -(columns - 1) / 2f, bottom = -(rows - 1) / 2f;
        for (int y = 0; y < rows; y++)
            for (int x = 0; x < columns; x++)
                Cell(map, new Vector3(left + x, bottom + y), NodeState.Empty, Color.white);
        // Walks a grid one cell wider on each side, 8 × 11, and keeps only its edge: 88 positions
        // minus the 54 drawn ones leaves 34 ring cells.
        for (int y = -1; y <= rows; y++)
            for (int x = -1; x <= columns; x++)
                if (x < 0 || y < 0 || x == columns || y == rows)
                    Cell(map, new Vector3(left + x, bottom + y), algor == Algor.aStar ? NodeState.Bordered : NodeState.Empty,
                        algor == Algor.aStar ? Color.white : Color.clear);
        if (algor == Algor.aStar)
            Make<Border>("frame", map.gameObject).gameObject.AddComponent<SpriteRenderer>();
    }

    static void Cell(Map map, Vector3 position, NodeState state, Color color)
    {
        GameObject cell = Make("Node", map.gameObject, position);
        cell.AddComponent<SpriteRenderer>().color = color;
        cell.AddComponent<Node>().state = state;
    }

    static void Reward()
    {
        Make<Camera>("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");
        RewardStage stage = Make<RewardStage>("RewardStage");
        stage.rewardRender = Enum.GetNames<IReward>().Select(Blank<Sprite>).ToArray();
        // Program.Card and Program.Screen treat this object's children, in order, as the reward
        // cards.
        Make("RewardUI");
        Make<Rotate>("shine", null, new Vector3(0, 2.5f)).speed = 45f;
    }
}
