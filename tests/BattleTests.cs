/*
 * Plays levels under the host's simulated clock and checks tower production, the score bar, player
 * orders, the bot, the end-of-level verdict with its statistics, the campaign's last level, play
 * time and drifting clouds. Each test starts a level with the "ua" argument and leaves BotManager
 * off unless asked. It then sets tower fields directly or clicks objects by path, and runs frames.
 * Counter reads the label text under CounterText, so assertions check what is shown rather than
 * inside_count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CB_Managers.MEnum;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    static obj_Tower Tower(string name) { return Get<obj_Tower>("Map/" + name); }
    static string Counter(string name) { return Get<UILabel>("Map/" + name + "/CounterText").text; }

    void StartLevel(string level, bool bot = false)
    {
        Scenes.Start(level, "ua");
        Host.Frame();
        // Turned off after the first frame so that, unless bot is true, only the test's clicks
        // give orders.
        Get<BotManager>("Map").enabled = bot;
    }

    [Fact]
    public void TowersProduceUntilPausedAndTheBarShowsEachSidesShare()
    {
        StartLevel("Level_1");
        Host.Run(2.1f);
        Assert.Equal("21", Counter("Tower_UA"));
        Tower("Tower_RU").inside_count = 9;
        Host.Run(2f);
        Assert.Equal("22", Get<UILabel>("GamePoint/text_l").text);
        Assert.Equal("10", Get<UILabel>("GamePoint/text_r").text);
        // Only the two sides' towers feed the bar: 22 + 10 = 32 leaves out the neutral 5, so lp_l
        // is 7.28 × 22 × 100 / 32 = 500.5.
        Assert.Equal(7.28f * 22 * 100 / 32, GameObject.Find("GamePoint/lp_l").transform.localScale.x, 2);
        Assert.Equal("5", Counter("Tower_N1"));

        Click("Menu/menu_obj/b_Open_Menu");
        Host.Run(4f);
        Assert.Equal("22", Counter("Tower_UA"));

        Tower("Tower_UA").inside_count = 0;
        Tower("Tower_RU").inside_count = 0;
        MapManager.UpdateCharCountInGame();
        // With both sides at zero the bar shows half, 7.28 × 50 = 364.
        Assert.Equal(364f, GameObject.Find("GamePoint/lp_l").transform.localScale.x, 2);
    }

    [Fact]
    public void ThePlayersOrderSendsWavesThatCaptureATower()
    {
        StartLevel("Level_1");
        // Stops the neutral tower's production so its counter stays at 5 until soldiers reach it,
        // which the loop further down waits for.
        Tower("Tower_N1").isProduceAfter = false;
        Click("Map/Tower_N1");
        // A first tap on a tower the player does not own leaves the selection marker parked at x
        // 10000.
        Assert.Equal(new Vector3(10000, 0, 0), GameObject.Find("Map/obj_Cell").transform.localPosition);
        Click("Map/Tower_UA");
        Assert.Equal(new Vector3(-200, 0, 0), GameObject.Find("Map/obj_Cell").transform.localPosition);
        Click("Map/Tower_N1");
        Assert.Equal(0f, Get<UISprite>("Map/obj_Cell/Cell").color.a);
        Assert.True(Get<AudioSource>("Map").isPlaying);
        Assert.Equal(9, MapManager.solder_list.Count);
        // From the starting 20 the first wave takes 9 and leaves 11; later waves at 1.5 s steps
        // leave 2, then 1.
        Assert.Equal("11", Counter("Tower_UA"));
        Host.Run(1.5f);
        Assert.Equal("2", Counter("Tower_UA"));
        Host.Run(1.5f);
        Assert.Equal("1", Counter("Tower_UA"));
        Assert.True(MapManager.solder_list.All(s => s.side == SIDE_TYPE.ST_UA && s.target_towet == Tower("Tower_N1")));

        for (int i = 0; i < 1000 && Counter("Tower_N1") == "5"; i++) Host.Frame();
        Host.Run(0.5f);
        // Each spirit's blue channel is rounded to one place and deduplicated, so both 0 and 1
        // must occur among them.
        Assert.Equal(new[] { 0f, 1f }, GameObject.Find("Map/Tower_N1").GetComponentsInChildren<obj_Spirit>()
            .Select(s => (float)System.Math.Round(s.GetComponent<UISprite>().color.b, 1)).Distinct().OrderBy(b => b));
        Host.Run(20f);
        Assert.Equal(SIDE_TYPE.ST_UA, Tower("Tower_N1").side);
        Assert.Equal("UA_tower_1", Get<UISprite>("Map/Tower_N1/Base_Sprite").spriteName);
        Assert.Equal("15", Counter("Tower_N1"));
        Assert.Empty(MapManager.solder_list);
    }

    [Fact]
    public void TapsWhilePausedGiveNoOrder()
    {
        StartLevel("Level_1");
        Click("Menu/menu_obj/b_Open_Menu");
        Click("Map/Tower_UA");
        Click("Map/Tower_N1");
        Assert.Empty(MapManager.solder_list);
        Assert.Equal(new Vector3(10000, 0, 0), GameObject.Find("Map/obj_Cell").transform.localPosition);
    }

    [Fact]
    public void TheBotSendsItsSoldiersAtAnotherSide()
    {
        StartLevel("Level_1", true);
        Host.Run(5.1f);
        Assert.NotEmpty(MapManager.solder_list);
        Assert.All(MapManager.solder_list, s => { Assert.Equal(SIDE_TYPE.ST_RU, s.side); Assert.NotEqual(SIDE_TYPE.ST_RU, s.target_towet.side); });
    }

    [Fact]
    public void WinningShowsTheResultKeepsStatisticsAndNextLoadsTheNextLevel()
    {
        // Set far above any real play time so that this win records a new fastest level.
        StatisticWork.FastestLevelSeconds = 100000;
        StartLevel("Level_1");
        Tower("Tower_RU").inside_count = 1;
        Click("Map/Tower_UA");
        Click("Map/Tower_RU");
        Host.Run(25f);

        Assert.Equal(new Vector3(0, 0, -30), GameObject.Find("CenterMenu").transform.localPosition);
        Assert.Equal("ua_win", Get<UISprite>("CenterMenu/face").spriteName);
        Assert.Equal("Victory", Get<UILabel>("CenterMenu/LabelText").text);
        Assert.Equal("end_win", MusicManager.music.clip.name);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplit_" + 2));
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { StatisticWork.WonTimes, StatisticWork.PlaysLevels, StatisticWork.EnemyTowersCaptured, StatisticWork.LostTimes });
        Assert.InRange(StatisticWork.FastestLevelSeconds, 0, 100);
        Assert.Equal("Level_1", StatisticWork.FastestLevelName);

        Click("CenterMenu/b_Next");
        Assert.Equal("Level_2", Application.loadedLevelName);

        // Resetting with the same prefs file shows the statistics are read back from it;
        // NullStatistics then clears the counts and the level name.
        Host.Reset(prefs);
        Assert.Equal(1, StatisticWork.WonTimes);
        StatisticWork.NullStatistics();
        Assert.Equal(0, StatisticWork.WonTimes);
        Assert.Equal("", StatisticWork.FastestLevelName);
    }

    [Fact]
    public void LosingShowsTheLoseResultAndRestartOrMenuLoadALevel()
    {
        StartLevel("Level_1", true);
        Tower("Tower_UA").inside_count = 1;
        Tower("Tower_UA").isProduce = false;
        Host.Run(30f);

        Assert.Equal("ua_lose", Get<UISprite>("CenterMenu/face").spriteName);
        Assert.Equal("Defeat", Get<UILabel>("CenterMenu/LabelText").text);
        Assert.Equal("end_lose", MusicManager.music.clip.name);
        Assert.Equal(1, StatisticWork.LostTimes);
        Assert.Equal(1, StatisticWork.TowersLost);

        Click("CenterMenu/b_Restart");
        Assert.Equal("Level_1", Application.loadedLevelName);
        Assert.Equal("20", Counter("Tower_UA"));
        Host.Frame();
        Click("Menu/menu_obj/b_Menu");
        Assert.Equal("Global_Map", Application.loadedLevelName);
    }

    [Fact]
    public void CapturesAreTalliedByTheSideTheTowerHadBefore()
    {
        StartLevel("Level_1");
        Tower("Tower_N1").inside_count = 1;
        Tower("Tower_N1").Assault(SIDE_TYPE.ST_UA);
        Tower("Tower_RU").inside_count = 1;
        Tower("Tower_RU").Assault(SIDE_TYPE.ST_UA);
        Assert.Equal(new[] { 1, 1, 2, 0 }, new[] { StatisticWork.NeutralTowersCaptured, StatisticWork.EnemyTowersCaptured, StatisticWork.TotalTowersCaptured, StatisticWork.TowersLost });
    }

    [Fact]
    public void CheckEndJudgesLossFirstAndOnlyOnce()
    {
        StartLevel("Level_1");
        Tower("Tower_UA").side = SIDE_TYPE.ST_NO;
        Tower("Tower_RU").side = SIDE_TYPE.ST_NO;
        // With neither side holding a tower the first CheckEnd records a loss; the second, after
        // the player's tower is restored, adds no win.
        MapManager.CheckEnd();
        Tower("Tower_UA").side = SIDE_TYPE.ST_UA;
        MapManager.CheckEnd();
        Assert.Equal("ua_lose", Get<UISprite>("CenterMenu/face").spriteName);
        Assert.Equal(new[] { 1, 0, 1 }, new[] { StatisticWork.LostTimes, StatisticWork.WonTimes, StatisticWork.PlaysLevels });
    }

    void WinAndPressNext(string level)
    {
        StartLevel(level);
        Tower("Tower_RU").side = SIDE_TYPE.ST_UA;
        MapManager.CheckEnd();
        Click("CenterMenu/b_Next");
    }

    [Fact]
    public void NextAfterTheCampaignsLastLevelShowsTheVictoryBanner()
    {
        // Next on Level_3 keeps Level_3 loaded and adds the victory banner instead of loading
        // another level.
        WinAndPressNext("Level_3");
        Assert.Equal("Level_3", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("CenterMenu/WinGameBanner(Clone)"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelComplit_" + 4));

        // ua_next_lvl is static, so finally puts back the three-entry list even if an assertion
        // fails; shortened to two entries, it makes Level_2 the last level.
        GamePlayManager.ua_next_lvl = new List<int> { 1, 2 };
        try
        {
            WinAndPressNext("Level_2");
            Assert.Equal("Level_2", Application.loadedLevelName);
            Assert.NotNull(GameObject.Find("CenterMenu/WinGameBanner(Clone)"));
        }
        finally { GamePlayManager.ua_next_lvl = new List<int> { 1, 2, 3 }; }
    }

    [Fact]
    public void PlayTimeCountsOnlyTheLevelBeingPlayed()
    {
        StartLevel("Level_1");
        Click("Menu/menu_obj/b_Restart");
        Host.Frame();
        // Only real time passes here, and 1.5 s after the restart is recorded as 1, so the fastest
        // time counts whole seconds from the restart.
        Thread.Sleep(1500);
        Tower("Tower_RU").side = SIDE_TYPE.ST_UA;
        MapManager.CheckEnd();
        Assert.Equal(1, StatisticWork.FastestLevelSeconds);
    }

    [Fact]
    public void CloudsDriftLeftAndGoPastTheEdge()
    {
        StartLevel("Level_1");
        Host.Run(20.1f);
        GameObject cloud = GameObject.Find("Sky/sky_obj(Clone)");
        // About 20 s in, a cloud sits near x 695 to 700; 10 s later it has drifted left to 400 to
        // 500, and 55 s after that it has been removed.
        Assert.InRange(cloud.transform.localPosition.x, 695f, 700f);
        Assert.StartsWith("sky_", cloud.GetComponent<UISprite>().spriteName);
        Assert.Equal(3100, cloud.GetComponent<UISprite>().depth);
        Host.Run(10f);
        Assert.InRange(cloud.transform.localPosition.x, 400f, 500f);
        Host.Run(55f);
        Assert.True(cloud == null);
    }
}
