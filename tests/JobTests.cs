/*
 * Plays the game end to end through the Game helper, one test for each thing a player does. Each
 * test starts a scene with Game.Start, sometimes editing the saved profile in its callback first.
 * It then taps, presses buttons, launches or drops tanks, and advances simulated time with
 * Engine.Run or Engine.Frame. Only then does it check UI texts, the profile in Game.Saved, the
 * rocket's children and the lines gathered in Game.Messages. After a scene reload the tests read
 * Game.Controller rather than the object that Start returned.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, as a player starts it.</summary>
public class JobTests
{
    /// <summary>
    /// GameObject.Find skips inactive and destroyed objects, so a null result also means the object
    /// was destroyed or hidden.
    /// </summary>
    static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    /// <summary>
    /// Names of the rocket's direct children in order; a dropped tank loses its parent and so
    /// leaves this list.
    /// </summary>
    static string[] RocketParts()
    {
        return Enumerable.Range(0, Game.Rocket.transform.childCount).Select(i => Game.Rocket.transform.GetChild(i).name).ToArray();
    }

    [Fact]
    public void SceneStartMakesANewProfileAndFillsThePanelsAndBuildsTheRocket()
    {
        var game = Game.Start();

        var player = Game.Saved;
        // A fresh profile: English, level index 0 (shown as Level 1), and 31 missions each for the
        // Moon and Mars.
        Assert.Equal(("EN", 0, 31, 31), (player.Language, player.Level, player.MoonMissions.Count, player.MarsMissions.Count));
        Assert.Equal("8000", game.TotalCoinText.text);
        Assert.Equal("Level 1", game.LevelText.text);
        Assert.Equal("Tap to start", game.TapToStartText.text);
        Assert.Equal("2000", Game.Text(game.NextLevelButton, "NextLevelCoinText"));
        Assert.Equal("Min distance: -", Game.Text(game.StatsPanel, "MinDistanceText"));
        Assert.Equal("Tap to drop the burning tank.", Game.Text(game.HelpPanel, "TankText"));
        // At level index 0 the Moon rocket is locked, and its info names level 9 as the
        // requirement.
        Assert.True(game.RocketPanel.transform.Find("RocketMoon/Button/Lock").gameObject.activeSelf);
        Assert.Contains("Level 9 is required.", Game.Text(game.RocketPanel, "RocketMoon/Info/Text"));
        Assert.Equal(31, game.MissionPanel.transform.Find("MissionList/Container").childCount);
        // The particle and trail objects come first, then the Earth stage clones and the capsule
        // in the order listed.
        Assert.Equal(new[] { "RocketPartical", "RocketTrail", "Earth_Stage_1_Base(Clone)", "Earth_Stage_1_Top(Clone)", "Earth_Stage_2_Top(Clone)", "RocketCapsule(Clone)" }, RocketParts());
    }

    [Fact]
    public void TheDailyBonusIsPaidAtStartAndAgainByItsVideo()
    {
        var game = Game.Start();
        Assert.True(game.BonusVideoPanel.activeSelf);
        Assert.Equal("You got 3000 coins today. Tomorrow: 6000. Watch a video to double it.", Game.Text(game.BonusVideoPanel, "Text"));

        // The video pays the day's 3000 once more: the 8000 shown at start plus 3000 is the
        // asserted 11000, and the panel's play button is then hidden.
        game.ShowBonusDailyVideoAd();

        Assert.Equal(11000, Game.Saved.TotalCoin);
        Assert.Equal("11000", game.TotalCoinText.text);
        Assert.False(game.BonusVideoPanel.transform.Find("PlayVideoButton").gameObject.activeSelf);
    }

    [Fact]
    public void ATapBeforeLaunchSlidesTheMenusOffAndTheMissionPanelIn()
    {
        var game = Game.Start();

        // Before launch ReloadLevel acts as the tap; three seconds let the menus slide away and
        // bring the mission panel down to a local y of 200 or less.
        game.ReloadLevel();
        Engine.Run(3);

        Assert.False(game.LeftMenu.activeSelf);
        Assert.False(game.NextLevelButton.activeSelf);
        Assert.True(game.MissionPanel.activeSelf);
        Assert.True(game.MissionPanel.transform.localPosition.y <= 200);
    }

    [Fact]
    public void BuyingAMissionSpendsCoinsUntilTheyRunLow()
    {
        // Mission 0 is marked done so the paid missions can be bought, with 20000 coins to spend
        // on three clicks.
        var game = Game.Start("MainScene", p => { p.MoonMissions[0].Status = MissionStatus.Done; p.TotalCoin = 20000; });
        game.ReloadLevel();
        Engine.Run(1);
        var list = game.MissionPanel.transform.Find("MissionList/Container");

        list.GetChild(0).GetComponent<Button>().onClick.Invoke();
        list.GetChild(1).GetComponent<Button>().onClick.Invoke();
        list.GetChild(2).GetComponent<Button>().onClick.Invoke();

        Assert.Equal("Base building Bonus: 5000  - uploaded to rocket", Game.Text(list.GetChild(0).gameObject, "MissionText"));
        // Coins end at exactly 0 with missions 1 and 2 in progress and mission 3 still new, so the
        // two purchases used all 20000 and one click found too few coins.
        Assert.Equal(0, Game.Saved.TotalCoin);
        Assert.Equal(new[] { MissionStatus.InProgress, MissionStatus.InProgress, MissionStatus.New }, Game.Saved.MoonMissions.Skip(1).Take(3).Select(m => m.Status));
        Assert.Contains("Not enough coins.", Game.Messages);
    }

    [Fact]
    public void LaunchCountsDownAndTheFirstTankBurns()
    {
        var game = Game.Start();
        game.ReloadLevel();
        Engine.Run(1);
        game.Launch();
        var shown = new System.Collections.Generic.List<string>();
        // Records the countdown text only when it changes, so each value appears once however many
        // frames it stays; the 300-frame cap ends the loop if the game never starts.
        for (var i = 0; i < 300 && !game.IsGameStarted; i++, Engine.Frame())
            if (shown.LastOrDefault() != game.TapToStartText.text)
                shown.Add(game.TapToStartText.text);

        Assert.Equal(new[] { "", "3", "2", "1", "0" }, shown);
        Assert.False(game.MissionPanel.activeSelf);
        // Two seconds into the flight the first tank burns with 40 to 60 fuel left, and its gauge
        // shows that fuel as a fraction of Scenes.FuelCapacity.
        Engine.Run(2);
        Assert.True(Game.ActiveTank.IsActive);
        Assert.InRange(Game.ActiveTank.FuelCapacity, 40, 60);
        Assert.Equal(Game.ActiveTank.FuelCapacity / Scenes.FuelCapacity, Game.ActiveTank.powerImage.fillAmount);
        Assert.InRange(int.Parse(game.DistanceText.text), 10, 100);
        // The star field is kept 1000 above the rocket, and the camera at the rocket's height
        // minus its Offset.y, both to three decimals.
        Assert.Equal(game.Rocket.transform.position.y + 1000, Find("StarField").transform.position.y, 3);
        var camera = Find("Main Camera");
        Assert.Equal(game.Rocket.transform.position.y - camera.GetComponent<CameraController>().Offset.y, camera.transform.position.y, 3);
        Assert.Contains("1500 to the target", Game.Messages);
    }

    [Fact]
    public void DroppingATankWithLittleFuelLeftIsPerfectAndTheNextTankBurns()
    {
        Game.Start();
        // The next tank carries no flame of its own.
        Engine.SceneBuilder = scene => { Scenes.Build(scene); Game.Rocket.Stage1Top.transform.Find("RocketPartical").SetParent(null); };
        // Game.Load builds the scene through the replaced SceneBuilder, which runs Scenes.Build
        // and then detaches the flame from Stage1Top.
        var game = Game.Load("MainScene");
        Game.Launch();
        var tank = Game.ActiveTank;

        // Dropping with 2.5 fuel left rates Perfect; at level index 0 that pays 75 (150 at level 1
        // in RuleTests), and the 2.5 left counts as wasted fuel.
        Game.DropAt(2.5f);

        Assert.Equal((TankDropStatus.Perfect, 75, 2.5f), (game.TankDropStatus, game.CoinCollectedByTankDrop, game.WastedFuel));
        Assert.Contains("Perfect!", Game.Messages);
        Assert.Null(tank.transform.parent);
        Assert.NotNull(tank.GetComponent<Rigidbody>());
        // The next stage takes over at once and still burns fuel within a second, so burning does
        // not depend on the flame object.
        Assert.Equal("Earth_Stage_1_Top(Clone)", Game.Rocket.ActiveRocketFuelTank);
        Assert.True(Game.ActiveTank.IsActive);
        Engine.Run(1);
        Assert.True(Game.ActiveTank.FuelCapacity < Scenes.FuelCapacity);
    }

    [Fact]
    public void RunningOutOfFuelDropsEveryTankAndExplodes()
    {
        var game = Game.Start();
        Game.Launch();
        // With no drops, five seconds run every stage dry: all tanks fall away leaving only the
        // flame child, and one explosion is counted against one launch.
        Engine.Run(5);

        Assert.True(game.IsRocketExploded);
        Assert.Equal("Game Over!", game.TapToStartText.text);
        Assert.Contains("Houston, we have a problem!", Game.Messages);
        Assert.Equal(new[] { "RocketPartical" }, RocketParts());
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.Equal((1, 1), (Game.Saved.ExplosionCount, Game.Saved.TotalLaunchCount));
    }

    [Fact]
    public void AfterTheLastStageTheTouchPadSteersTheRocketWithinItsBounds()
    {
        var game = Game.Start();
        Game.Launch();
        // Three drops at 2.5 use up every stage and switch to free control, and the capsule's left
        // piece is detached.
        for (var i = 0; i < 3; i++)
            Game.DropAt(2.5f);
        Assert.True(game.IsFreeControl);
        Assert.Contains("Free control! Steer with the touch pad.", Game.Messages);
        Assert.Null(Find("CapsuleLeft").transform.parent);
        var pad = Find("MovementZone").GetComponent<SimpleTouchPad>();

        // Dragging 50 to the right, the asserted positions imply 10 units a second: x is 1 after
        // 0.1 s, and after another second the bound holds it at 10 rather than 11.
        pad.OnPointerDown(new PointerEventData());
        pad.OnDrag(new PointerEventData { position = new Vector2(50, 0) });
        Engine.Run(0.1f);
        Assert.Equal(1f, game.Rocket.transform.position.x, 3);
        Engine.Run(1);
        Assert.Equal(10f, game.Rocket.transform.position.x, 3);
        // Dragging left for two seconds reaches the other bound at -10, and after the pointer is
        // released the rocket stays there.
        pad.OnDrag(new PointerEventData { position = new Vector2(-50, 0) });
        Engine.Run(2);
        Assert.Equal(-10f, game.Rocket.transform.position.x, 3);
        pad.OnPointerUp(new PointerEventData());
        Engine.Run(0.5f);
        Assert.Equal(-10f, game.Rocket.transform.position.x, 3);
        Assert.NotNull(Find("Gold(Clone)"));
    }

    [Fact]
    public void TheEndOfARunPaysItsCoinsCompletesMissionsAndFliesToThePlanet()
    {
        var game = Game.Start();

        // Fly launches and drops every tank at 2.5 fuel, which is why three 75-coin drops appear
        // in the expected coins.
        Game.Fly(2.5f);

        var player = Game.Saved;
        var distance = player.MaxDistance;
        Assert.InRange(distance, 1501, 3000);
        // After a single run the shortest, longest and total distance all equal that run's
        // distance.
        Assert.Equal((distance, distance, 1), (player.MinDistance, player.TotalDistance, player.TotalLaunchCount));
        // Coins are 70% of a tenth of the distance, plus three Perfect drops at 75, plus the 20000
        // Moon mission bonus. A 2000 run gives 140 + 225 + 20000 = 20365, and the profile then
        // holds 8000 + 20365 = 28365.
        Assert.Equal((int)(distance / 10 * 0.7f) + 3 * 75 + 20000, game.CoinCollected);
        Assert.Equal(8000 + game.CoinCollected, player.TotalCoin);
        // The mission waits to be shown rather than being Done; the Moon scene later marks it
        // Done, as the NextPlanet test checks.
        Assert.Equal(MissionStatus.WaitingShow, player.MoonMissions[0].Status);
        Assert.Equal($"You earned {game.CoinCollected} coins", game.TapToStartText.text);
        Assert.EndsWith("Reach the Moon completed! Bonus: 20000", game.LevelStatsText.text);
        Assert.Contains("We are going to the Moon!", Game.Messages);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<RandomRotaitor>());
        // Two more seconds carry the rocket past z = 50 toward the planet.
        Engine.Run(2);
        Assert.True(game.Rocket.transform.position.z > 50);
    }

    [Fact]
    public void AVideoAfterARunDoublesItsCoins()
    {
        var game = Game.Start();
        Game.Fly(2.5f);
        var before = Game.Saved.TotalCoin;

        // The video adds CoinCollected once more, doubling the run's pay.
        game.ShowStandardVideoAd();

        Assert.Equal(before + game.CoinCollected, Game.Saved.TotalCoin);
        Assert.Equal($"You earned {game.CoinCollected} x 2 coins", game.TapToStartText.text);
        Assert.Equal("Your coins were doubled!", Game.Text(game.VideoPanel, "Text"));
    }

    [Fact]
    public void BuyingTheNextLevelReloadsTheSceneWithALongerRocket()
    {
        var game = Game.Start();

        // Level index 0 becomes 1 (shown as Level 2) for the 2000 price shown at start: 8000 -
        // 2000 = 6000, and 2000 is added to lifetime spending. Run(4) gives the reload time, and
        // the longer rocket gains a Stage_1_0 item.
        game.BuyLevel();
        Engine.Run(4);

        Assert.Equal((1, 6000, 2000), (Game.Saved.Level, Game.Saved.TotalCoin, Game.Saved.LifeSpendedTotalCoin));
        Assert.Equal("Level 2", Game.Controller.LevelText.text);
        Assert.Contains("Earth_Stage_1_0(Clone)", RocketParts());
    }

    [Fact]
    public void MusicAndEffectSettingsAreSavedAndShownAfterTheReload()
    {
        // Each toggle reloads the scene, so each one is followed by a four-second wait, and the
        // second toggle goes to the new Game.Controller.
        Game.Start().MusicOnOff(false);
        Engine.Run(4);
        Game.Controller.EffectOnOff(false);
        Engine.Run(4);

        Assert.Equal((false, false), (Game.Saved.Music, Game.Saved.Effect));
        var settings = Game.Controller.SettingsPanel.transform;
        // With both settings off, only the two Off buttons are visible.
        Assert.Equal(new[] { false, true, false, true }, new[] { "MusicOnButton", "MusicOffButton", "EffectOnButton", "EffectOffButton" }.Select(b => settings.Find(b).gameObject.activeSelf));
    }

    [Fact]
    public void ChangingTheLanguageReloadsTheSceneInThatLanguage()
    {
        Game.Start().ChangeLang("TR");
        Engine.Run(4);

        Assert.Equal("TR", Game.Saved.Language);
        Assert.Equal("Seviye 1", Game.Controller.LevelText.text);
        Assert.Equal("Başlamak için dokun", Game.Controller.TapToStartText.text);
    }

    [Fact]
    public void EachPanelIsShownAndHiddenByItsButton()
    {
        var game = Game.Start();
        var panels = new[] { game.SettingsPanel, game.LangPanel, game.StatsPanel, game.HelpPanel, game.RocketPanel, game.BonusVideoPanel };
        var before = panels.Select(p => p.activeSelf).ToArray();

        // Each ShowHide call flips its panel whatever its state, so the check is that every panel
        // ended opposite to where it began.
        game.ShowHideSetting();
        game.ShowHideLang();
        game.ShowHideStats();
        game.ShowHideHelp();
        game.ShowHideRocket();
        game.ShowHideBonusVideo();

        Assert.Equal(before.Select(b => !b), panels.Select(p => p.activeSelf));
    }

    [Fact]
    public void SelectingAnUnlockedRocketBuildsItAfterTheReload()
    {
        // At level index 8 with every mission done the Moon rocket is unlocked; the choice is
        // saved with its capsule path, and the rebuilt rocket uses Moon stages.
        Game.Start("MainScene", p => { p.Level = 8; Game.AllDone(p); }).SelectRocket("MoonRocket");
        Engine.Run(4);

        Assert.Equal(("MoonRocket", "Rocket/MoonCapsule(Clone)"), (Game.Saved.Rocket, Game.Saved.RocketCapsule));
        Assert.Contains("Moon_Stage_1_Base(Clone)", RocketParts());
    }

    [Fact]
    public void NextPlanetLoadsTheMoonWhereCompletedMissionsBlinkIn()
    {
        var game = Game.Start("MainScene", p => p.MoonMissions[0].Status = MissionStatus.WaitingShow);

        game.NextPlanet();
        // The first frame shows the loading panel at 1%. After 3.1 s the new scene has Mars as its
        // mission, the base building is absent and the player is told to finish the missions.
        Engine.Frame();
        Assert.True(game.LoadingPanel.activeSelf);
        Assert.Equal("Loading 1%", Game.Text(game.LoadingPanel, "LoadingText"));
        Engine.Run(3.1f);

        Assert.Equal("Mars", Game.Controller.MissionName);
        Assert.Null(Find("BaseBuilding"));
        Assert.Contains("Complete the missions first.", Game.Messages);
        // Another 2.2 s lets the finished mission's object appear, and its WaitingShow status
        // becomes Done.
        Engine.Run(2.2f);
        Assert.NotNull(Find("MoonMissionReachMoon"));
        Assert.Equal(MissionStatus.Done, Game.Saved.MoonMissions[0].Status);
    }

    [Fact]
    public void TheCrewCyclesIdleStatesAndPlaysSpecialOnesOnce()
    {
        Game.Start("MoonScene", p => { p.Level = 8; Game.AllDone(p); });
        // Crew2 starts on special state 3 and crew3 stays on 8 throughout. Over 750 frames crew0
        // passes through at least one special state (3, 5 or 7) and at least one idle state (0 to
        // 2).
        var crew = Enumerable.Range(0, 4).Select(i => Find("Crew" + i).GetComponent<HumanController>()).ToArray();
        var seen = new System.Collections.Generic.HashSet<int>();

        Assert.Equal(3, crew[2].DefaultAnim);
        for (var i = 0; i < 750; i++, Engine.Frame())
            seen.Add(crew[0].DefaultAnim);

        // Crew2's special state has played once and it is back among the idle states.
        Assert.InRange(crew[2].DefaultAnim, 0, 2);
        Assert.Equal(8, crew[3].DefaultAnim);
        Assert.NotEmpty(seen.Intersect(new[] { 3, 5, 7 }));
        Assert.NotEmpty(seen.Intersect(new[] { 0, 1, 2 }));
    }

    [Fact]
    public void TheProfileIsSavedAsJsonAndReadBack()
    {
        var game = Game.Start();
        var player = game.GetPlayer();
        player.Name = "Ocean";
        player.MarsMissions[2].Status = MissionStatus.Done;

        // Saving and reading back keeps the edited name and mission status; the JSON is spread
        // over lines and stores statuses as numbers.
        game.SavePlayer(player);
        var json = player.SerializeToJson();

        Assert.Equal(("Ocean", MissionStatus.Done), (game.GetPlayer().Name, game.GetPlayer().MarsMissions[2].Status));
        Assert.Contains("\n", json);
        Assert.Contains("\"Status\": 4", json);
        Assert.Equal(8000, json.JsonToObject<Player>().TotalCoin);
        // An empty stored profile reads back as a profile with no name, not as the one saved
        // before.
        PlayerPrefs.SetString(Constances.UserPrefabs.Player, "");
        Assert.Null(game.GetPlayer().Name);
    }

    [Fact]
    public void LocalizationTextGivesTheTextOfTheCurrentLanguage()
    {
        LocalizationText.SetLanguage("EN");
        Assert.Equal("Launch", LocalizationText.GetText("Launch"));
        // A missing key comes back as the key followed by the language in brackets.
        Assert.Equal("NoSuchKey[EN]", LocalizationText.GetText("NoSuchKey"));

        LocalizationText.SetLanguage("TR");
        // Empty and null languages are ignored, so TR stays in force.
        LocalizationText.SetLanguage("");
        LocalizationText.SetLanguage(null);

        Assert.Equal("TR", LocalizationText.GetLanguage());
        Assert.Equal("Fırlat", LocalizationText.GetText("Launch"));
        Assert.Equal("NoSuchKey[TR]", LocalizationText.GetText("NoSuchKey"));
        // The language is static, so it is set back to EN for the tests that follow.
        LocalizationText.SetLanguage("EN");
    }

    [Fact]
    public void SmallBehavioursDestroyRotateAndTurn()
    {
        var game = Game.Start();
        // Clones an explosion prefab from the tank, a flying item and the gold, to check what each
        // one's behaviour does over time.
        var explosion = UnityEngine.Object.Instantiate(game.Rocket.GetComponent<RocketController>().Stage1Base.GetComponent<RocketFuelTankController>().Explosions[0]);
        var item = UnityEngine.Object.Instantiate(game.FlyingItems[0]);
        var gold = UnityEngine.Object.Instantiate(game.Gold);

        Engine.Run(1);

        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.NotEqual(Vector3.zero, item.GetComponent<Rigidbody>().angularVelocity);
        var turned = gold.transform.rotation * Vector3.right;
        // After one second the gold has turned so that its right axis points along -z.
        Assert.Equal((0f, -1f), (MathF.Round(turned.x, 3), MathF.Round(turned.z, 3)));
        Engine.Run(1.1f);
        // The explosion is gone by 2.1 s, so it removes itself on its own timer.
        Assert.Null(Find("Explosion(Clone)"));
    }
}
