/*
 * Checks the rules behind the jobs by working on the live Map directly. Joins reuses the dealt
 * tiles as a pool, places chosen ones at given cells and asks the level's own search in both
 * directions. MatchMoves forces two tiles to share an ID, matches them and follows a watched tile
 * to find where gravity moved it. The other tests call Map, RewardStage and ScoreFetch directly
 * and inspect the score list, save files and popups. Each test starts from the menu with an empty
 * save folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : PlayTest
{
    /// <summary>
    /// Lays out only the given tiles (the first two are the pair, the rest block) and asks the
    /// level's search both ways round.
    /// </summary>
    static bool Joins(List<Objective> pool, params (float x, float y)[] cells)
    {
        // Emptying objList means the search sees only the tiles put back below, since Joinable
        // rebuilds the nodes first.
        map.objList.Clear();
        for (int i = 0; i < cells.Length; i++)
        {
            pool[i].transform.position = new Vector3(cells[i].x, cells[i].y);
            map.objList.Add(pool[i]);
        }
        bool joined = Joinable(pool[0], pool[1]);
        // The search must give the same answer both ways round.
        Assert.Equal(joined, Joinable(pool[1], pool[0]));
        return joined;
    }

    [Fact]
    public void BreadthFirstSearchFindsStraightOneCornerAndTwoCornerRoutesOnEachSide()
    {
        Open("Classic");
        List<Objective> pool = map.objList.ToList();
        // The board spans x -2.5 to 2.5 and y -4 to 4. These cases cover a straight route across
        // and a straight route down.
        Assert.True(Joins(pool, (-2.5f, 0), (1.5f, 0)));
        Assert.True(Joins(pool, (0.5f, -3), (0.5f, 2)));
        // With no blockers, two tiles off each other's row and column join through one corner. A
        // blocker on the left column forces the other corner.
        Assert.True(Joins(pool, (-2.5f, -2), (0.5f, 2)));
        Assert.True(Joins(pool, (-2.5f, -2), (0.5f, 2), (-2.5f, 0)));
        Assert.True(Joins(pool, (-2.5f, 2), (0.5f, -2)));
        // A blocker between two tiles on the top row forces a route out above the board. The next
        // cases do the same below, right and left.
        Assert.True(Joins(pool, (-2.5f, 4), (0.5f, 4), (-1.5f, 4)));
        Assert.True(Joins(pool, (-2.5f, -4), (0.5f, -4), (-1.5f, -4), (-2.5f, -3)));
        Assert.True(Joins(pool, (2.5f, -2), (2.5f, 2), (2.5f, 0)));
        Assert.True(Joins(pool, (-2.5f, -2), (-2.5f, 2), (-2.5f, 0), (-1.5f, -2)));
        // Above and to the right the first tile is blocked, so the join needs a two-corner route.
        Assert.True(Joins(pool, (-1.5f, -1), (0.5f, 3), (-1.5f, 0), (-0.5f, -1)));
        // The first tile is walled in on all four sides, so nothing joins it.
        Assert.False(Joins(pool, (-1.5f, 0), (1.5f, 2), (-2.5f, 0), (-0.5f, 0), (-1.5f, 1), (-1.5f, -1)));
    }

    [Fact]
    public void AStarFindsAWayInsideTheBorderOrNone()
    {
        Open("ClassicHard");
        List<Objective> pool = map.objList.ToList();
        // A full wall at x = -0.5 covers the nine rows from -4 to 4.
        var wall = Enumerable.Range(-4, 9).Select(y => (-0.5f, (float)y));
        Assert.True(Joins(pool, (-2.5f, 0), (2.5f, 0)));
        // With the bottom cell of the wall left open a route exists. With the whole column walled
        // there is none, so this search does not go around the board's edge.
        Assert.True(Joins(pool, new[] { (-2.5f, 0f), (2.5f, 0f) }.Concat(wall.Skip(1)).ToArray()));
        Assert.False(Joins(pool, new[] { (-2.5f, 0f), (2.5f, 0f) }.Concat(wall).ToArray()));
    }

    /// <summary>
    /// Makes the tiles at a and b equal, matches them, and expects the watched tile at (toX, toY).
    /// </summary>
    static void MatchMoves(float ax, float ay, float bx, float by, float fromX, float fromY, float toX, float toY)
    {
        // The watched tile is captured before the match, so it is followed by reference wherever
        // it moves.
        Objective a = Tile(ax, ay), b = Tile(bx, by), watched = Tile(fromX, fromY);
        a.ID = b.ID = "95";
        Match(a, b);
        Assert.Equal(new Vector3(toX, toY), watched.transform.position);
    }

    /// <summary>
    /// After matching the pair (each a level of the table), the watched tile has moved one cell.
    /// </summary>
    [Theory]
    [InlineData("Arcade1", -2.5f, 2, -1.5f, 2, -2.5f, 1, -2.5f, 2)]
    [InlineData("Arcade2", -2.5f, 2, -1.5f, 2, -2.5f, 3, -2.5f, 2)]
    [InlineData("Arcade3", -2.5f, 2, -2.5f, 3, -1.5f, 2, -2.5f, 2)]
    [InlineData("Arcade4", 2.5f, 2, 2.5f, 3, 1.5f, 2, 2.5f, 2)]
    [InlineData("Arcade5", -2.5f, 2, -1.5f, 2, -2.5f, 3, -2.5f, 2)]
    [InlineData("Arcade6", -2.5f, 2, -1.5f, 2, -2.5f, 1, -2.5f, 2)]
    [InlineData("Arcade7", 1.5f, 2, 1.5f, 3, 2.5f, 2, 1.5f, 2)]
    [InlineData("Arcade8", 1.5f, 2, 1.5f, 3, 0.5f, 2, 1.5f, 2)]
    [InlineData("Arcade8", 1.5f, 0, 2.5f, 0, 0.5f, 0, 2.5f, 0)]
    [InlineData("Arcade9", -1.5f, 2, -1.5f, 3, -2.5f, 2, -1.5f, 2)]
    [InlineData("Arcade10", -1.5f, 2, -1.5f, 3, -0.5f, 2, -1.5f, 2)]
    [InlineData("Arcade11", 1.5f, 2, 2.5f, 2, 1.5f, 3, 1.5f, 2)]
    [InlineData("Arcade12", 1.5f, 2, 2.5f, 2, 1.5f, 1, 1.5f, 2)]
    [InlineData("Endless", -2.5f, 2, -1.5f, 2, -2.5f, 3, -2.5f, 2)]
    public void EachGravityMovesTilesItsWay(string level, float ax, float ay, float bx, float by, float fromX, float fromY, float toX, float toY)
    {
        Open("Arcade");
        // Open("Arcade") sets the play mode, then the chosen level scene is loaded directly and
        // dealt. For example, on Arcade1 the pair at y 2 vanishes and the tile below at (-2.5, 1)
        // moves up to (-2.5, 2). On Arcade4 the tile at (1.5, 2) moves right into (2.5, 2).
        SceneManager.LoadScene(level);
        PlayerLoop.Run(3);
        MatchMoves(ax, ay, bx, by, fromX, fromY, toX, toY);
    }

    /// <summary>
    /// The same on an odd board off the origin: before the deal the cells right of x = 1.5 and
    /// the ring left of x = -2.5 go, and the board moves up two, so five columns (the middle one at
    /// x = -0.5) and nine rows (the middle one at y = 2). Gaps on and beside the middle lines fill.
    /// </summary>
    [Theory]
    [InlineData("Arcade5", -2.5f, 1, -1.5f, 1, -2.5f, 0, -2.5f, 1)]
    [InlineData("Arcade5", -2.5f, 2, -1.5f, 2, -2.5f, 3, -2.5f, 2)]
    [InlineData("Arcade7", -0.5f, 1, -0.5f, 0, 0.5f, 1, -0.5f, 1)]
    [InlineData("Arcade8", -0.5f, 4, 0.5f, 4, -1.5f, 4, -1.5f, 4)]
    [InlineData("Arcade11", -0.5f, 5, -0.5f, 4, -0.5f, 6, -0.5f, 5)]
    public void OnAnOddBoardTheMiddleLinesFillToo(string level, float ax, float ay, float bx, float by, float fromX, float fromY, float toX, float toY)
    {
        // The mode is set without the menu, and only one frame runs after loading, so the nodes
        // can be changed before any tile is dealt.
        PlayerPrefs.SetString("PlayMode", "Arcade");
        SceneManager.LoadScene(level);
        PlayerLoop.Frame();
        foreach (Node node in map.nodeList.Where(n => n.transform.position.x > 1.5f || n.transform.position.x < -2.5f).ToList())
        {
            map.nodeList.Remove(node);
            map.nodeVisible.Remove(node);
            node.gameObject.SetActive(false);
        }
        // Raising the board by 2 shifts every cell up. For example, on Arcade11 the pair sits at y
        // 5 and 4, and the tile at y 6 falls to y 5.
        map.transform.position = new Vector3(0, 2);
        PlayerLoop.Run(3);
        MatchMoves(ax, ay, bx, by, fromX, fromY, toX, toY);
    }

    [Fact]
    public void SaveScoreKeepsTheBestFiveDistinctScores()
    {
        Open("Classic");
        // Duplicates are stored once and only the best five stay. Zero, 5, 10 and the second 30
        // drop out, leaving 20 to 60.
        foreach (int score in new[] { 10, 50, 20, 40, 30, 0, 5, 30, 60 })
        {
            map.score = score;
            map.SaveScore();
        }
        // Sorting the list first means the check ignores stored order. The file must hold the same
        // list as memory.
        Assert.Equal(new[] { 20, 30, 40, 50, 60 }, map.scoreList.OrderBy(s => s));
        using (FileStream file = File.OpenRead(SavePath("Classic", FileType.Score)))
            Assert.Equal(map.scoreList, (List<int>)new BinaryFormatter().Deserialize(file));
    }

    [Fact]
    public void EachStarEarnedAddsTenPercent()
    {
        Open("Classic");
        Objective[] pair = LastPair();
        // At 60% of the start time two stars stay lit, so the tally applies two steps of 1.1,
        // truncated after each. For example, 25000 becomes 27500, then 30250.
        map.timer = map.startTime * 0.6f;
        PlayerLoop.Frame();
        int score = 5000 * (1 + int.Parse(pair[0].ID));
        Match(pair);
        PlayerLoop.Run(10);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("endstar").Count(s => s.GetComponent<Image>().sprite?.name == "star_reward"));
        Assert.Equal((int)((float)(int)((float)score * 1.1f) * 1.1f), map.score);
    }

    [Fact]
    public void AScoreThatFloatCannotHoldStillEndsTheTally()
    {
        // 33554433 is 2^25 + 1, which a float cannot hold exactly. The tally must still finish,
        // show map.score and let NextLevel through.
        Open("Arcade", 3, 33554433);
        Match(LastPair());
        PlayerLoop.Run(10);
        Assert.Equal(map.score.ToString(), map.gameendPop.transform.Find("score_text").GetComponent<Text>().text);
        Do("press NextLevel");
        Assert.Equal("Reward", scene);
    }

    [Fact]
    public void SetRewardAddsWhatEachCardGives()
    {
        SceneManager.LoadScene("Reward");
        PlayerLoop.Frame();
        string path = SavePath("Arcade", FileType.Data);
        // Without a data save, Nothing writes no file.
        RewardStage.instance.SetReward(IReward.Nothing);
        Assert.False(File.Exists(path));

        SerializeGameData.Write(path, new SerializeGameData(6, 100, 1, 1, 2, 200));
        RewardStage.instance.SetReward(IReward.Hint);
        RewardStage.instance.SetReward(IReward.Score);
        RewardStage.instance.SetReward(IReward.Shuffling);
        RewardStage.instance.SetReward(IReward.Life);
        SerializeGameData saved = SerializeGameData.Parse(path);
        // Each reward adds to the save: 1 to 4 hints, 600 to 5994 score, 1 or 2 shuffles and
        // exactly 1 life. Level and timer stay as written.
        Assert.InRange(saved.hintTimes, 2, 5);
        Assert.InRange(saved.score, 700, 6094);
        Assert.InRange(saved.shufflingTimes, 2, 3);
        Assert.Equal((3, 6, 200), (saved.life, saved.level, saved.timer));
    }

    [Fact]
    public void ScoreFetchRefusesAScoreFileOfAnotherType()
    {
        string path = SavePath("Arcade", FileType.Score);
        SerializeGameData.Write(path, new SerializeGameData(1, 500, 0, 0, 0, 0));
        ScoreFetch fetch = Program.SceneObject("rankPop").GetComponent<ScoreFetch>();
        // A score file holding game data instead of a score list makes GetScore throw. Opening the
        // rank popup afterwards shows dashes rather than failing.
        Assert.Throws<SerializationException>(() => fetch.GetScore(path, fetch.arcade.GetComponentsInChildren<Text>()));
        Do("press ShowRank rankPop");
        Assert.All(fetch.arcade.GetComponentsInChildren<Text>(), t => Assert.Equal("-", t.text));
    }

    [Fact]
    public void TheLastLevelStaysLastAndEndsInCongratulations()
    {
        Open("Classic", 2);
        Match(LastPair());
        PlayerLoop.Run(10);
        // Classic2 is the last level, so the saved level stays 2 and the congratulations animation
        // is triggered. After five seconds a tap anywhere returns to the menu.
        Assert.Equal(2, SerializeGameData.GetLevel("Classic"));
        Assert.True(map.congratPop.activeSelf);
        Assert.Equal("Congratulations", map.congratPop.GetComponent<Animator>().trigger);
        PlayerLoop.Run(5);
        Program.Tap(Vector3.zero);
        PlayerLoop.Frame();
        Assert.Equal("Menu", scene);
    }

    [Fact]
    public void LosingTheLastLifeRemovesTheSave()
    {
        Open("Endless");
        // Endless starts with one life and stores its type count in PlayerPrefs. Running out of
        // time with that life ends the game, and quitting then deletes both saves and the key.
        Assert.Equal(1, map.life);
        Assert.Equal(map.typeLength, PlayerPrefs.GetInt("EndlessTypeLength", -1));
        map.timer = 0.5f;
        PlayerLoop.Run(1);
        Assert.True(map.gameoverPop.activeSelf);
        PlayerLoop.Quit();
        Assert.False(File.Exists(SavePath("Endless", FileType.Data)));
        Assert.False(File.Exists(SavePath("Endless", FileType.Map)));
        Assert.Equal(-1, PlayerPrefs.GetInt("EndlessTypeLength", -1));
    }

    [Fact]
    public void EndlessKeepsItsGrownVarietyUntilRestarted()
    {
        Open("Endless");
        int start = map.typeLength;
        // A grown type count survives Home true followed by continuing. Restarting brings back the
        // starting count.
        map.typeLength = start + 5;
        Do("press Home true");
        Do("press Load Endless");
        Do("press LoadWithSelection false");
        PlayerLoop.Run(3);
        Assert.Equal(start + 5, map.typeLength);
        Do("press Home true");
        Do("press Load Endless");
        Do("press LoadWithSelection true");
        PlayerLoop.Run(3);
        Assert.Equal(start, map.typeLength);
    }

    [Fact]
    public void ConnectorGivesOneKeyForBothOrders()
    {
        Open("Classic");
        // The key is the same for both orders: 12 and 5 give "125" either way, here with the
        // larger number first.
        Assert.Equal("125", map.Connector(12, 5));
        Assert.Equal("125", map.Connector(5, 12));
    }
}
