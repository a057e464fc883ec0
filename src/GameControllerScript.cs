/*
 * Runs one launch scene of a rocket game: it loads the saved player profile, localizes and fills
 * every menu, gates rockets and missions by level and mission status, and drives a flight from
 * countdown to end-of-flight scoring. Start builds the UI once from the profile. Update then
 * watches the rocket each frame; when a started flight stops climbing, it pays coins, updates
 * stats and missions and, past PlanetDistance, turns the capsule and moves the rocket on. A launch
 * flows ReloadLevel → ShowMissionPanel, then Launch → HideMissionPanel → GameStart. All methods
 * share the player object, which SavePlayer writes to PlayerPrefs as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Scene behaviour keyed by MissionName: the values compared below are "Moon", "Mars" and
/// "FreeRun". PlanetDistance is the distance a flight must pass to complete its target.
/// </summary>
public class GameControllerScript : MonoBehaviour
{
    #region public
    public GameObject Rocket;
    public Text DistanceText;
    public Text TapToStartText;
    public Text TotalCoinText;
    public Text LevelText;
    public Text InfoText;
    public Text LevelStatsText;
    public Image CounterBackground;
    public Image InfoBackground;
    public Image MovementZone;
    /// <summary>
    /// Set by Update when a started flight ends. It stops both spawner coroutines after their
    /// current pass and makes ReloadLevel ignore taps.
    /// </summary>
    public bool IsGameOver;
    /// <summary>
    /// Set by GameStart once the countdown ends. Update clears it in the same frame it detects the
    /// end of the flight, so end-of-flight scoring runs only once per flight.
    /// </summary>
    public bool IsGameStarted;
    /// <summary>
    /// While true, Update shows the play button with the "Game Over!" text, and the scoring branch
    /// counts an explosion instead of paying coins.
    /// </summary>
    public bool IsRocketExploded;
    public bool IsFreeControl;
    /// <summary>
    /// Coin total for the current flight. GameStart resets it to 0, Update adds the bonuses, and
    /// CheckBonusVideoOfDay also stores the daily bonus here, which the ad callbacks later pay out
    /// a second time.
    /// </summary>
    public int CoinCollected;
    /// <summary>
    /// This field and the next are only read in this class, to build the end-of-flight stats lines.
    /// </summary>
    public int CoinCollectedByContact;
    public int CoinCollectedByTankDrop;
    /// <summary>
    /// Shown in the stats truncated to an int.
    /// </summary>
    public float WastedFuel;
    public GameObject VideoPanel;
    public GameObject PlayButton;
    public GameObject NextLevelButton;
    public GameObject MaxDistCapsule;
    public GameObject Platform;
    /// <summary>
    /// Read when the player taps during flight. It picks the message colour and how much extra
    /// upward force the rocket gets.
    /// </summary>
    public TankDropStatus TankDropStatus;
    /// <summary>
    /// SpawnWaves picks prefabs from this array at random, so the same prefab can come up more than
    /// once in one wave.
    /// </summary>
    public GameObject[] FlyingItems;
    public GameObject Gold;
    public GameObject LeftMenu;
    public GameObject SettingsPanel;
    public GameObject LangPanel;
    public GameObject StatsPanel;
    public GameObject HelpPanel;
    public GameObject MissionPanel;
    public GameObject RocketPanel;
    public GameObject BonusVideoPanel;
    public GameObject LoadingPanel;
    public GameObject MissionItem;
    /// <summary>
    /// Chooses the mission list, the scene to reload, the unlock gates and the capsule behaviour.
    /// Only "Moon", "Mars" and "FreeRun" have special handling.
    /// </summary>
    public string MissionName;
    /// <summary>
    /// Compared with distance from the origin in Update, but with height only in ShowDistance.
    /// </summary>
    public int PlanetDistance;
    /// <summary>
    /// Target the rocket is moved toward after the capsule has turned, except in FreeRun.
    /// </summary>
    public GameObject Planet;
    public GameObject MissionPlayButton;
    #endregion

    #region private
    private Rigidbody rocketRigidBody;
    private RocketController rocketController;
    private Player player;
    /// <summary>
    /// Set when GameStart begins. From then on Update slides the Platform away, and ReloadLevel no
    /// longer reopens the mission panel.
    /// </summary>
    private bool isGameStartRoutine;
    /// <summary>
    /// Set by Rotate after its final snap. From then on, every Update frees the rocket and moves it
    /// toward the target.
    /// </summary>
    private bool isCapsuleRotated;
    private AudioSource rocketEngineAS;
    /// <summary>
    /// A second AudioSource added by GameStart, so the one-shot launch clip can play alongside the
    /// looping engine sound.
    /// </summary>
    private AudioSource rocketEngineLaunch;
    #endregion

    /// <summary>
    /// Countdown for GameStart. Starting at 4, the loop shows 3, 2, 1, 0, one second apart, and
    /// then ends.
    /// </summary>
    private int timer = 4;
    private float startWait = 1f;
    private float spawnWait = 1f;
    private float waveWait = 1f;
    /// <summary>
    /// Message boxes created by ShowMessage that are still on screen, newest last. Used to push
    /// older boxes down and to hide them all during loading.
    /// </summary>
    private List<Image> infoTextList = new List<Image>();

    /// <summary>
    /// Builds the scene from the stored profile. The player must be loaded first, because every
    /// text, gate and mission list reads it. The loading panel is shown at the start and hidden
    /// only after the mission list and daily bonus are set up.
    /// </summary>
    void Start()
    {
        //================AD PLATFORM
        var appId = "YOUR_UNITY_ADS_GAME_ID";
        // Unity Ads must be initialized before ShowVideoAd can find a ready placement.
        Advertisement.Initialize(appId);
        IsGameOver = false;
        IsGameStarted = false;
        IsRocketExploded = false;
        DistanceText.text = "0";
        CounterBackground.gameObject.SetActive(false);
        InfoBackground.gameObject.SetActive(false);

        rocketRigidBody = Rocket.GetComponent<Rigidbody>();
        rocketController = Rocket.GetComponent<RocketController>();
        // GetPlayer falls back to a fresh profile, so player is never null after this line.
        player = GetPlayer();
        // PlayedMissions is a "|"-joined string, so this is a substring test. On the first visit
        // to Moon, the rocket is forced to the Earth one. The name is not added here, only inside
        // the unlock gates below. So while those gates stay closed, every Start of the Moon scene
        // resets the rocket again.
        if (!player.PlayedMissions.Contains(MissionName))
        {
            if (MissionName == "Moon")
            {
                player.Rocket = "EarthRocket";
                player.RocketCapsule = "Rocket/RocketCapsule(Clone)";
            }

            SavePlayer(player);
        }

        // The language must be set before any GetText call below.
        LocalizationText.SetLanguage(player.Language);
        LoadingPanel.SetActive(true);
        LoadingPanel.transform.Find("LoadingText").GetComponent<Text>().text = LocalizationText.GetText("LoadingText");
        // The integer Random.Range excludes its upper bound, so this picks one of the keys
        // HintText_1 to HintText_5.
        LoadingPanel.transform.Find("HintText").GetComponent<Text>().text = LocalizationText.GetText($"HintText_{Random.Range(1,6)}");

        // Music starts only when this object has an AudioSource and the profile has music turned
        // on.
        var audioSource = GetComponent<AudioSource>();
        if (audioSource != null)
            if (player.Music)
                audioSource.Play();

        TotalCoinText.text = player.TotalCoin.ToString();
        // Level is stored from 0 and shown from 1.
        LevelText.text = $"{LocalizationText.GetText("Level")} " + (player.Level+1);
        TapToStartText.text = LocalizationText.GetText("TapToStart");
        InfoText.text = string.Empty;
        NextLevelButton.transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("Next");
        // Cost of the next level, using the same formula as BuyLevel. For example, Level 3 costs
        // (3+1)*2000 = 8000 coins.
        NextLevelButton.transform.Find("NextLevelCoinText").GetComponent<Text>().text = ((player.Level + 1) * GetLevelCoinMultiplier()).ToString();

        // The capsule is placed at a height equal to the best distance flown so far.
        if (MaxDistCapsule != null)
            MaxDistCapsule.transform.position =
                new Vector3(MaxDistCapsule.transform.position.x, player.MaxDistance, MaxDistCapsule.transform.position.z);

        // The rocket stays frozen until GameStart releases its constraints after the countdown.
        rocketRigidBody.constraints = RigidbodyConstraints.FreezePosition;

        SettingsPanel.transform.Find("TitleText").GetComponent<Text>().text = LocalizationText.GetText("Settings");
        SettingsPanel.transform.Find("CloseButton").transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("Close");
        SettingsPanel.transform.Find("MusicOnButton").gameObject.SetActive(player.Music);
        SettingsPanel.transform.Find("MusicOffButton").gameObject.SetActive(!player.Music);
        SettingsPanel.transform.Find("EffectOnButton").gameObject.SetActive(player.Effect);
        SettingsPanel.transform.Find("EffectOffButton").gameObject.SetActive(!player.Effect);

        LangPanel.transform.Find("TitleText").GetComponent<Text>().text = LocalizationText.GetText("Languages");
        LangPanel.transform.Find("CloseButton").transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("Close");

        StatsPanel.transform.Find("TitleText").GetComponent<Text>().text = LocalizationText.GetText("Statistics");
        StatsPanel.transform.Find("CloseButton").transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("Close");
        StatsPanel.transform.Find("MaxDistanceText").GetComponent<Text>().text = string.Format(LocalizationText.GetText("PlayerMaxDistance"), player.MaxDistance);
        // MinDistance 0 means no flight has been scored yet, so "-" is shown instead.
        StatsPanel.transform.Find("MinDistanceText").GetComponent<Text>().text = string.Format(LocalizationText.GetText("PlayerMinDistance"), player.MinDistance == 0 ? "-" : player.MinDistance.ToString());
        StatsPanel.transform.Find("LifeTotalCoinText").GetComponent<Text>().text = string.Format(LocalizationText.GetText("PlayerLifeTotalCoin"), player.LifeTotalCoin);
        StatsPanel.transform.Find("LifeSpendedTotalCoinText").GetComponent<Text>().text = string.Format(LocalizationText.GetText("PlayerLifeSpendedTotalCoinText"), player.LifeSpendedTotalCoin);
        StatsPanel.transform.Find("ExplosionCountText").GetComponent<Text>().text = string.Format(LocalizationText.GetText("PlayerExplosionCount"), player.ExplosionCount);
        StatsPanel.transform.Find("TotalLaunchCountText").GetComponent<Text>().text = string.Format(LocalizationText.GetText("PlayerTotalLaunchCount"), player.TotalLaunchCount);

        HelpPanel.transform.Find("TitleText").GetComponent<Text>().text = LocalizationText.GetText("Help");
        HelpPanel.transform.Find("CloseButton").transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("Close");
        HelpPanel.transform.Find("HelpCoinText").GetComponent<Text>().text = LocalizationText.GetText("HelpCoinText");
        HelpPanel.transform.Find("DistanceCoinText").GetComponent<Text>().text = LocalizationText.GetText("DistanceCoinText");
        HelpPanel.transform.Find("PlanetsText").GetComponent<Text>().text = LocalizationText.GetText("PlanetsText");
        HelpPanel.transform.Find("NextLevelText").GetComponent<Text>().text = LocalizationText.GetText("NextLevelText");
        HelpPanel.transform.Find("SettingText").GetComponent<Text>().text = LocalizationText.GetText("SettingText");
        HelpPanel.transform.Find("LangText").GetComponent<Text>().text = LocalizationText.GetText("LangText");
        HelpPanel.transform.Find("StatsText").GetComponent<Text>().text = LocalizationText.GetText("StatsText");
        HelpPanel.transform.Find("HelpText").GetComponent<Text>().text = LocalizationText.GetText("HelpText");
        HelpPanel.transform.Find("RocketText").GetComponent<Text>().text = LocalizationText.GetText("RocketText");
        HelpPanel.transform.Find("TankText").GetComponent<Text>().text = LocalizationText.GetText("TankText");

        MissionPanel.transform.Find("TitleText").GetComponent<Text>().text = LocalizationText.GetText("MissionsSelect");
        MissionPanel.transform.Find("LaunchButton").transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("Launch");

        BonusVideoPanel.transform.Find("TitleText").GetComponent<Text>().text = LocalizationText.GetText("BonusVideoTitle");
        BonusVideoPanel.transform.Find("CloseButton").transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("Close");

        // Each flag is true while any mission in that list is still New or InProgress, meaning the
        // list is not finished yet.
        var checkMoonPlayedMissions = player.MoonMissions.Exists(m => m.Status == MissionStatus.New || m.Status == MissionStatus.InProgress);
        var checkMarsPlayedMissions = player.MarsMissions.Exists(m => m.Status == MissionStatus.New || m.Status == MissionStatus.InProgress);

        RocketPanel.transform.Find("TitleText").GetComponent<Text>().text = LocalizationText.GetText("RocketSelect");
        RocketPanel.transform.Find("CloseButton").transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("Close");
        // The Earth button text is looked up first but given its value together with the others at
        // the end.
        var selectText = RocketPanel.transform.Find("RocketEarth/Button").transform.Find("Text").GetComponent<Text>();
        var selectTextValue = LocalizationText.GetText("Select");
        RocketPanel.transform.Find("Rocket1/Button").transform.Find("Text").GetComponent<Text>().text = selectTextValue;
        RocketPanel.transform.Find("RocketMars/Button").transform.Find("Text").GetComponent<Text>().text = selectTextValue;
        RocketPanel.transform.Find("RocketMoon/Button").transform.Find("Text").GetComponent<Text>().text = selectTextValue;
        selectText.text = selectTextValue;
        // The Earth rocket has no unlock condition.
        RocketPanel.transform.Find("RocketEarth/Button/Lock").gameObject.SetActive(false);
        // The Moon rocket unlocks only when no Moon mission is still New or InProgress and Level
        // is at least 8, which the UI shows as level 9 because the display adds 1. The capsule
        // switch below applies only on the first visit to the Mars mission. FreeRun is left
        // unmarked here, so that the Mars gate below sees its first visit.
        if (!checkMoonPlayedMissions && player.Level >= 8)
        {
            if (MissionName != "FreeRun" && !player.PlayedMissions.Contains(MissionName))
            {   
                if (MissionName == "Mars")
                {
                    player.Rocket = "MoonRocket";
                    player.RocketCapsule = "Rocket/MoonCapsule(Clone)";
                }

                // Names are appended with a leading "|". For example, an empty string becomes
                // "|Mars" and later "|Mars|FreeRun".
                player.PlayedMissions = $"{player.PlayedMissions}|{MissionName}";
                SavePlayer(player);
            }
            RocketPanel.transform.Find("RocketMoon/Info").gameObject.SetActive(false);
            RocketPanel.transform.Find("RocketMoon/Button/Lock").gameObject.SetActive(false);
        }
        else
        {
            // The locked Moon rocket explains what is missing. The level line is appended to
            // whatever the Info text already holds.
            if (checkMoonPlayedMissions)
                RocketPanel.transform.Find("RocketMoon/Info/Text").GetComponent<Text>().text = LocalizationText.GetText("CompleteMoonMissions");

            if (player.Level < 8)
            {
                var messageText = RocketPanel.transform.Find("RocketMoon/Info/Text").GetComponent<Text>();
                messageText.text += $"\n{LocalizationText.GetText("9LevelIsRequierd")}";
            }
        }

        // The Mars gate needs every Mars mission finished and Level at least 16. Inside it, a
        // first visit to any scene except one already listed records its name, and the FreeRun
        // scene switches the rocket to the Mars one.
        if (!checkMarsPlayedMissions && player.Level >= 16)
        {
            if (!player.PlayedMissions.Contains(MissionName))
            {
                if (MissionName == "FreeRun")
                {
                    player.Rocket = "MarsRocket";
                    player.RocketCapsule = "Rocket/MarsCapsule(Clone)";
                }

                player.PlayedMissions = $"{player.PlayedMissions}|{MissionName}";
                SavePlayer(player);
            }
            RocketPanel.transform.Find("RocketMars/Info").gameObject.SetActive(false);
            // checkMarsPlayedMissions is always false inside this branch, so the lock is hidden.
            RocketPanel.transform.Find("RocketMars/Button/Lock").gameObject.SetActive(checkMarsPlayedMissions);
        }
        else
        {
            if (checkMarsPlayedMissions)
                RocketPanel.transform.Find("RocketMars/Info/Text").GetComponent<Text>().text = LocalizationText.GetText("CompleteMarsMissions");

            if (player.Level < 16)
            {
                var messageText = RocketPanel.transform.Find("RocketMars/Info/Text").GetComponent<Text>();
                messageText.text += $"\n{LocalizationText.GetText("16LevelIsRequierd")}";
            }
        }

        // Rocket1 uses exactly the same unlock condition as the Mars rocket.
        if (!checkMarsPlayedMissions && player.Level >= 16)
        {
            RocketPanel.transform.Find("Rocket1/Info").gameObject.SetActive(false);
            RocketPanel.transform.Find("Rocket1/Button/Lock").gameObject.SetActive(checkMarsPlayedMissions);
        }
        else
        {
            if (checkMarsPlayedMissions)
                RocketPanel.transform.Find("Rocket1/Info/Text").GetComponent<Text>().text = LocalizationText.GetText("CompleteMarsMissions");

            if (player.Level < 16)
            {
                var messageText = RocketPanel.transform.Find("Rocket1/Info/Text").GetComponent<Text>();
                messageText.text += $"\n{LocalizationText.GetText("16LevelIsRequierd")}";
            }
        }

        // Builds the mission list for this scene. It also turns InProgress missions of the
        // matching list back to New.
        FillMissions(MissionName);

        // In the Mars scene, the Moon missions decide what is shown. While any Moon mission is
        // pending, the tap prompt is hidden and a message explains why.
        if (MissionName == "Mars")
        {
            var checkMarsMission = player.MoonMissions.Exists(m => m.Status == MissionStatus.New ||
                                                                m.Status == MissionStatus.InProgress);

            if (checkMarsMission)
            {
                TapToStartText.transform.parent.gameObject.SetActive(false);
                StartCoroutine(ShowMessage(LocalizationText.GetText("CompleteMissions"), Color.white));
            }

            // The scene objects of missions not yet finished are found by mission name.
            var unfinishedMissions = player.MoonMissions
                .Where(m => m.Status == MissionStatus.New || m.Status == MissionStatus.InProgress)
                .ToList();
            foreach (var unfinishedMission in unfinishedMissions)
            {
                HideObject(unfinishedMission.Name);
            }

            // Missions completed in the previous flight blink into view. ShowObject then marks
            // them Done.
            var showMissions = player.MoonMissions.Where(m => m.Status == MissionStatus.WaitingShow).ToList();
            foreach (var showMission in showMissions)
            {
                StartCoroutine(ShowObject(showMission));
            }
        }

        // The FreeRun scene does the same as the Mars block, but with the Mars missions.
        if (MissionName == "FreeRun")
        {
            var checkMarsMission = player.MarsMissions.Exists(m => m.Status == MissionStatus.New ||
                m.Status == MissionStatus.InProgress);

            if (checkMarsMission)
            {
                TapToStartText.transform.parent.gameObject.SetActive(false);
                StartCoroutine(ShowMessage(LocalizationText.GetText("CompleteMissions"), Color.white));
            }

            var unfinishedMissions = player.MarsMissions
                .Where(m => m.Status == MissionStatus.New || m.Status == MissionStatus.InProgress)
                .ToList();
            foreach (var unfinishedMission in unfinishedMissions)
            {
                HideObject(unfinishedMission.Name);
            }

            var showMissions = player.MarsMissions.Where(m => m.Status == MissionStatus.WaitingShow).ToList();
            foreach (var showMission in showMissions)
            {
                StartCoroutine(ShowObject(showMission));
            }
        }

        // Runs last because it may open BonusVideoPanel and overwrite CoinCollected with the daily
        // bonus.
        CheckBonusVideoOfDay();
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// Each frame it shows the distance while the rocket climbs. The first frame a started flight
    /// stops climbing, or is flagged over or exploded, it scores the flight once. After the capsule
    /// has turned, it moves the rocket on toward the target.
    /// </summary>
    void Update()
    {
        // Straight-line distance from the world origin, truncated to an int. It is not height
        // alone: the rocket's x and z also count.
        var distance = (int)Vector3.Distance(Rocket.transform.position, Vector3.zero);
        if (IsRocketExploded)
        {
            PlayButton.SetActive(true);
            TapToStartText.text = LocalizationText.GetText("Game Over!");
        }

        if (isGameStartRoutine)
        {
            // Lerp with t = deltaTime closes a small share of the remaining gap each frame, so the
            // platform slows as it nears the fixed point.
            Platform.transform.position = Vector3.Lerp(Platform.transform.position, new Vector3(-17f, 8.5f, -0.77f), Time.deltaTime);
        }

        // A velocity of exactly 0 counts as climbing, so the frozen rocket before launch still
        // shows its distance here.
        if (rocketRigidBody != null && rocketRigidBody.velocity.y >= 0f && !IsGameOver && !IsRocketExploded)
        {
            DistanceText.text = distance.ToString();
        }
        else
        {
            // The condition comes down to IsGameStarted alone. That flag is cleared on the next
            // line, so the block runs once per flight.
            if ((IsGameStarted && !IsGameOver) || (IsGameStarted && IsGameOver))
            {
                IsGameOver = true;
                IsGameStarted = false;
                // A launch is counted whether the flight ended by falling or by exploding.
                player.TotalLaunchCount++;
                // Freezes the rocket where it stopped, so the distance and any later scene stay
                // fixed.
                rocketRigidBody.constraints = RigidbodyConstraints.FreezePosition;
                if (!IsRocketExploded)
                {

                    VideoPanel.SetActive(true);
                    VideoPanel.transform.Find("Text").GetComponent<Text>().text = LocalizationText.GetText("WatchAdText");
                    MovementZone.gameObject.SetActive(false);
                    // Integer division happens first. For example, distance 1234 at Level 2 gives
                    // 1234/10 = 123, times 3 = 369, times 0.7 = 258.3, truncated to 258 coins.
                    var levelBonusCoin = (int) (distance/10*(player.Level+1)*0.7f);
                    LevelStatsText.text = string.Format(LocalizationText.GetText("LevelDistanceBonus"), levelBonusCoin);
                    LevelStatsText.text += $"\n";
                    LevelStatsText.text += string.Format(LocalizationText.GetText("LevelTankDropBonus"), CoinCollectedByTankDrop);
                    LevelStatsText.text += $"\n";
                    LevelStatsText.text += string.Format(LocalizationText.GetText("LevelByContactBonus"), CoinCollectedByContact);
                    LevelStatsText.text += $"\n";
                    LevelStatsText.text += string.Format(LocalizationText.GetText("LevelWastedFuel"), (int)WastedFuel);

                    // Moon and Mars pick their mission list. FreeRun keeps this empty list, so it
                    // never completes a mission.
                    var missions = new List<Mission>();

                    if (MissionName == "Moon")
                    {
                        missions = player.MoonMissions;
                    }

                    if (MissionName == "Mars")
                    {
                        missions = player.MarsMissions;
                    }

                    // Passing PlanetDistance turns every InProgress mission (bought, or mission 0
                    // set by FillMissions) into WaitingShow and adds its BonusCoinValue. The next
                    // scene's Start then blinks those objects in.
                    if (distance > PlanetDistance)
                    {
                        if (missions.Count(m => m.Status == MissionStatus.InProgress) > 0)
                        {
                            var inProgressMissions = missions.Where(m => m.Status == MissionStatus.InProgress);
                            foreach (var inProgressMission in inProgressMissions)
                            {
                                inProgressMission.Status = MissionStatus.WaitingShow;
                                LevelStatsText.text += $"\n";
                                LevelStatsText.text += $"{LocalizationText.GetText(inProgressMission.Name)} {LocalizationText.GetText("MissionCompleted")} {inProgressMission.BonusCoinValue}";
                                CoinCollected += inProgressMission.BonusCoinValue;
                            }
                        }
                    }

                    // The capsule is found by the path stored in player.RocketCapsule and turned
                    // 90 degrees about x over one second. Rotate then sets isCapsuleRotated, which
                    // starts the move-to-target phase below.
                    if (distance > PlanetDistance)
                    {
                        var rocketCapsule = player.RocketCapsule;
                        var rocketCapsuleGO = GameObject.Find(rocketCapsule);
                        StartCoroutine(ShowMessage(LocalizationText.GetText("WeAreGoingTo" + MissionName), Color.white));
                        StartCoroutine(Rotate(rocketCapsuleGO.transform, Vector3.right, 90, 1f));
                    }
                    
                    // The level bonus is added last, after any coins gathered in flight and any
                    // mission bonuses.
                    CoinCollected += levelBonusCoin;

                    // Adds one coin per pass, which totals CoinCollected. Nothing yields between
                    // passes, so only the final total is displayed.
                    for (int i = 1; i <= CoinCollected; i++)
                    {
                        player.TotalCoin++;
                        TotalCoinText.text = player.TotalCoin.ToString();
                    }

                    player.LifeTotalCoin += CoinCollected;
                    player.TotalDistance += distance;
                    // Keeps the larger distance as the best. MinDistance treats 0 as unset, so the
                    // first scored flight sets it directly.
                    player.MaxDistance = player.MaxDistance > distance ? player.MaxDistance : distance;
                    if (player.MinDistance == 0)
                    {
                        player.MinDistance = distance;
                    }
                    else
                    {
                        player.MinDistance = (player.MinDistance < distance) ? player.MinDistance : distance;
                    }

                    TapToStartText.text = string.Format(LocalizationText.GetText("levelCoins"), CoinCollected);
                }

                // An exploded flight skips the payout above and is counted here instead.
                if (IsRocketExploded)
                {
                    player.ExplosionCount++;
                }

                PlayButton.SetActive(true);
            }
        }
        // Saves every frame, so any change to player made by any method is stored within a frame.
        SavePlayer(player);

        // Physics is neutralized: constraints off, velocities zeroed, mass 0. Then the rocket
        // moves at 100 units per second. In FreeRun the target is recomputed 15000 units ahead in
        // z each frame, so the rocket keeps moving along +z.
        if (isCapsuleRotated)
        {
            rocketRigidBody.constraints = RigidbodyConstraints.None;
            rocketRigidBody.velocity = Vector3.zero;
            rocketRigidBody.angularVelocity = Vector3.zero;
            rocketRigidBody.mass = 0;
            var newPos = Planet.transform.position;
            if (MissionName == "FreeRun")
            {
                newPos = Rocket.transform.position + new Vector3(0, 0, 15000);
            }

            Rocket.transform.position = Vector3.MoveTowards(Rocket.transform.position, newPos, 100 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Loads the scene tied to MissionName: Moon maps to MainScene, Mars to MoonScene, FreeRun to
    /// MarsScene. The settings, language and rocket handlers call it after saving, so Start
    /// rebuilds the scene from the updated profile.
    /// </summary>
    public void PlayGame()
    {
        var sceneName = "MainScene";
        if (MissionName == "Mars")
        {
            sceneName = "MoonScene";
        }

        if (MissionName == "FreeRun")
        {
            sceneName = "MarsScene";
        }
        StartCoroutine(DisplayLoadingScreen(sceneName));
    }

    /// <summary>
    /// MarsScene opens only once Mars mission 0 is Done or WaitingShow, which expects an Id 0 entry
    /// in MarsMissions. Any other scene loads straight away.
    /// </summary>
    public void OpenScene(string sceneName)
    {
        if (sceneName == "MarsScene")
        {
            var isSceneAvailable = player.MarsMissions.FirstOrDefault(m => m.Id == 0).Status ==
                                   MissionStatus.Done || player.MarsMissions.FirstOrDefault(m => m.Id == 0).Status ==
                                   MissionStatus.WaitingShow;

            if (!isSceneAvailable)
            {
                var message = LocalizationText.GetText("MarsOpenSceneMessage");
                StartCoroutine(ShowMessage(message, Color.white));
                return;
            }
        }

        StartCoroutine(DisplayLoadingScreen(sceneName));
    }

    /// <summary>
    /// Moves on to the next scene once the current list's mission 0 is reached: Moon goes to
    /// MoonScene, Mars goes to MarsScene. This expects MissionName to be Moon or Mars, so that the
    /// list holds an Id 0 entry.
    /// </summary>
    public void NextPlanet()
    {
        var missions = new List<Mission>();

        if (MissionName == "Moon")
        {
            missions = player.MoonMissions;
        }

        if (MissionName == "Mars")
        {
            missions = player.MarsMissions;
        }

        var isSceneAvailable = missions.FirstOrDefault(m => m.Id == 0).Status == MissionStatus.Done ||
                               missions.FirstOrDefault(m => m.Id == 0).Status == MissionStatus.WaitingShow;

        if (isSceneAvailable)
        {
            if (MissionName == "Moon")
            {
                StartCoroutine(DisplayLoadingScreen("MoonScene"));
            }
            if (MissionName == "Mars")
            {
                StartCoroutine(DisplayLoadingScreen("MarsScene"));
            }
        }
        else
        {
            // Any other MissionName leaves the message empty.
            var message = string.Empty;
            if (MissionName == "Moon")
            {
                message = LocalizationText.GetText("MoonOpenSceneMessage");
            }

            if (MissionName == "Mars")
            {
                message = LocalizationText.GetText("MarsOpenSceneMessage");
            }

            StartCoroutine(ShowMessage(message, Color.white));
        }
    }

    /// <summary>
    /// The tap handler has two roles. Before launch it slides the menus away and opens the mission
    /// panel; isGameStartRoutine keeps that to a single time. During flight it drops the active
    /// fuel tank. Once the game is over, taps are ignored.
    /// </summary>
    public void ReloadLevel()
    {
        if(IsGameOver)
            return;
        if (!IsGameStarted)
        {
            if (!isGameStartRoutine)
            {
                TapToStartText.text = string.Empty;
                StartCoroutine(HideLeftMenu());
                StartCoroutine(HideNextLevel());
                StartCoroutine(ShowMissionPanel());
            }
        }
        else
        {
            // The tank is found as a child path under the rocket. When no such object is found,
            // the tap does nothing.
            var activeRocketFuelTankGameObject = GameObject.Find($"Rocket/{rocketController.ActiveRocketFuelTank}");
            if (activeRocketFuelTankGameObject != null)
            {
                var tankController = activeRocketFuelTankGameObject.GetComponent<RocketFuelTankController>();
                tankController.DropTank(false);
                // The message key is built from the enum's integer value, for example
                // "TankDropStatus_2".
                var message = LocalizationText.GetText($"TankDropStatus_{(int)TankDropStatus}");
                Color color = Color.white;
                // Good gets only a red message. Great, Awesome and Perfect add 50, 100 and 200
                // upward, each as a single AddForce call in the default Force mode.
                if (TankDropStatus == TankDropStatus.Good)
                {
                    color = Color.red;

                }
                else if (TankDropStatus == TankDropStatus.Great)
                {
                    color = Color.yellow;
                    rocketRigidBody.AddForce(Vector3.up * 50);
                }
                else if (TankDropStatus == TankDropStatus.Awesome)
                {
                    color = Color.cyan;
                    rocketRigidBody.AddForce(Vector3.up * 100);
                }
                else if (TankDropStatus == TankDropStatus.Perfect)
                {
                    color = Color.green;
                    rocketRigidBody.AddForce(Vector3.up * 200);
                }

                StartCoroutine(ShowMessage(message, color));
            }
        }
    }

    #region Player Manipulation
    /// <summary>
    /// Reads the JSON stored under the profile key. Whenever Helper.JsonToObject returns null, a
    /// fresh NewPlayer profile is used; it is not saved here, but Start and Update save it soon
    /// after.
    /// </summary>
    public Player GetPlayer()
    {
        var playerJson = PlayerPrefs.GetString(Constances.UserPrefabs.Player);
        var player = Helper.JsonToObject<Player>(playerJson);
        return player ?? NewPlayer();
    }

    /// <summary>
    /// JsonUtility writes only the fields it can serialize, so only those survive a scene reload or
    /// restart.
    /// </summary>
    public void SavePlayer(Player player)
    {
        var playerString = JsonUtility.ToJson(player);
        PlayerPrefs.SetString(Constances.UserPrefabs.Player, playerString);
    }

    #endregion

    #region Button Event

    /// <summary>
    /// Buys the next level for (Level+1) times the multiplier. Each scene caps the range: Moon
    /// stops at Level 8. Mars needs Level 8 to 15 and all Moon missions finished. FreeRun needs
    /// Level 16 or more and all Mars missions finished. On success it saves and reloads the scene.
    /// </summary>
    public void BuyLevel()
    {
        if (MissionName == "Moon" && player.Level >= 8)
        {
            StartCoroutine(ShowMessage(LocalizationText.GetText("YouCanUpGrageLevelOnMoon"), Color.white));
            return;
        }

        if (MissionName == "Mars")
        {
            if (player.Level < 8)
            {
                StartCoroutine(ShowMessage(LocalizationText.GetText("9LevelIsRequierd"), Color.white));
                return;
            }

            if (player.Level >= 16)
            {
                StartCoroutine(ShowMessage(LocalizationText.GetText("YouCanUpGrageLevelOnMars"), Color.white));
                return;
            }

            var checkMarsMission = player.MoonMissions.Exists(m => m.Status == MissionStatus.New ||
                                                                m.Status == MissionStatus.InProgress);

            if (checkMarsMission)
            {
                StartCoroutine(ShowMessage(LocalizationText.GetText("CompleteMissions"), Color.white));
                return;
            }
        }
        if (MissionName == "FreeRun")
        {
            if (player.Level < 16)
            {
                StartCoroutine(ShowMessage(LocalizationText.GetText("16LevelIsRequierd"), Color.white));
                return;
            }

            var checkMarsMission = player.MarsMissions.Exists(m => m.Status == MissionStatus.New ||
                                                                m.Status == MissionStatus.InProgress);

            if (checkMarsMission)
            {
                StartCoroutine(ShowMessage(LocalizationText.GetText("CompleteMissions"), Color.white));
                return;
            }
        }

        // The price uses the level before the increment. For example, at Level 9 it is 10*4000 =
        // 40000 coins.
        var coinValue = (player.Level + 1) * GetLevelCoinMultiplier();
        if (player.TotalCoin < coinValue)
        {
            StartCoroutine(ShowMessage(LocalizationText.GetText("LowCoin"), Color.white));
            return;
        }

        player.Level++;
        player.TotalCoin = player.TotalCoin - coinValue;
        player.LifeSpendedTotalCoin += coinValue;
        SavePlayer(player);
        PlayGame();
    }

    /// <summary>
    /// Each of these handlers flips its panel's active state, so the same button both opens and
    /// closes it.
    /// </summary>
    public void ShowHideBonusVideo()
    {
        BonusVideoPanel.SetActive(!BonusVideoPanel.activeSelf);
    }

    public void ShowHideSetting()
    {
        SettingsPanel.SetActive(!SettingsPanel.activeSelf);
    }

    public void ShowHideLang()
    {
        LangPanel.SetActive(!LangPanel.activeSelf);
    }

    public void ShowHideStats()
    {
        StatsPanel.SetActive(!StatsPanel.activeSelf);
    }

    public void ShowHideHelp()
    {
        HelpPanel.SetActive(!HelpPanel.activeSelf);
    }

    public void ShowHideRocket()
    {
        RocketPanel.SetActive(!RocketPanel.activeSelf);
    }

    /// <summary>
    /// Saves, then reloads the scene. The button swap below still runs because DisplayLoadingScreen
    /// waits several seconds before loading.
    /// </summary>
    public void MusicOnOff(bool isOn)
    {
        player.Music = isOn;
        var audioSource = GetComponent<AudioSource>();
        if (isOn)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }

        SavePlayer(player);
        PlayGame();
        SettingsPanel.transform.Find("MusicOnButton").gameObject.SetActive(player.Music);
        SettingsPanel.transform.Find("MusicOffButton").gameObject.SetActive(!player.Music);
    }

    /// <summary>
    /// The Effect flag is read by GameStart to decide whether engine and launch sounds play.
    /// </summary>
    public void EffectOnOff(bool isOn)
    {
        player.Effect = isOn;
        SavePlayer(player);
        PlayGame();
        SettingsPanel.transform.Find("EffectOnButton").gameObject.SetActive(player.Effect);
        SettingsPanel.transform.Find("EffectOffButton").gameObject.SetActive(!player.Effect);
    }

    /// <summary>
    /// The new language takes effect when Start runs again in the reloaded scene.
    /// </summary>
    public void ChangeLang(string lang)
    {
        player.Language = lang;
        SavePlayer(player);
        PlayGame();
    }

    /// <summary>
    /// GameStart is started only after the mission panel has slid off screen.
    /// </summary>
    public void Launch()
    {
        StartCoroutine(HideMissionPanel());
    }

    /// <summary>
    /// Locked rockets are refused without a message. The Moon rocket needs all Moon missions
    /// finished and Level 8 or more. The Mars rocket and Rocket1 need all Mars missions finished
    /// and Level 16 or more. A name with no capsule branch changes Rocket but keeps the old capsule
    /// path.
    /// </summary>
    public void SelectRocket(string rocketName)
    {

        var checkMoonPlayedMissions = player.MoonMissions.Exists(m => m.Status == MissionStatus.New ||
                                                                      m.Status == MissionStatus.InProgress);
        var checkMarsPlayedMissions = player.MarsMissions.Exists(m => m.Status == MissionStatus.New ||
                                                                      m.Status == MissionStatus.InProgress);
        if (rocketName == "MoonRocket")
        {
            if (checkMoonPlayedMissions)
                return;
            if (player.Level < 8)
                return;
        }

        if (rocketName == "MarsRocket" || rocketName == "Rocket1")
        {
            if (checkMarsPlayedMissions)
                return;
            if (player.Level < 16)
                return;
        }
        player.Rocket = rocketName;
        if (rocketName == "EarthRocket")
        {
            // The capsule path is used by Update to find the capsule to turn at the end of a
            // successful flight.
            player.RocketCapsule = "Rocket/RocketCapsule(Clone)";
        }

        if (rocketName == "MoonRocket")
        {
            player.RocketCapsule = "Rocket/MoonCapsule(Clone)";
        }

        if (rocketName == "MarsRocket")
        {
            player.RocketCapsule = "Rocket/MarsCapsule(Clone)";
        }

        if (rocketName == "Rocket1")
        {
            player.RocketCapsule = "Rocket/Rocket_1_Capsule(Clone)";
        }

        SavePlayer(player);
        PlayGame();
    }

    #endregion

    #region Ad Manipulation
    /// <summary>
    /// End-of-flight ad. Its default callback pays CoinCollected again.
    /// </summary>
    public void ShowStandardVideoAd()
    {
        ShowVideoAd(null, "rewardedVideo");
    }

    /// <summary>
    /// Daily bonus ad. Its callback pays the daily bonus again.
    /// </summary>
    public void ShowBonusDailyVideoAd()
    {
        ShowVideoAd(BonusDailyAdCallBackHandler, "rewardedVideo");
    }

    /// <summary>
    /// Without a callback, DefaultAdCallBackHandler is used. When no ad is ready, only a message
    /// and a log entry appear, and no callback runs, so no reward is given.
    /// </summary>
    public void ShowVideoAd(Action<ShowResult> adCallBackAction = null, string zone = "")
    {
        if (string.IsNullOrEmpty(zone))
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        if (adCallBackAction == null)
        {
            options.resultCallback = DefaultAdCallBackHandler;
        }
        else
        {
            options.resultCallback = adCallBackAction;
        }

        if (Advertisement.IsReady(zone))
        {
            Debug.Log("Showing ad for zone: " + zone);
            Advertisement.Show(zone, options);
        }
        else
        {
            StartCoroutine(ShowMessage(LocalizationText.GetText("UnexpectedVideoError"), Color.white));
            Debug.LogWarning("Ad was not ready. Zone: " + zone);
        }
    }


    /// <summary>
    /// A finished ad adds CoinCollected once more, doubling the daily bonus that
    /// CheckBonusVideoOfDay already paid. This relies on CoinCollected still holding that bonus,
    /// since GameStart resets it to 0. The play button is hidden afterwards, so it cannot be used
    /// twice from the panel.
    /// </summary>
    private void BonusDailyAdCallBackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {

                    player.TotalCoin += CoinCollected;
                    player.LifeTotalCoin += CoinCollected;
                    TotalCoinText.text = player.TotalCoin.ToString();
                    SavePlayer(player);

                    BonusVideoPanel.transform.Find("Text").GetComponent<Text>().text = string.Format(LocalizationText.GetText("levelCoins"), $"{CoinCollected} x 2");
                    BonusVideoPanel.transform.Find("Text").GetComponent<Text>().text += $"\n";
                    BonusVideoPanel.transform.Find("Text").GetComponent<Text>().text += $"{LocalizationText.GetText("DubledCoinText")}";
                    BonusVideoPanel.transform.Find("PlayVideoButton").gameObject.SetActive(false);
                    break;
                }
            case ShowResult.Skipped:
                {
                    break;
                }
            case ShowResult.Failed:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// A finished ad after a flight pays the flight's CoinCollected a second time. Unlike the
    /// flight payout, it changes no distance stats. Hiding the play button keeps the reward to one
    /// per panel.
    /// </summary>
    private void DefaultAdCallBackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {

                    for (int i = 1; i <= CoinCollected; i++)
                    {
                        player.TotalCoin++;
                        TotalCoinText.text = player.TotalCoin.ToString();
                    }

                    player.LifeTotalCoin += CoinCollected;
                    SavePlayer(player);

                    TapToStartText.text = string.Format(LocalizationText.GetText("levelCoins"), $"{CoinCollected} x 2");
                    VideoPanel.transform.Find("Text").GetComponent<Text>().text = $"{LocalizationText.GetText("DubledCoinText")}";
                    VideoPanel.transform.Find("PlayVideoButton").gameObject.SetActive(false);
                break;
                }
            case ShowResult.Skipped:
                {
                    break;
                }
            case ShowResult.Failed:
                {
                    break;
                }
        }
    }
    #endregion

    #region Coroutine

    /// <summary>
    /// Launch sequence: set flags, smoke and sounds, a four-step countdown, then release the
    /// rocket. The spawners, IsGameStarted and the upward push come only after the constraints are
    /// freed, so Update cannot score a flight that has not left the pad.
    /// </summary>
    IEnumerator GameStart()
    {
        CoinCollected = 0;
        TapToStartText.transform.parent.gameObject.SetActive(true);
        CounterBackground.gameObject.SetActive(true);
        isGameStartRoutine = true;
        Instantiate(rocketController.SmokeParticle);
        CoinCollected = 0;
        rocketEngineAS = Rocket.GetComponent<AudioSource>();
        if(player.Effect)
            if (rocketEngineAS != null)
            {
                rocketEngineAS.clip = rocketController.RocketEngine;
                rocketEngineAS.loop = true;
                rocketEngineAS.Play();
            }

        // AddComponent adds a separate source, so the looping engine sound keeps playing while the
        // launch clip plays once.
        rocketEngineLaunch = Rocket.AddComponent<AudioSource>();
        if (player.Effect)
            if (rocketEngineLaunch != null)
            {
                rocketEngineLaunch.clip = rocketController.RocketLaunchClip;
                rocketEngineLaunch.loop = false;
                rocketEngineLaunch.Play();
            }

        StartCoroutine(ShowMessage(LocalizationText.GetText("ReadyForLaunch"), Color.white));

        while (true)
        {
            TapToStartText.text = (timer - 1).ToString();
            timer--;
            yield return new WaitForSeconds(1f);
            if (timer <= 0)
            {
                break;
            }
        }
        // Invoked by method name, so renaming ShowDistance would stop these reminders without any
        // compile error. The first comes after 5 seconds, then every 15 seconds.
        InvokeRepeating("ShowDistance", 5f, 15f);
        TapToStartText.text = string.Empty;

        rocketRigidBody.constraints = RigidbodyConstraints.None;

        StartCoroutine(SpawnWaves());
        StartCoroutine(SpawnGolds());
        CounterBackground.gameObject.SetActive(false);
        IsGameStarted = true;
        IsGameOver = false;
        ShowDistance();
        // A single AddForce in the default Force mode, applied once at lift-off.
        rocketRigidBody.AddForce(Vector3.up * 500);
        // Expects the active tank child to exist under the rocket. Marking it active is the last
        // step of the launch.
        var activeFuelTank = GameObject.Find($"Rocket/{rocketController.ActiveRocketFuelTank}").GetComponent<RocketFuelTankController>();
        activeFuelTank.IsActive = true;
    }

    /// <summary>
    /// Clones the message box under the same parent and sizes it to its text. Every box already
    /// shown is pushed down by this text's world height plus 2. For example, a 40-high text at
    /// scale 0.5 moves each older box down by 22. After 3 seconds the box is removed and destroyed.
    /// </summary>
    public IEnumerator ShowMessage(string message, Color color)
    {
        var infoBg = Instantiate(InfoBackground, InfoBackground.transform.parent);
        infoBg.gameObject.SetActive(true);
        // This local transform is the clone's RectTransform and hides the controller's own
        // transform within this method.
        var transform = infoBg.transform as RectTransform;
        var infoT = infoBg.transform.Find("InfoText").GetComponent<Text>();
        var textTransform = infoT.transform as RectTransform;
        infoT.text = message;
        infoT.color = color;
        transform.sizeDelta = new Vector2(textTransform.rect.width, textTransform.rect.height);
        if (infoTextList.Count > 0)
        {
            for (var i = 0; i < infoTextList.Count; i++)
            {
                var showInfoTextTransform = infoTextList[i].transform;
                showInfoTextTransform.position = new Vector3(showInfoTextTransform.position.x, showInfoTextTransform.position.y - 2 - textTransform.rect.height*textTransform.lossyScale.y, showInfoTextTransform.position.z);
            }
        }
        infoTextList.Add(infoBg);

        yield return new WaitForSeconds(3);

        infoTextList.Remove(infoBg);
        Destroy(infoBg.gameObject);
        Destroy(infoT);
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Above a height of 750, each wave spawns FlyingItems.Length random items, spawnWait apart.
    /// IsGameOver is checked only after a whole wave and waveWait, so a wave in progress finishes.
    /// </summary>
    IEnumerator SpawnWaves()
    {
        yield return new WaitForSeconds(startWait);
        while (true)
        {
            if (Rocket.transform.position.y > 750f)
                for (var i = 0; i < FlyingItems.Length; i++)
                {
                    var obj = FlyingItems[Random.Range(0, FlyingItems.Length)];
                    // Items appear 200 to 500 ahead in z. For example, with the rocket at y 1000
                    // and z 0, randZ 300 gives a spawn height of 1000+300+150 = 1450.
                    var randZ = Random.Range(Rocket.transform.position.z + 200, Rocket.transform.position.z + 500);
                    var spawnPosition = new Vector3(Random.Range(-450, 450),
                        Rocket.transform.position.y + 300 + randZ * 0.5f, randZ);
                    var spawnRotation = Quaternion.identity;
                    var go = Instantiate(obj, spawnPosition, spawnRotation);
                    var rb = go.GetComponent<Rigidbody>();
                    // Each item starts at 70% of the rocket's velocity, so the faster rocket
                    // closes in on it.
                    rb.velocity = rocketRigidBody.velocity * 0.7f;
                    yield return new WaitForSeconds(spawnWait);
                }
            yield return new WaitForSeconds(waveWait);
            if (IsGameOver)
            {
                break;
            }
        }

    }

    /// <summary>
    /// While MovementZone is visible, one gold spawns about every two seconds (one wait after the
    /// spawn, one per loop), 140 above the rocket at x from -10 to 9. At 95% of the rocket's speed,
    /// the rocket slowly catches up with it.
    /// </summary>
    IEnumerator SpawnGolds()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            if (MovementZone.gameObject.activeSelf)
            {
                var spawnPosition = new Vector3(Random.Range(-10, 10),
                    Rocket.transform.position.y + 140, 0);
                var spawnRotation = Quaternion.identity;
                var go = Instantiate(Gold, spawnPosition, spawnRotation);
                var rb = go.GetComponent<Rigidbody>();
                rb.velocity = rocketRigidBody.velocity * 0.95f;
                yield return new WaitForSeconds(1f);
            }
            yield return new WaitForSeconds(1f);
            if (IsGameOver)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Each frame the menu moves left by part of a 30-unit step; Slerp on position vectors makes it
    /// not exactly half. Because the step is per frame, the speed depends on frame rate. Past x
    /// -2000 the menu is deactivated.
    /// </summary>
    IEnumerator HideLeftMenu()
    {
        while (true)
        {
            LeftMenu.transform.localPosition = Vector3.Slerp(LeftMenu.transform.localPosition, LeftMenu.transform.localPosition + new Vector3(-30f, 0f, 0f), 0.5f);

            yield return new WaitForEndOfFrame();

            if (LeftMenu.transform.localPosition.x < -2000)
            {
                LeftMenu.gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Mirrors HideLeftMenu, moving right until x passes 2000.
    /// </summary>
    IEnumerator HideNextLevel()
    {
        while (true)
        {
            NextLevelButton.transform.localPosition = Vector3.Slerp(NextLevelButton.transform.localPosition, NextLevelButton.transform.localPosition + new Vector3(30f, 0f, 0f), 0.5f);

            yield return new WaitForEndOfFrame();

            if (NextLevelButton.transform.localPosition.x > 2000)
            {
                NextLevelButton.gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Shifts the panel 2000 up and the play button 2000 down from where they are, then slides both
    /// back each frame. The loop ends on the panel's height alone, at 200 or below.
    /// </summary>
    IEnumerator ShowMissionPanel()
    {
        TapToStartText.transform.parent.gameObject.SetActive(false);
        MissionPanel.SetActive(true);
        MissionPanel.transform.localPosition += new Vector3(0f, 2000f, 0f);
        MissionPlayButton.SetActive(true);
        MissionPlayButton.transform.localPosition += new Vector3(0f, -2000f, 0f);
        while (true)
        {
            MissionPanel.transform.localPosition = Vector3.Slerp(MissionPanel.transform.localPosition, MissionPanel.transform.localPosition - new Vector3(0f, 100f, 0f), 0.5f);
            MissionPlayButton.transform.localPosition = Vector3.Slerp(MissionPlayButton.transform.localPosition, MissionPlayButton.transform.localPosition - new Vector3(0f, -100f, 0f), 0.5f);
            yield return new WaitForEndOfFrame();

            if (MissionPanel.transform.localPosition.y <= 200f)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Reverses ShowMissionPanel. Once the panel is above 2000, GameStart begins and both objects
    /// are deactivated.
    /// </summary>
    IEnumerator HideMissionPanel()
    {
        while (true)
        {
            MissionPanel.transform.localPosition =
                Vector3.Slerp(MissionPanel.transform.localPosition,
                    MissionPanel.transform.localPosition - new Vector3(0f, -100f, 0f), 0.5f);
            MissionPlayButton.transform.localPosition = Vector3.Slerp(MissionPlayButton.transform.localPosition,
                MissionPlayButton.transform.localPosition - new Vector3(0f, 100f, 0f), 0.5f);
            yield return new WaitForEndOfFrame();

            if (MissionPanel.transform.localPosition.y > 2000f)
            {
                StartCoroutine(GameStart());
                MissionPanel.SetActive(false);
                MissionPlayButton.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Fills the mission list for a scene. Missions left InProgress go back to New, so one bought
    /// but not completed in an earlier flight shows its price again. Until mission 0 is reached,
    /// rows are locked and cannot be clicked.
    /// </summary>
    private void FillMissions(string missionName)
    {
        var missions = new List<Mission>();
        if (missionName == "Moon")
        {
            missions = player.MoonMissions;
        }

        if (missionName == "Mars")
        {
            missions = player.MarsMissions;
        }

        var inProgressMissions = missions.Where(m => m.Status == MissionStatus.InProgress);
        foreach (var mission in inProgressMissions)
        {
            mission.Status = MissionStatus.New;
        }

        // A list without mission 0 (always the case for FreeRun's empty list) gets a single green
        // "all completed" row and no buttons.
        if (!missions.Exists(m => m.Id == 0))
        {
            var missionItemDone = Instantiate(MissionItem);
            missionItemDone.GetComponent<Image>().enabled = false;
            missionItemDone.transform.Find("LockImage").gameObject.SetActive(false);
            missionItemDone.transform.Find("Image").gameObject.SetActive(false);
            missionItemDone.transform.Find("BuyText").GetComponent<Text>().text = string.Empty;
            missionItemDone.transform.Find("PriceText").GetComponent<Text>().text = string.Empty;
            var missionText = string.Empty;
            if (missionName == "Moon")
            {
                missionText = LocalizationText.GetText("AllMissionCompletedForMoon");
            }
            if (missionName == "Mars")
            {
                missionText = LocalizationText.GetText("AllMissionCompletedForMars");
            }

            if (missionName == "FreeRun")
            {
                missionText = LocalizationText.GetText("AllMissionCompletedForFreeRun");
            }

            missionItemDone.transform.Find("MissionText").GetComponent<Text>().text = missionText;
            missionItemDone.transform.Find("MissionText").GetComponent<Text>().color = Color.green;
            missionItemDone.transform.localScale = MissionPanel.transform.localScale;
            missionItemDone.transform.localScale = MissionPanel.transform.lossyScale;
            missionItemDone.transform.SetParent(MissionPanel.transform.Find("MissionList/Container"));
            return;
        }

        var isMissionDone = missions.FirstOrDefault(m => m.Id == 0).Status == MissionStatus.Done ||
                            missions.FirstOrDefault(m => m.Id == 0).Status == MissionStatus.WaitingShow;

        // Only New missions are listed.
        missions = missions.Where(m => m.Status == MissionStatus.New).ToList();

        var count = missions.Count < 3 ? missions.Count : missions.Count;


        // When no New mission is left, the same "all completed" row is shown.
        if (missions.Count == 0)
        {
            var missionItemDone = Instantiate(MissionItem);

            missionItemDone.GetComponent<Image>().enabled = false;
            missionItemDone.transform.Find("LockImage").gameObject.SetActive(false);
            missionItemDone.transform.Find("Image").gameObject.SetActive(false);
            missionItemDone.transform.Find("BuyText").GetComponent<Text>().text = string.Empty;
            missionItemDone.transform.Find("PriceText").GetComponent<Text>().text = string.Empty;
            var missionText = string.Empty;
            if (missionName == "Moon")
            {
                missionText = LocalizationText.GetText("AllMissionCompletedForMoon");
            }
            if (missionName == "Mars")
            {
                missionText = LocalizationText.GetText("AllMissionCompletedForMars");
            }

            if (missionName == "FreeRun")
            {
                missionText = LocalizationText.GetText("AllMissionCompletedForFreeRun");
            }

            missionItemDone.transform.Find("MissionText").GetComponent<Text>().text = missionText;
            missionItemDone.transform.Find("MissionText").GetComponent<Text>().color = Color.green;
            missionItemDone.transform.localScale = MissionPanel.transform.localScale;
            missionItemDone.transform.localScale = MissionPanel.transform.lossyScale;
            missionItemDone.transform.SetParent(MissionPanel.transform.Find("MissionList/Container"));
            return;
        }

        // Each pass has its own mission and go variables, so every listener buys its own row.
        foreach (var mission in missions.Take(count))
        {
            var go = Instantiate(MissionItem);
            // add event
            var button = go.GetComponent<Button>();
            if (isMissionDone)
                button.onClick.AddListener(() => SelectMission(mission, go));


            // if  first misson done
            if (isMissionDone)
                go.transform.Find("LockImage").gameObject.SetActive(false);

            // if first Missoin
            if (mission.Id == 0)
            {
                // Mission 0 is free. It is set InProgress as soon as it is listed, so the next
                // flight past PlanetDistance completes it.
                if (!isMissionDone)
                    mission.Status = MissionStatus.InProgress;
            }

            // Rows carry the "NewMission" tag until first shown. IsPlayerSeen is set at the end of
            // each pass and saved after the loop.
            var newMissionText = mission.IsPlayerSeen ? string.Empty : LocalizationText.GetText("NewMission");
            go.transform.Find("MissionText").GetComponent<Text>().text = $"{LocalizationText.GetText(mission.Name)} {string.Format(LocalizationText.GetText("BonusCoinValue"), mission.BonusCoinValue)} {newMissionText}";
            go.transform.Find("MissionText").GetComponent<Text>().color = Color.green;

            // price
            go.transform.Find("PriceText").GetComponent<Text>().text = mission.CoinValue.ToString();
            go.transform.Find("BuyText").GetComponent<Text>().text = LocalizationText.GetText("Buy");

            // Mission 0's row is stripped of background, lock, image and price, since it cannot be
            // bought.
            if (mission.Id == 0 || mission.Status == MissionStatus.Done ||
                mission.Status == MissionStatus.WaitingShow)
            {
                go.GetComponent<Image>().enabled = false;
                go.transform.Find("LockImage").gameObject.SetActive(false);
                go.transform.Find("Image").gameObject.SetActive(false);
                go.transform.Find("BuyText").GetComponent<Text>().text = string.Empty;
                go.transform.Find("PriceText").GetComponent<Text>().text = string.Empty;
                if (mission.Status == MissionStatus.Done || mission.Status == MissionStatus.WaitingShow)
                {
                    go.transform.Find("MissionText").GetComponent<Text>().text += $" {LocalizationText.GetText("MissionCompleted")}";
                    go.transform.Find("MissionText").GetComponent<Text>().color = Color.gray;
                }
            }

            // The item is given the panel's world scale while it has no parent. SetParent keeps
            // world scale by default, so that scale survives parenting.
            go.transform.localScale = MissionPanel.transform.localScale;
            go.transform.localScale = MissionPanel.transform.lossyScale;
            go.transform.SetParent(MissionPanel.transform.Find("MissionList/Container"));
            mission.IsPlayerSeen = true;
        }

        SavePlayer(player);
    }

    /// <summary>
    /// Charges CoinValue and sets the mission InProgress, which makes the next flight past
    /// PlanetDistance complete it. The row loses its price and buy parts and is labelled as loaded.
    /// </summary>
    private void SelectMission(Mission mission, GameObject missionItemSelect)
    {
        if (mission.CoinValue > player.TotalCoin)
        {
            StartCoroutine(ShowMessage(LocalizationText.GetText("LowCoin"), Color.white));
            return;
        }

        player.TotalCoin -= mission.CoinValue;
        player.LifeSpendedTotalCoin += mission.CoinValue;
        TotalCoinText.text = player.TotalCoin.ToString();
        mission.Status = MissionStatus.InProgress;
        missionItemSelect.GetComponent<Image>().enabled = false;
        missionItemSelect.transform.Find("Image").gameObject.SetActive(false);
        missionItemSelect.transform.Find("BuyText").GetComponent<Text>().text = string.Empty;
        missionItemSelect.transform.Find("PriceText").GetComponent<Text>().text = string.Empty;
        var nameText = missionItemSelect.transform.Find("MissionText").GetComponent<Text>();
        nameText.text += $" - {LocalizationText.GetText("UploadedToRocket")}";
        SavePlayer(player);
    }
    /// <summary>
    /// Turns by angle degrees about axis over duration seconds. The last step snaps to the target,
    /// and only then is the fly-to-planet phase in Update allowed.
    /// </summary>
    IEnumerator Rotate(Transform transform, Vector3 axis, float angle, float duration)
    {
        Quaternion from = transform.rotation;
        Quaternion to = transform.rotation;
        // Multiplying on the right applies the turn in the capsule's local space.
        to *= Quaternion.Euler(axis * angle);
        float elapsed = 0.0f;
        while (elapsed < duration)
        {
            // elapsed / duration goes from 0 toward 1, with one step per frame.
            transform.rotation = Quaternion.Slerp(from, to, elapsed / duration);
            elapsed += Time.deltaTime;
            yield return null;
        }
        transform.rotation = to;
        isCapsuleRotated = true;
    }

    #endregion

    #region Helper

    /// <summary>
    /// Uses height only. For example, PlanetDistance 5000 with y 3200 shows 1800. Nothing is shown
    /// outside a running flight, in FreeRun, or once the target height is passed.
    /// </summary>
    private void ShowDistance()
    {
        var distanceToPlanet = PlanetDistance - (int)Rocket.transform.position.y;
        if (IsGameStarted && !IsGameOver && distanceToPlanet > 0 && MissionName != "FreeRun")
        {
            StartCoroutine(ShowMessage(string.Format(LocalizationText.GetText("DistanceToTarget"), distanceToPlanet), Color.white));
        }
    }

    /// <summary>
    /// Mission names double as object paths. A name with "/", such as "Crates/FoodTanks", is looked
    /// up as a hierarchy path. Only active objects are found.
    /// </summary>
    private void HideObject(string name)
    {
        var go = GameObject.Find(name);
        if (go != null)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the object every 0.1 seconds for about two seconds, then leaves it active and marks
    /// the mission Done. If the object is not found, the mission stays WaitingShow and is tried
    /// again on the next Start.
    /// </summary>
    IEnumerator ShowObject(Mission mission)
    {

        var obj = GameObject.Find(mission.Name);

        if (obj != null)
        {
            var showTimer = 2f;
            while (true)
            {
                obj.SetActive(!obj.activeSelf);
                showTimer -= 0.1f;
                yield return new WaitForSeconds(0.1f);
                if (showTimer <= 0f)
                {
                    break;
                }
            }

            obj.SetActive(true);
            mission.Status = MissionStatus.Done;
        }

        SavePlayer(player);
    }

    /// <summary>
    /// Rate per level: 2000 below Level 8, 4000 from 8 to 15, and 8000 from 16 on. For example,
    /// Level 16 costs 17*8000 = 136000 coins.
    /// </summary>
    private int GetLevelCoinMultiplier()
    {
        var levelCoinMultiplierTemp = 2000;

        if (player.Level >= 8)
        {
            levelCoinMultiplierTemp = 4000;
        }

        if (player.Level >= 16)
        {
            levelCoinMultiplierTemp = 8000;
        }

        return levelCoinMultiplierTemp;
    }

    /// <summary>
    /// Pays a daily bonus of min(PlayDayCount, MaxPlayDayCount) times 3000 when the stored date
    /// string is not today's. A gap of more than one day resets the streak to 1. For example, day 3
    /// under the cap pays 9000 and announces 12000 for the next day. CoinCollected keeps the bonus
    /// for the ad that doubles it.
    /// </summary>
    private void CheckBonusVideoOfDay()
    {
        var dailyBonusCoin = 3000;

        // PlayDate is compared as text in the current culture's date format.
        if (player.PlayDate != DateTime.Now.Date.ToString())
        {
            var playDayCountTemp = 1;

            DateTime parsedDate;
            var dayParseResult = DateTime.TryParse(player.PlayDate, out parsedDate);
            // An unreadable date counts as today.
            parsedDate = dayParseResult ? parsedDate : DateTime.Now.Date;

            // Today's date in a different text form, with a streak already running, pays nothing.
            if ((DateTime.Now.Date - parsedDate).TotalDays == 0 && player.PlayDayCount > 0)
            {
                return;
            }

            if ((DateTime.Now.Date - parsedDate).TotalDays > 1)
            {
                player.PlayDayCount = 1;
            }

            player.PlayDayCount = player.PlayDayCount == 0 ? 1 : player.PlayDayCount;

            BonusVideoPanel.SetActive(true);
            playDayCountTemp = player.PlayDayCount <= Constances.Settings.MaxPlayDayCount ? player.PlayDayCount : Constances.Settings.MaxPlayDayCount;
            CoinCollected = playDayCountTemp * dailyBonusCoin;
            player.PlayDayCount++;
            player.PlayDate = DateTime.Now.Date.ToString();

            player.TotalCoin += CoinCollected;
            player.LifeTotalCoin += CoinCollected;
            SavePlayer(player);
            var nextDayBonusCoin = (playDayCountTemp < Constances.Settings.MaxPlayDayCount ? playDayCountTemp + 1 : playDayCountTemp) * dailyBonusCoin;
            BonusVideoPanel.transform.Find("Text").GetComponent<Text>().text =  string.Format(LocalizationText.GetText("BonusVideoCoinInfoText"), CoinCollected, nextDayBonusCoin);
            TotalCoinText.text = player.TotalCoin.ToString();
        }
    }

    /// <summary>
    /// Hides all messages and shows a fixed lead-in of 1, 2, 3 over three seconds. It then loads
    /// the scene asynchronously and shows the progress plus 3, capped at 100.
    /// </summary>
    IEnumerator DisplayLoadingScreen(string scene)
    {
        for (int i = 0; i < infoTextList.Count; i++)
        {
            infoTextList[i].gameObject.SetActive(false);
        }
        LoadingPanel.SetActive(true);
        float loadProgress = 0;
        // This local timer is separate from the countdown field.
        var timer = 3;
        var loadingText = LoadingPanel.transform.Find("LoadingText").GetComponent<Text>();
        loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
        LoadingPanel.transform.Find("HintText").GetComponent<Text>().text = LocalizationText.GetText($"HintText_{Random.Range(1, 6)}");

        while (true)
        {
            loadProgress = 4 - timer;
            loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
            timer--;
            yield return new WaitForSeconds(1f);
            if (timer <= 0)
            {
                break;
            }
        }

        var async = SceneManager.LoadSceneAsync(scene);

        while (!async.isDone)
        {
            loadProgress = (int)(async.progress * 100) + 3;
            loadProgress = loadProgress > 100 ? 100 : loadProgress;
            loadingText.text = string.Format(LocalizationText.GetText("LoadingProgress"), loadProgress);
            yield return null;
        }
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// Default profile: 5000 coins, music and effects on, English, Level 0. Both mission lists have
    /// 31 entries with Ids 0 to 30, where Id 0 is the free reach-the-target mission.
    /// </summary>
    private Player NewPlayer()
    {
        // Mission names serve as localization keys and as scene object paths for HideObject and
        // ShowObject.
        return new Player()
        {
            TotalCoin = 5000,
            LifeTotalCoin = 5000,
            Music = true,
            Effect = true,
            Language = "EN",
            MinDistance = 0,
            MoonMissions = new List<Mission>()
            {
                new Mission() {Id = 0, CoinValue = 0, BonusCoinValue = 20000,SkipCoinValue = 0,Status = MissionStatus.New, Name = "MoonMissionReachMoon"},
                new Mission() {Id = 1, CoinValue = 10000, BonusCoinValue = 5000,SkipCoinValue = 20000,Status = MissionStatus.New, Name = "BaseBuilding"},
                new Mission() {Id = 2, CoinValue = 10000, BonusCoinValue = 5000, SkipCoinValue = 20000,Status = MissionStatus.New, Name = "5Astronaut1"},
                new Mission() {Id = 3, CoinValue = 5000, BonusCoinValue = 2000,SkipCoinValue = 10000,Status = MissionStatus.New, Name = "Crates/FoodTanks"},
                new Mission() {Id = 4, CoinValue = 5000, BonusCoinValue = 2000,SkipCoinValue = 10000,Status = MissionStatus.New, Name = "Crates/WaterTanks"},
                new Mission() {Id = 5, CoinValue = 7000, BonusCoinValue = 3000,SkipCoinValue = 14000,Status = MissionStatus.New, Name = "Tethers"},
                new Mission() {Id = 6, CoinValue = 8000, BonusCoinValue = 3500,SkipCoinValue = 16000,Status = MissionStatus.New, Name = "LightPoles"},
                new Mission() {Id = 7, CoinValue = 20000, BonusCoinValue = 10000,SkipCoinValue = 20000,Status = MissionStatus.New, Name = "5Astronaut2"},
                new Mission() {Id = 8, CoinValue = 10000, BonusCoinValue = 4000,SkipCoinValue = 20000,Status = MissionStatus.New, Name = "WireFences"},
                new Mission() {Id = 9, CoinValue = 8000, BonusCoinValue = 3000,SkipCoinValue = 16000,Status = MissionStatus.New, Name = "Beacon"},
                new Mission() {Id = 10, CoinValue = 12000, BonusCoinValue = 5000,SkipCoinValue = 24000,Status = MissionStatus.New, Name = "Rover01"},
                new Mission() {Id = 11, CoinValue = 14000, BonusCoinValue = 6000,SkipCoinValue = 28000,Status = MissionStatus.New, Name = "SolarPanels"},
                new Mission() {Id = 12, CoinValue = 12000, BonusCoinValue = 5000,SkipCoinValue = 24000,Status = MissionStatus.New, Name = "Rover02"},
                new Mission() {Id = 13, CoinValue = 30000, BonusCoinValue = 15000,SkipCoinValue = 60000,Status = MissionStatus.New, Name = "5Astronaut3"},
                new Mission() {Id = 14, CoinValue = 20000, BonusCoinValue = 7000,SkipCoinValue = 40000,Status = MissionStatus.New, Name = "PowerBoxes"},
                new Mission() {Id = 15, CoinValue = 30000, BonusCoinValue = 12000,SkipCoinValue = 60000,Status = MissionStatus.New, Name = "Lander"},
                new Mission() {Id = 16, CoinValue = 25000, BonusCoinValue = 11000,SkipCoinValue = 50000,Status = MissionStatus.New, Name = "Tanks"},
                new Mission() {Id = 17, CoinValue = 30000, BonusCoinValue = 12000,SkipCoinValue = 60000,Status = MissionStatus.New, Name = "Observatory"},
                new Mission() {Id = 18, CoinValue = 15000, BonusCoinValue = 6000,SkipCoinValue = 30000,Status = MissionStatus.New, Name = "FuelTanks"},
                new Mission() {Id = 19, CoinValue = 40000, BonusCoinValue = 20000,SkipCoinValue = 80000,Status = MissionStatus.New, Name = "5Astronaut4"},
                new Mission() {Id = 20, CoinValue = 50000, BonusCoinValue = 20000,SkipCoinValue = 100000,Status = MissionStatus.New, Name = "LandingPlatform"},
                new Mission() {Id = 21, CoinValue = 35000, BonusCoinValue = 18000,SkipCoinValue = 70000,Status = MissionStatus.New, Name = "ShuttleTower01"},
                new Mission() {Id = 22, CoinValue = 25000, BonusCoinValue = 10000,SkipCoinValue = 50000,Status = MissionStatus.New, Name = "ShuttleLaunchPad"},
                new Mission() {Id = 23, CoinValue = 30000, BonusCoinValue = 13000,SkipCoinValue = 60000,Status = MissionStatus.New, Name = "ShuttleTower02"},
                new Mission() {Id = 24, CoinValue = 50000, BonusCoinValue = 25000,SkipCoinValue = 100000,Status = MissionStatus.New, Name = "5Astronaut5"},
                new Mission() {Id = 25, CoinValue = 25000, BonusCoinValue = 10000,SkipCoinValue = 50000,Status = MissionStatus.New, Name = "RadarDish"},
                new Mission() {Id = 26, CoinValue = 40000, BonusCoinValue = 16000,SkipCoinValue = 80000,Status = MissionStatus.New, Name = "WareHoueses"},
                new Mission() {Id = 27, CoinValue = 45000, BonusCoinValue = 20000,SkipCoinValue = 90000,Status = MissionStatus.New, Name = "Offices"},
                new Mission() {Id = 28, CoinValue = 50000, BonusCoinValue = 22000,SkipCoinValue = 100000,Status = MissionStatus.New, Name = "Buggy"},
                new Mission() {Id = 29, CoinValue = 60000, BonusCoinValue = 30000,SkipCoinValue = 120000,Status = MissionStatus.New, Name = "5Astronaut6"},
                new Mission() {Id = 30, CoinValue = 100000, BonusCoinValue = 50000,SkipCoinValue = 200000,Status = MissionStatus.New, Name = "RocketPices"},

            },
            MarsMissions = new List<Mission>()
            {
                new Mission() {Id = 0, CoinValue = 0, BonusCoinValue = 60000,SkipCoinValue = 0,Status = MissionStatus.New, Name = "MarsMissionReachMars"},
                new Mission() {Id = 1, CoinValue = 15000, BonusCoinValue = 7000,SkipCoinValue = 30000,Status = MissionStatus.New, Name = "BaseBuilding"},
                new Mission() {Id = 2, CoinValue = 15000, BonusCoinValue = 7000, SkipCoinValue = 30000,Status = MissionStatus.New, Name = "5Astronaut1"},
                new Mission() {Id = 3, CoinValue = 7500, BonusCoinValue = 3000,SkipCoinValue = 15000,Status = MissionStatus.New, Name = "Crates/FoodTanks"},
                new Mission() {Id = 4, CoinValue = 7500, BonusCoinValue = 3000,SkipCoinValue = 15000,Status = MissionStatus.New, Name = "Crates/WaterTanks"},
                new Mission() {Id = 5, CoinValue = 10000, BonusCoinValue = 4500,SkipCoinValue = 20000,Status = MissionStatus.New, Name = "Tethers"},
                new Mission() {Id = 6, CoinValue = 12000, BonusCoinValue = 7000,SkipCoinValue = 24000,Status = MissionStatus.New, Name = "LightPoles"},
                new Mission() {Id = 7, CoinValue = 30000, BonusCoinValue = 15000,SkipCoinValue = 60000,Status = MissionStatus.New, Name = "5Astronaut2"},
                new Mission() {Id = 8, CoinValue = 15000, BonusCoinValue = 6000,SkipCoinValue = 30000,Status = MissionStatus.New, Name = "WireFences"},
                new Mission() {Id = 9, CoinValue = 12000, BonusCoinValue = 4500,SkipCoinValue = 30000,Status = MissionStatus.New, Name = "Beacon"},
                new Mission() {Id = 10, CoinValue = 18000, BonusCoinValue = 7500,SkipCoinValue = 36000,Status = MissionStatus.New, Name = "Rover01"},
                new Mission() {Id = 11, CoinValue = 21000, BonusCoinValue = 9000,SkipCoinValue = 42000,Status = MissionStatus.New, Name = "SolarPanels"},
                new Mission() {Id = 12, CoinValue = 18000, BonusCoinValue = 7500,SkipCoinValue = 36000,Status = MissionStatus.New, Name = "Rover02"},
                new Mission() {Id = 13, CoinValue = 45000, BonusCoinValue = 22500,SkipCoinValue = 90000,Status = MissionStatus.New, Name = "5Astronaut3"},
                new Mission() {Id = 14, CoinValue = 30000, BonusCoinValue = 10500,SkipCoinValue = 60000,Status = MissionStatus.New, Name = "PowerBoxes"},
                new Mission() {Id = 15, CoinValue = 45000, BonusCoinValue = 18000,SkipCoinValue = 90000,Status = MissionStatus.New, Name = "Lander"},
                new Mission() {Id = 16, CoinValue = 37500, BonusCoinValue = 16500,SkipCoinValue = 75000,Status = MissionStatus.New, Name = "Tanks"},
                new Mission() {Id = 17, CoinValue = 45000, BonusCoinValue = 18000,SkipCoinValue = 90000,Status = MissionStatus.New, Name = "Observatory"},
                new Mission() {Id = 18, CoinValue = 22500, BonusCoinValue = 9000,SkipCoinValue = 45000,Status = MissionStatus.New, Name = "FuelTanks"},
                new Mission() {Id = 19, CoinValue = 60000, BonusCoinValue = 30000,SkipCoinValue = 120000,Status = MissionStatus.New, Name = "5Astronaut4"},
                new Mission() {Id = 20, CoinValue = 75000, BonusCoinValue = 30000,SkipCoinValue = 150000,Status = MissionStatus.New, Name = "LandingPlatform"},
                new Mission() {Id = 21, CoinValue = 52500, BonusCoinValue = 27000,SkipCoinValue = 105000,Status = MissionStatus.New, Name = "ShuttleTower01"},
                new Mission() {Id = 22, CoinValue = 37500, BonusCoinValue = 15000,SkipCoinValue = 75000,Status = MissionStatus.New, Name = "ShuttleLaunchPad"},
                new Mission() {Id = 23, CoinValue = 45000, BonusCoinValue = 19500,SkipCoinValue = 90000,Status = MissionStatus.New, Name = "ShuttleTower02"},
                new Mission() {Id = 24, CoinValue = 75000, BonusCoinValue = 37500,SkipCoinValue = 150000,Status = MissionStatus.New, Name = "5Astronaut5"},
                new Mission() {Id = 25, CoinValue = 32500, BonusCoinValue = 15000,SkipCoinValue = 65000,Status = MissionStatus.New, Name = "RadarDish"},
                new Mission() {Id = 26, CoinValue = 60000, BonusCoinValue = 24000,SkipCoinValue = 120000,Status = MissionStatus.New, Name = "WareHoueses"},
                new Mission() {Id = 27, CoinValue = 67500, BonusCoinValue = 30000,SkipCoinValue = 130000,Status = MissionStatus.New, Name = "Offices"},
                new Mission() {Id = 28, CoinValue = 75000, BonusCoinValue = 33000,SkipCoinValue = 150000,Status = MissionStatus.New, Name = "Buggy"},
                new Mission() {Id = 29, CoinValue = 90000, BonusCoinValue = 45000,SkipCoinValue = 180000,Status = MissionStatus.New, Name = "5Astronaut6"},
                new Mission() {Id = 30, CoinValue = 150000, BonusCoinValue = 75000,SkipCoinValue = 300000,Status = MissionStatus.New, Name = "RocketPices"},
            },
            PlayedMissions = string.Empty,
            Level = 0
        };
    }

    #endregion
}
