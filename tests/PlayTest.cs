using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays from the example's menu with its own save folder; the engine's state is
/// static, so tests run one at a time.
/// </summary>
public abstract class PlayTest : IDisposable
{
    static bool registered;
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected PlayTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        if (!registered)
            Host.Register();
        registered = true;
        PlayerLoop.Play("Menu");
        PlayerLoop.Run(1);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected static Map map { get { return MapData<Map>.instance; } }
    protected static string scene { get { return SceneManager.GetActiveScene().name; } }

    protected static void Do(string command)
    {
        Program.Command(command.Split(' '));
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static string SavePath(string mode, FileType type)
    {
        return SerializeGameData.GetPath(mode, type);
    }

    /// <summary>
    /// Opens a mode from the menu; a level given is reached by continuing a save at that level
    /// and score.
    /// </summary>
    protected static void Open(string mode, int level = 0, int score = 0)
    {
        if (level > 0)
            SerializeGameData.Write(SavePath(mode, FileType.Data), new SerializeGameData(level, score, 3, 3, 3, 0));
        Do("press Load " + mode);
        if (level > 0)
            Do("press LoadWithSelection false");
        PlayerLoop.Run(3);
    }

    protected static Objective Tile(float x, float y)
    {
        return map.objList.First(o => o.transform.position.x == x && o.transform.position.y == y);
    }

    protected static bool Joinable(Objective a, Objective b)
    {
        bool joined = false;
        map.UpdateNode();
        if (map.algor == Algor.Breadth1stSearch)
            map.gameLogic.mapMatrix.BFSearch(ref joined, a, b, false);
        else
            map.gameLogic.mapMatrix.aStar(ref joined, a, b, false);
        return joined;
    }

    /// <summary>
    /// Two equal tiles that the level's own search joins.
    /// </summary>
    protected static Objective[] JoinablePair()
    {
        return map.objList.SelectMany(a => map.objList.Where(b => b != a && b.ID == a.ID).Select(b => new[] { a, b }))
            .First(pair => Joinable(pair[0], pair[1]));
    }

    protected static void Match(params Objective[] pair)
    {
        Program.Tap(pair[0].transform.position);
        Program.Tap(pair[1].transform.position);
        PlayerLoop.Run(1);
    }

    /// <summary>
    /// Clears every tile but one joinable pair, so that matching it clears the board.
    /// </summary>
    protected static Objective[] LastPair()
    {
        Objective[] pair = JoinablePair();
        foreach (Objective tile in map.objList.Except(pair).ToList())
            map.ClearObject(tile);
        PlayerLoop.Frame();
        return pair;
    }
}
