/*
 * Plays the game end to end as a player would, one job per test. Each test starts in the menu with
 * an empty save folder, sends button presses as space-separated commands through Do, and advances
 * time with PlayerLoop.Run (seconds) or PlayerLoop.Frame. It then checks the active scene, the
 * static Map instance, HUD texts, PlayerPrefs and the save files. A match is made by tapping the
 * positions of two tiles. Some tests first write a save file so that a Load press continues from
 * known data instead of dealing fresh.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played through the example's scenes as a player would.
/// </summary>
public class JobTests : PlayTest
{
    [Fact]
    public void Job01_ChoosingAModeWithoutASaveOpensItsFirstLevel()
    {
        // The save folder starts empty, so Load skips the selection popup and goes straight to the
        // mode's first level, storing the mode in PlayerPrefs.
        Do("press Load Classic");
        Assert.Equal("Classic1", scene);
        Assert.Equal("Classic", PlayerPrefs.GetString("PlayMode"));
        Do("press Home");
        Do("press Load Endless");
        Assert.Equal("Endless", scene);
    }

    [Fact]
    public void Job02_TheSelectionPopupContinuesRestartsOrCloses()
    {
        // One match makes the score nonzero and leaves 52 of the 54 dealt tiles, so a continued
        // game can be told apart from a fresh deal.
        Open("Classic");
        Match(JoinablePair());
        int score = map.score;
        // The true argument saves on the way out. Because a save now exists, the next Load stays
        // in the menu and shows the selection popup.
        Do("press Home true");
        Do("press Load Classic");
        Assert.Equal("Menu", scene);
        Assert.True(UIManager.instance.selection.activeSelf);
        Do("press CloseSelection");
        Assert.False(UIManager.instance.selection.activeSelf);

        Do("press Load Classic");
        // False continues the save: the same score and the 52 tiles left after the match.
        Do("press LoadWithSelection false");
        PlayerLoop.Run(3);
        Assert.Equal(score, map.score);
        Assert.Equal(52, map.objList.Count);

        Do("press Home true");
        Do("press Load Classic");
        // True restarts from the save's level: score 0 and a full 54-tile deal.
        Do("press LoadWithSelection true");
        PlayerLoop.Run(3);
        Assert.Equal(0, map.score);
        Assert.Equal(54, map.objList.Count);
    }

    [Fact]
    public void Job03_MusicAndSoundSwitches()
    {
        // Each press toggles one setting. Music writes 0 to the "bgm" key (read with a default of
        // 1), swaps the icon sprite and mutes only the music source. The sound source stays on
        // until SFX is pressed.
        Do("press BGM");
        Assert.Equal(0, PlayerPrefs.GetInt("bgm", 1));
        Assert.Equal("bgmOff", UIManager.instance.bgm.sprite.name);
        Assert.True(AdsControl.instance.bgm.mute);
        Assert.False(AdsControl.instance.sfx.mute);
        Do("press SFX");
        Assert.Equal("sfxOff", UIManager.instance.sfx.sprite.name);
        Assert.True(AdsControl.instance.sfx.mute);
        Do("press BGM");
        Assert.Equal("bgmOn", UIManager.instance.bgm.sprite.name);
        Assert.False(AdsControl.instance.bgm.mute);
    }

    [Fact]
    public void Job04_TheRankPopupListsEachModesBestScoresHighestFirst()
    {
        // Writes the score file directly as a BinaryFormatter-serialized List<int>, the form the
        // rank popup reads back.
        using (FileStream file = File.Create(SavePath("Arcade", FileType.Score)))
            new BinaryFormatter().Serialize(file, new List<int> { 5000, 30000, 10000 });
        Do("press ShowRank rankPop");
        GameObject rankPop = Program.SceneObject("rankPop");
        Assert.True(rankPop.activeSelf);
        string[] Ranks(string group) => rankPop.transform.Find(group).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        // The three stored scores come out highest first and the two remaining slots show "-".
        // Classic has no score file, so all of its slots are dashes.
        Assert.Equal(new[] { "30000", "10000", "5000", "-", "-" }, Ranks("arcade"));
        Assert.Equal(new[] { "-", "-", "-", "-", "-" }, Ranks("classic"));
    }

    [Fact]
    public void Job05_RateAndLinkButtonsOpenTheConfiguredUrls()
    {
        Do("press Rate");
        Assert.Equal(AdsControl.instance.rateLink, Application.openedURL);
        // The bool argument picks the link: true opens the top one, false the bottom one.
        Do("press Link true");
        Assert.Equal(AdsControl.instance.topLink, Application.openedURL);
        Do("press Link false");
        Assert.Equal(AdsControl.instance.botLink, Application.openedURL);
    }

    [Fact]
    public void Job06_ABoardIsDealtInPairsWithBordersAndASavedBoardComesBack()
    {
        Open("ClassicHard");
        Assert.Equal(54, map.objList.Count);
        // Every tile kind appears an even number of times, so the board can be cleared in pairs.
        Assert.All(map.objList.GroupBy(o => o.ID), kind => Assert.True(kind.Count() % 2 == 0));
        Assert.DoesNotContain(map.objList, o => o.ID == "3" || o.ID == "47");
        // Border pieces are Objective children of the map that are not in objList. Six top and
        // bottom pieces and nine on each side frame a 6 × 9 grid, which matches the 54 tiles.
        var borders = map.GetComponentsInChildren<Objective>().Except(map.objList).GroupBy(o => o.ID).ToDictionary(g => g.Key, g => g.Count());
        Assert.Equal(new Dictionary<string, int> { ["4TL"] = 1, ["4TR"] = 1, ["4BL"] = 1, ["4BR"] = 1, ["T"] = 6, ["B"] = 6, ["L"] = 9, ["R"] = 9 }, borders);
        // A new game starts with score 0, 3 shuffles, 3 hints, level 1 and 3 lives. The timer is
        // full, so the fill bar is near 1 and every star is lit.
        Assert.Equal(new[] { "0", "3", "3", "1", "3" }, new[] { "score_text", "shuffling_text", "hint_text", "level_text", "life_text" }.Select(Text));
        Assert.True(GameObject.Find("fill_star").GetComponent<Image>().fillAmount > 0.99f);
        Assert.All(GameObject.FindGameObjectsWithTag("star"), s => Assert.Equal("star_enable", s.GetComponent<Image>().sprite.name));

        // Each tile's position and ID are recorded in list order. After saving with Home true and
        // continuing, the sequence must match exactly, so the reload keeps both the layout and the
        // order of objList.
        var dealt = map.objList.Select(o => (o.transform.position.x, o.transform.position.y, o.ID)).ToList();
        Do("press Home true");
        Do("press Load ClassicHard");
        Do("press LoadWithSelection false");
        PlayerLoop.Run(3);
        Assert.Equal(dealt, map.objList.Select(o => (o.transform.position.x, o.transform.position.y, o.ID)));
    }

    [Fact]
    public void Job07_TwoEqualJoinedTilesVanishAndScoreOthersMoveTheSelection()
    {
        Open("Classic");
        Objective[] pair = JoinablePair();
        Vector3[] at = pair.Select(p => p.transform.position).ToArray();
        Match(pair);
        Assert.Equal(52, map.objList.Count);
        Assert.DoesNotContain(pair[0], map.objList);
        // The score starts at 0, so one match adds 5000 × (1 + ID). For example, a pair with ID
        // "4" scores 25000.
        Assert.Equal(5000 * (1 + int.Parse(pair[0].ID)), map.score);
        Assert.Equal(map.score.ToString(), Text("score_text"));
        // A match leaves self-destroying explosion effects at exactly the two tile positions and
        // plays the coin sound.
        Assert.Contains(Program.SceneObjects(), go => go.GetComponent<SelfDestruction>() != null);
        Assert.Equal(at, GameObject.FindGameObjectsWithTag("explosion").Select(e => e.transform.position));
        Assert.Contains(AdsControl.instance.coinFX, AdsControl.instance.sfx.played);

        // Two tiles with different IDs do not match. Nothing is removed, and the selection pointer
        // and its effect marker move to the second tile tapped.
        Objective first = map.objList[0], other = map.objList.First(o => o.ID != first.ID);
        Match(first, other);
        Assert.Equal(52, map.objList.Count);
        Assert.Same(other, map.gameLogic.pointer);
        Assert.Equal(other.transform.position, GameObject.FindGameObjectsWithTag("effect")[0].transform.position);
    }

    [Fact]
    public void Job08_TilesFallAfterAMatchAndEndlessRefills()
    {
        // Level 2 continues a save at Arcade2, whose gravity is Down.
        Open("Arcade", 2);
        Assert.Equal(Gravity.Down, map.gravity);
        // Giving the two neighbours one shared ID makes them a pair whatever the deal. The tile
        // above the left one then falls from y 3 to y 2.
        Tile(-2.5f, 2).ID = Tile(-1.5f, 2).ID = "95";
        Objective above = Tile(-2.5f, 3);
        Match(Tile(-2.5f, 2), Tile(-1.5f, 2));
        Assert.Equal(new Vector3(-2.5f, 2), above.transform.position);

        Do("press Home");
        Open("Endless");
        Match(JoinablePair());
        // Endless refills after a match, so the count stays at 54.
        Assert.Equal(54, map.objList.Count);
    }

    [Fact]
    public void Job09_ShufflesByButtonAndByItselfWhenNoPairJoins()
    {
        Open("Classic");
        // Tile positions are sorted into a canonical order, so the check below shows that the
        // shuffle only permutes tiles among the same cells, while at least one tile lands in a new
        // cell.
        var cells = map.objList.Select(o => o.transform.position).OrderBy(p => p.x).ThenBy(p => p.y).ToList();
        var before = map.objList.ToDictionary(o => o, o => o.transform.position);
        Do("press Shuffling");
        PlayerLoop.Run(4);
        // The button shuffle spends one of the three.
        Assert.Equal("2", Text("shuffling_text"));
        Assert.Equal(cells, map.objList.Select(o => o.transform.position).OrderBy(p => p.x).ThenBy(p => p.y));
        Assert.Contains(map.objList, o => o.transform.position != before[o]);

        // Equal tiles in opposite corners of a 2 × 2 block: no pair joins.
        Do("press Home");
        // A hand-made map save. Open with level 1 writes a level-1 data save and continues, so
        // this four-tile board is loaded in place of a deal.
        var board = new SerializeGameData();
        foreach (var (x, y, id) in new[] { (-2.5f, 4f, "1"), (-1.5f, 4f, "2"), (-2.5f, 3f, "2"), (-1.5f, 3f, "1") })
            board.objData.Add(new ObjectData(new Vector3(x, y), id));
        SerializeGameData.Write(SavePath("Classic", FileType.Map), board);
        Open("Classic", 1);
        bool OnesJoin() => Joinable(map.objList.First(o => o.ID == "1"), map.objList.Last(o => o.ID == "1"));
        // Steps at most 60 seconds, stopping once events are unlocked and the two "1" tiles join.
        // The automatic shuffle happens somewhere in that wait.
        for (int s = 0; s < 60 && (map.gameLogic.disableEvent || !OnesJoin()); s++)
            PlayerLoop.Run(1);
        Assert.True(OnesJoin());
        // The count set by Open is still 3, so the automatic shuffle costs nothing.
        Assert.Equal(3, map.shufflingTimes);
    }

    [Fact]
    public void Job10_AHintHighlightsAJoinablePairAndSpendsOne()
    {
        Open("Classic");
        // Before the hint no self-destroying effect may exist, so the one found afterwards comes
        // from the hint.
        map.UpdateMap();
        Assert.DoesNotContain(Program.SceneObjects(), go => go.GetComponent<SelfDestruction>() != null);
        Do("press Hint");
        Assert.Equal("2", Text("hint_text"));
        Assert.Contains(Program.SceneObjects(), go => go.GetComponent<SelfDestruction>() != null);
        // Each hint marker is mapped back to the tile at its position. The two tiles must share an
        // ID and be joinable by the level's search.
        Objective[] marked = GameObject.FindGameObjectsWithTag("effect").Select(e => Tile(e.transform.position.x, e.transform.position.y)).ToArray();
        Assert.Equal(marked[0].ID, marked[1].ID);
        Assert.True(Joinable(marked[0], marked[1]));
    }

    [Fact]
    public void Job11_TheTimerRunsDownDimsTheStarsAndEndsTheGame()
    {
        Open("Arcade");
        Match(JoinablePair());
        int score = map.score;
        float timer = map.timer;
        PlayerLoop.Run(1);
        // One second of play takes about one second off the timer. The 0.9 to 1.1 range allows for
        // frame steps.
        Assert.InRange(timer - map.timer, 0.9f, 1.1f);
        // Stars are read left to right by x. At 70% of the start time the rightmost star goes
        // dark, and at 40% the middle one goes dark as well.
        string Stars() => string.Join(" ", GameObject.FindGameObjectsWithTag("star").OrderBy(s => s.transform.position.x).Select(s => s.GetComponent<Image>().sprite.name));
        map.timer = map.startTime * 0.7f;
        PlayerLoop.Frame();
        Assert.Equal("star_enable star_enable star_disable", Stars());
        map.timer = map.startTime * 0.4f;
        PlayerLoop.Frame();
        Assert.Equal("star_enable star_disable star_disable", Stars());

        int ads = InterstitialAd.shownCount;
        // A timer of 1 runs out within the 3 seconds. This ends the game: the popup shows the
        // score, the score goes into the list and the best score, the saved life count drops from
        // 3 to 2, and one interstitial is shown.
        map.timer = 1;
        PlayerLoop.Run(3);
        Assert.Equal("star_disable star_disable star_disable", Stars());
        Assert.True(map.gameoverPop.activeSelf);
        Assert.Equal(score.ToString(), map.gameoverPop.transform.Find("score_text").GetComponent<Text>().text);
        Assert.Equal(new List<int> { score }, map.scoreList);
        Assert.Equal(score, PlayerPrefs.GetInt("ArcadeBestscore"));
        Assert.Equal(2, SerializeGameData.Parse(SavePath("Arcade", FileType.Data)).life);
        Assert.Equal(ads + 1, InterstitialAd.shownCount);
    }

    [Fact]
    public void Job12_ClearingTheBoardWinsTheLevel()
    {
        Open("Classic");
        // LastPair leaves only one joinable pair, so this match clears the board. The ten seconds
        // give the end-of-level tally time to run.
        Objective[] pair = LastPair();
        int score = 5000 * (1 + int.Parse(pair[0].ID));
        Match(pair);
        PlayerLoop.Run(10);
        // A full timer gives three stars, and each one multiplies by 1.1 with truncation. For
        // example, 10000 becomes 11000, then 12100, then 13310.
        for (int star = 0; star < 3; star++)
            score = (int)((float)score * 1.1f);
        Assert.True(map.gameendPop.activeSelf);
        Assert.All(GameObject.FindGameObjectsWithTag("endstar"), s => Assert.Equal("star_reward", s.GetComponent<Image>().sprite.name));
        Assert.Equal(score.ToString(), map.gameendPop.transform.Find("score_text").GetComponent<Text>().text);
        Assert.Equal(score.ToString(), map.gameendPop.transform.Find("bestscore_text").GetComponent<Text>().text);
        // Quitting saves the level as 2 with the tallied score and removes the map save, since the
        // board is empty. Classic1 is not the last level, so no congratulations appear.
        PlayerLoop.Quit();
        SerializeGameData saved = SerializeGameData.Parse(SavePath("Classic", FileType.Data));
        Assert.Equal((2, score), (saved.level, saved.score));
        Assert.False(File.Exists(SavePath("Classic", FileType.Map)));
        Assert.False(map.congratPop.activeSelf);
    }

    [Fact]
    public void Job13_PauseStopsPlayAndResumeGoesOn()
    {
        Open("Classic");
        Do("press Pause pausePop");
        GameObject pausePop = Program.SceneObject("pausePop");
        Assert.True(pausePop.activeSelf);
        // Pausing hides the board camera, and a second of play leaves the timer exactly where it
        // was.
        Assert.False(map.mapCamera.gameObject.activeSelf);
        float timer = map.timer;
        PlayerLoop.Run(1);
        Assert.Equal(timer, map.timer);

        Do("press Resume pausePop");
        Assert.False(pausePop.activeSelf);
        Assert.True(map.mapCamera.gameObject.activeSelf);
        // After Resume the board camera is back and the timer is below the paused value.
        Assert.True(map.timer < timer);
    }

    [Fact]
    public void Job14_RestartDealsAgainWithOrWithoutALife()
    {
        Open("Classic");
        Match(JoinablePair());
        Assert.True(map.score > 0);
        // A plain Restart deals level 1 again with score 0, 3 lives and 54 tiles. Restart true
        // costs a life, from 3 to 2.
        Do("press Restart");
        PlayerLoop.Run(3);
        Assert.Equal("Classic1", scene);
        Assert.Equal((0, 3, 54), (map.score, map.life, map.objList.Count));
        Do("press Restart true");
        PlayerLoop.Run(3);
        Assert.Equal(2, map.life);
    }

    [Fact]
    public void Job15_NextLevelWaitsForTheTallyThenOpensTheRewardStage()
    {
        Open("Classic");
        Match(LastPair());
        // A NextLevel press during the tally is ignored. After the tally the same press opens the
        // reward stage.
        Do("press NextLevel");
        Assert.Equal("Classic1", scene);
        PlayerLoop.Run(10);
        Do("press NextLevel");
        Assert.Equal("Reward", scene);
    }

    [Fact]
    public void Job16_TheRewardStageDealsFiveCardsSavesThePickedOneAndOpensTheNextLevel()
    {
        Open("Classic");
        Match(LastPair());
        PlayerLoop.Run(10);
        Do("press NextLevel");
        PlayerLoop.Run(5);
        // Five cards are dealt, and each card's sprite is named after its reward.
        List<RewardCard> cards = RewardStage.instance.rewardCard;
        Assert.Equal(5, cards.Count);
        Assert.All(cards, card => Assert.Equal(card.reward.ToString(), card.GetComponent<Image>().sprite.name));

        SerializeGameData before = SerializeGameData.Parse(SavePath("Classic", FileType.Data));
        // The reward is read from the card under child index 1 of RewardUI before "card 2" picks
        // it. The change in the data save must match that reward.
        IReward reward = Program.SceneObject("RewardUI").transform.GetChild(1).GetComponentInChildren<RewardCard>().reward;
        Do("card 2");
        SerializeGameData after = SerializeGameData.Parse(SavePath("Classic", FileType.Data));
        var gain = (after.shufflingTimes - before.shufflingTimes, after.hintTimes - before.hintTimes, after.score - before.score, after.life - before.life);
        // The reward type is inferred from which saved counter grew, checked in the order
        // shuffles, hints, score, life; no change means Nothing.
        Assert.Equal(reward, gain.Item1 > 0 ? IReward.Shuffling : gain.Item2 > 0 ? IReward.Hint : gain.Item3 > 0 ? IReward.Score : gain.Item4 > 0 ? IReward.Life : IReward.Nothing);
        PlayerLoop.Run(2);
        Assert.Equal("Classic2", scene);
    }

    [Fact]
    public void Job17_TheRewardAdGivesAHintOrShuffleAndTime()
    {
        Open("Classic");
        int ads = InterstitialAd.shownCount, helpers = map.hintTimes + map.shufflingTimes;
        // The rewardPop argument opens the reward popup.
        Do("press Pause rewardPop");
        float timer = map.timer;
        Program.Press("ShowRewardAds", "rewardPop");
        // Watching the ad adds exactly one hint or shuffle, updates the HUD to match, adds about
        // one second to the timer and closes the popup. Each view raises the interstitial count by
        // one.
        Assert.Equal(helpers + 1, map.hintTimes + map.shufflingTimes);
        Assert.Equal(new[] { map.shufflingTimes.ToString(), map.hintTimes.ToString() }, new[] { Text("shuffling_text"), Text("hint_text") });
        Assert.InRange(map.timer - timer, 0.5f, 1.5f);
        Assert.False(Program.SceneObject("rewardPop").activeSelf);
        Do("press Pause rewardPop");
        Do("press ShowRewardAds rewardPop");
        Assert.Equal(ads + 2, InterstitialAd.shownCount);
    }

    [Fact]
    public void Job18_HomeSavesOnlyWhenAskedAndQuittingSaves()
    {
        Open("Classic");
        Match(JoinablePair());
        // A plain Home does not save progress, so the saved score stays 0 even though a match
        // scored.
        Do("press Home");
        Assert.Equal("Menu", scene);
        Assert.Equal(0, SerializeGameData.Parse(SavePath("Classic", FileType.Data)).score);

        Do("press Load Classic");
        Do("press LoadWithSelection false");
        PlayerLoop.Run(3);
        Match(JoinablePair());
        // Quitting saves the score and the 52 tiles left after one match in the continued game.
        PlayerLoop.Quit();
        Assert.Equal(map.score, SerializeGameData.Parse(SavePath("Classic", FileType.Data)).score);
        Assert.Equal(52, SerializeGameData.Parse(SavePath("Classic", FileType.Map)).objData.Count);

        Match(JoinablePair());
        int score = map.score;
        // Home true saves too: the new score and the 50 tiles left after a second match.
        Do("press Home true");
        Assert.Equal("Menu", scene);
        Assert.Equal(score, SerializeGameData.Parse(SavePath("Classic", FileType.Data)).score);
        Assert.Equal(50, SerializeGameData.Parse(SavePath("Classic", FileType.Map)).objData.Count);
    }

    [Fact]
    public void Job19_TheBannerShowsOnTheMenuOnlyAndFullScreenAdsReload()
    {
        Assert.True(BannerView.showing);
        Open("Classic");
        Assert.False(BannerView.showing);
        int ads = InterstitialAd.shownCount;
        // Two interstitials shown back to back both count, so the ad is ready again after each
        // one. The banner shows on the menu only.
        AdsControl.instance.Show(AdsType.Interstitial);
        AdsControl.instance.Show(AdsType.Interstitial);
        Assert.Equal(ads + 2, InterstitialAd.shownCount);
        Do("press Home");
        Assert.True(BannerView.showing);
    }

    [Fact]
    public void Job20_CamerasAndFrameRateAreSetAndTheBoardCameraFitsTheBoard()
    {
        Open("Classic");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(9 / 16f, Camera.main.aspect);
        Camera board = map.mapCamera;
        // The board camera's aspect, projection, size and viewport offset are fixed values, and
        // the camera is placed at (0.5, 0, -10).
        Assert.Equal((2 / 3f, true, 5.5f, -0.12f), (board.aspect, board.orthographic, board.orthographicSize, board.rect.y));
        Assert.Equal(new Vector3(0.5f, 0, -10), board.transform.position);
    }

    /// <summary>
    /// The save file gives back what was written, sits at the path of its mode and kind, and a
    /// mode without one is at level 1.
    /// </summary>
    [Fact]
    public void Job21_SaveFilesWriteReadAndTellTheLevel()
    {
        string path = SavePath("Arcade", FileType.Data);
        // A save path is the folder joined with the mode, the file kind and ".dat". A mode without
        // a data file reports level 1.
        Assert.Equal(Path.Combine(folder, "ArcadeData.dat"), path);
        Assert.Equal(Path.Combine(folder, "EndlessMap.dat"), SavePath("Endless", FileType.Map));
        Assert.Equal(1, SerializeGameData.GetLevel("Arcade"));

        // Constructor arguments are, in order: level, score, shuffles, hints, lives and timer.
        var data = new SerializeGameData(4, 1200, 2, 1, 3, 250);
        data.objData.Add(new ObjectData(new Vector3(-2.5f, 4, 0), "17"));
        SerializeGameData.Write(path, data);
        SerializeGameData read = SerializeGameData.Parse(path);

        Assert.Equal((4, 1200, 2, 1, 3, 250), (read.level, read.score, read.shufflingTimes, read.hintTimes, read.life, read.timer));
        Assert.Equal("17", Assert.Single(read.objData).id);
        // Each saved position comes back through GetVector, and GetLevel now reads the level from
        // the written file.
        Assert.Equal(new Vector3(-2.5f, 4, 0), read.objData[0].position.GetVector());
        Assert.Equal(4, SerializeGameData.GetLevel("Arcade"));
    }

    [Fact]
    public void Job22_BorderRotateAndSelfDestruction()
    {
        Open("ClassicHard");
        // ClassicHard's frame uses the border_0 sprite.
        Assert.Equal("border_0", map.transform.Find("frame").GetComponent<SpriteRenderer>().sprite.name);
        Match(JoinablePair());
        Assert.Contains(Program.SceneObjects(), go => go.GetComponent<SelfDestruction>() != null);
        // The self-destroying effects from the match are gone one second later.
        PlayerLoop.Run(1);
        Assert.DoesNotContain(Program.SceneObjects(), go => go.GetComponent<SelfDestruction>() != null);

        // Loading the reward scene directly lets its shine turn for two seconds. Its z angle then
        // reads 270, checked to two decimal places.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Reward");
        PlayerLoop.Run(2);
        Assert.Equal(270f, Program.SceneObject("shine").transform.eulerAngles.z, 2);
    }
}
