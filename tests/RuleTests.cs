/*
 * Checks the game's rules case by case, mostly as tables of inputs looped over with a fresh
 * Game.Start each time. The rules covered are tank-drop ratings, level prices and planet gates,
 * the daily-bonus streak, run settlement, rocket growth and unlocking, travel gates and mission
 * locks. Each case sets up the profile in Start's callback, often with Done or Game.AllDone
 * marking missions finished. Results are read back from Game.Saved, Game.Messages and the rocket's
 * children.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Marks every mission in the list done, so a case can finish one planet's missions but not the
    /// other's.
    /// </summary>
    static void Done(System.Collections.Generic.List<Mission> missions)
    {
        missions.ForEach(m => m.Status = MissionStatus.Done);
    }

    [Fact]
    public void TheTankDropRatingFollowsTheFuelLeftAndPaysByLevel()
    {
        var game = Game.Start("MainScene", p => p.Level = 1);
        Game.Launch();

        // At level 1 the fuel left at a drop picks the rating: under 5 is Perfect for 150, 5
        // Awesome for 100, 10 Great for 50 and 20 Good for 20. Each case sets the tank's fuel and
        // calls ReloadLevel, and the payout is the rise in CoinCollectedByTankDrop.
        foreach (var (fuel, status, coins) in new[] { (4.9f, TankDropStatus.Perfect, 150), (5f, TankDropStatus.Awesome, 100), (10f, TankDropStatus.Great, 50), (20f, TankDropStatus.Good, 20) })
        {
            var before = game.CoinCollectedByTankDrop;
            Game.ActiveTank.FuelCapacity = fuel;
            game.ReloadLevel();
            Assert.Equal((status, coins), (game.TankDropStatus, game.CoinCollectedByTankDrop - before));
        }
    }

    [Fact]
    public void TheNextLevelIsPricedByLevelAndCappedAndGatedByPlanet()
    {
        // Prices grow with the level: 16000 at index 7, 36000 at 8 and 136000 at 16. One coin
        // short is refused.
        foreach (var (scene, level, price) in new[] { ("MainScene", 7, 16000), ("MoonScene", 8, 36000), ("MarsScene", 16, 136000) })
        {
            var game = Game.Start(scene, p => { p.Level = level; Game.AllDone(p); p.TotalCoin = price - 1; });
            Assert.Equal(price.ToString(), Game.Text(game.NextLevelButton, "NextLevelCoinText"));
            game.BuyLevel();
            Assert.Contains("Not enough coins.", Game.Messages);
        }

        // Each case is refused with its own message and keeps its level, even with a million
        // coins. The gates are the scene's top level (index 8 in the main scene, 16 in the Moon
        // scene), the planet's entry level (index 8 for the Moon, 16 for Mars) and that planet's
        // missions.
        foreach (var (scene, level, moonDone, marsDone, message) in new[]
        {
            ("MainScene", 8, true, true, "The Moon's levels are complete. Go on to Mars."),
            ("MoonScene", 7, true, true, "Level 9 is required."),
            ("MoonScene", 16, true, true, "The Mars levels are complete. Go on to deep space."),
            ("MoonScene", 8, false, true, "Complete the missions first."),
            ("MarsScene", 15, true, true, "Level 17 is required."),
            ("MarsScene", 16, true, false, "Complete the missions first.")
        })
        {
            var game = Game.Start(scene, p => { p.Level = level; p.TotalCoin = 1000000; if (moonDone) Done(p.MoonMissions); if (marsDone) Done(p.MarsMissions); });
            game.BuyLevel();
            Assert.Contains(message, Game.Messages);
            Assert.Equal(level, Game.Saved.Level);
        }

        // With exactly 36000 the purchase goes through: index 8 becomes 9 and coins drop to 0.
        Game.Start("MoonScene", p => { p.Level = 8; Game.AllDone(p); p.TotalCoin = 36000; }).BuyLevel();
        Assert.Equal((9, 0), (Game.Saved.Level, Game.Saved.TotalCoin));
    }

    [Fact]
    public void TheDailyBonusGrowsWithTheStreakUpToItsCapAndResetsAfterAGap()
    {
        var today = DateTime.Now.Date;
        // A last play yesterday with a streak of 2 pays 6000 and promises 9000, and a streak of 7
        // is held at the 15000 cap. A three-day gap restarts at 3000 with 6000 next, and a play
        // already made today pays nothing, so the text is not checked.
        foreach (var (lastPlay, streak, paid, next) in new[] { (today.AddDays(-1), 2, 6000, 9000), (today.AddDays(-1), 7, 15000, 15000), (today.AddDays(-3), 4, 3000, 6000), (today, 3, 0, 0) })
        {
            var game = Game.Start("MainScene", p => { p.PlayDate = lastPlay.ToString(); p.PlayDayCount = streak; p.TotalCoin = 0; });
            Assert.Equal(paid, Game.Saved.TotalCoin);
            if (paid > 0)
                Assert.Equal($"You got {paid} coins today. Tomorrow: {next}. Watch a video to double it.", Game.Text(game.BonusVideoPanel, "Text"));
        }
    }

    [Fact]
    public void ARunSettlesDistanceCoinsAndStatsAndCompletesMissionsOnlyPastThePlanet()
    {
        var game = Game.Start("MainScene", p => p.Level = 1);
        // Dropping with 90 fuel left falls short of the planet, and the Moon mission stays in
        // progress. At level 1 the distance bonus is doubled: a 1000 run gives (int)(1000 / 10 * 2
        // * 0.7) = 140.
        Game.Fly(90);
        var first = Game.Saved.MaxDistance;

        Assert.InRange(first, 1, game.PlanetDistance);
        Assert.Equal(MissionStatus.InProgress, Game.Saved.MoonMissions[0].Status);
        Assert.StartsWith($"Distance bonus: {(int)(first / 10 * 2 * 0.7f)}\n", game.LevelStatsText.text);

        // A second run goes past the planet: the shorter first run stays the minimum, distances
        // add up, two launches are counted and only now does the mission wait to be shown.
        Game.Load("MainScene");
        Game.Fly(2.5f);
        var player = Game.Saved;

        Assert.True(player.MaxDistance > game.PlanetDistance);
        Assert.Equal((first, first + player.MaxDistance, 2), (player.MinDistance, player.TotalDistance, player.TotalLaunchCount));
        Assert.Equal(MissionStatus.WaitingShow, player.MoonMissions[0].Status);
    }

    /// <summary>
    /// Counts the rocket's extra stage items: first-stage names hold Stage_1_ plus a digit or
    /// _0_RL, second-stage names Stage_2_ plus a digit.
    /// </summary>
    static (int, int) StageItems()
    {
        var names = Enumerable.Range(0, Game.Rocket.transform.childCount).Select(i => Game.Rocket.transform.GetChild(i).name).ToList();
        return (names.Count(n => Regex.IsMatch(n, @"Stage_1_\d|_0_RL")), names.Count(n => Regex.IsMatch(n, @"Stage_2_\d")));
    }

    [Fact]
    public void TheRocketGrowsWithTheLevelAndItsRLItemFiresFirst()
    {
        // On Earth each level index adds one item, alternating between the stages: index 3 gives
        // (2, 1) and index 8 gives (4, 4).
        var earth = new[] { (0, 0), (1, 0), (1, 1), (2, 1), (2, 2), (3, 2), (3, 3), (4, 3), (4, 4) };
        for (var level = 0; level < earth.Length; level++)
        {
            Game.Start("MainScene", p => p.Level = level);
            Assert.Equal(earth[level], StageItems());
        }

        // At index 17 the Moon rocket stays at (4, 4), while the Mars rocket and Rocket1 get a
        // fifth first-stage item; the Mars rocket at 16 has (4, 4).
        foreach (var (rocket, level, items) in new[] { ("MoonRocket", 17, (4, 4)), ("MarsRocket", 16, (4, 4)), ("MarsRocket", 17, (5, 4)), ("Rocket1", 17, (5, 4)) })
        {
            Game.Start("MoonScene", p => { p.Level = level; p.Rocket = rocket; p.PlayedMissions = "|Mars"; Game.AllDone(p); });
            Assert.Equal(items, StageItems());
        }

        Game.Start("MoonScene", p => { p.Level = 9; p.Rocket = "MoonRocket"; p.PlayedMissions = "|Mars"; Game.AllDone(p); });
        // The RL item burns first, and dropping it detaches the Left object; Base and then Top
        // follow.
        Assert.Equal("Moon_Stage_1_0_RL(Clone)", Game.Rocket.ActiveRocketFuelTank);
        Game.Launch();
        Game.DropAt(50);
        Assert.Equal("Moon_Stage_1_Base(Clone)", Game.Rocket.ActiveRocketFuelTank);
        Assert.Null(GameObject.Find("Left").transform.parent);
        Game.DropAt(50);
        Assert.Equal("Moon_Stage_1_Top(Clone)", Game.Rocket.ActiveRocketFuelTank);
    }

    [Fact]
    public void RocketsUnlockByLevelAndFinishedMissions()
    {
        // The Moon rocket needs index 8 and the Moon missions, whatever the Mars ones. The Mars
        // rocket is still locked at 16 without the Mars missions, and Rocket1 opens at 16 with
        // both. A locked rocket shows its info and lock, and selecting it keeps EarthRocket.
        foreach (var (rocket, panel, level, moonDone, marsDone, unlocked) in new[]
        {
            ("MoonRocket", "RocketMoon", 7, true, true, false),
            ("MoonRocket", "RocketMoon", 8, false, true, false),
            ("MoonRocket", "RocketMoon", 8, true, false, true),
            ("MarsRocket", "RocketMars", 15, true, true, false),
            ("MarsRocket", "RocketMars", 16, true, false, false),
            ("Rocket1", "Rocket1", 16, true, true, true)
        })
        {
            var game = Game.Start("MainScene", p => { p.Level = level; if (moonDone) Done(p.MoonMissions); if (marsDone) Done(p.MarsMissions); });
            Assert.Equal(!unlocked, game.RocketPanel.transform.Find(panel + "/Info").gameObject.activeSelf);
            Assert.Equal(!unlocked, game.RocketPanel.transform.Find(panel + "/Button/Lock").gameObject.activeSelf);
            game.SelectRocket(rocket);
            Assert.Equal(unlocked ? rocket : "EarthRocket", Game.Saved.Rocket);
        }
    }

    [Fact]
    public void TravelWaitsForEachPlanetsFirstMission()
    {
        var game = Game.Start("MoonScene", p => { p.Level = 8; Done(p.MoonMissions); });
        // Before Mars is reached both NextPlanet and OpenScene give the same refusal, yet after
        // four seconds the loaded scene has Mars as its mission.
        game.NextPlanet();
        game.OpenScene("MarsScene");
        Assert.Equal(new[] { "Reach Mars first.", "Reach Mars first." }, Game.Messages);
        Engine.Run(4);
        Assert.Equal("Mars", Game.Controller.MissionName);

        foreach (var (scene, level, moonDone, marsDone, message) in new[]
        {
            ("MoonScene", 8, false, true, "Complete the missions first."),
            ("MoonScene", 7, true, true, "Level 9 is required."),
            ("MarsScene", 16, true, false, "Complete the missions first."),
            ("MarsScene", 15, true, true, "Level 17 is required.")
        })
        {
            // Starting a gated scene directly shows only its refusal message and builds no tanks
            // or crew.
            Game.Start(scene, p => { p.Level = level; if (moonDone) Done(p.MoonMissions); if (marsDone) Done(p.MarsMissions); });
            Assert.Equal(new[] { message }, Game.Messages);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<RocketFuelTankController>());
            Assert.Null(GameObject.Find("Crew0"));
        }

        // With level 16 and everything done Mars opens, and its mission is FreeRun.
        Game.Start("MoonScene", p => { p.Level = 16; Game.AllDone(p); }).OpenScene("MarsScene");
        Engine.Run(4);
        Assert.Equal("FreeRun", Game.Controller.MissionName);
    }

    [Fact]
    public void MissionsStayLockedUntilTheFreeFirstOneIsDone()
    {
        var game = Game.Start();
        game.ReloadLevel();
        Engine.Run(1);
        var list = game.MissionPanel.transform.Find("MissionList/Container");

        // The second mission stays locked while the free first one is in progress, so the click
        // spends nothing, and the first mission shows no price.
        list.GetChild(1).GetComponent<Button>().onClick.Invoke();

        Assert.True(list.GetChild(1).Find("LockImage").gameObject.activeSelf);
        Assert.Equal((8000, MissionStatus.New), (Game.Saved.TotalCoin, Game.Saved.MoonMissions[1].Status));
        Assert.Equal(MissionStatus.InProgress, Game.Saved.MoonMissions[0].Status);
        Assert.Equal("", Game.Text(list.GetChild(0).gameObject, "PriceText"));
    }
}
