/*
 * Builds the whole object graph of one scene before the frame loop runs. Build first makes a fresh
 * inactive "Assets" holder and stores it in the static assets field, so Build must run before any
 * Prefab call. It then creates the game controller and fills its fields: the HUD and panels under
 * a Canvas, the planet, the item prefabs, the rocket with every rocket family's tank and capsule
 * prefabs, and, outside MainScene, the crew and the mission surface. Path, Ui, Label and Panel
 * create a slash-separated chain of children. They reuse any segment that already exists, so
 * several calls can share parents such as "Hud".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part of loading a scene: makes each scene's objects as blank placeholders
/// that carry the game's scripts, and wires the scripts' public fields as the scene would. The
/// numbers (PlanetDistance, FuelCapacity, Height) are placeholders of this example.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every tank prefab that the tank function in Build makes gets this value as its FuelCapacity.
    /// </summary>
    public const float FuelCapacity = 100f;

    /// <summary>
    /// Only these three scene names are keys. Build looks up the scene here and in planetDistance,
    /// so any other name throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, string> missionOfScene = new Dictionary<string, string>
    {
        { "MainScene", "Moon" }, { "MoonScene", "Mars" }, { "MarsScene", "FreeRun" }
    };

    /// <summary>
    /// Besides being stored on the controller, this value sets the planet's height: for MainScene
    /// the planet stands at y = 1500 + 1000 = 2500.
    /// </summary>
    static readonly Dictionary<string, int> planetDistance = new Dictionary<string, int>
    {
        { "MainScene", 1500 }, { "MoonScene", 3000 }, { "MarsScene", 6000 }
    };

    /// <summary>
    /// Every Build call replaces this with its own holder, so Prefab parents to the holder of the
    /// latest Build.
    /// </summary>
    static Transform assets;

    public static void Build(string scene)
    {
        // Prefabs stay under an inactive object, out of play until they are instantiated.
        var assetsObject = new GameObject("Assets");
        assetsObject.SetActive(false);
        assets = assetsObject.transform;

        // The controller is made first because nearly every later step stores its result into one
        // of its fields.
        var game = new GameObject("GameControllerScripts", typeof(GameControllerScript), typeof(AudioSource)).GetComponent<GameControllerScript>();
        var canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        // Each segment of the path that is missing is made with a RectTransform, and a Text goes
        // on the last one. The first label creates "Hud", and every later HUD path reuses it.
        game.DistanceText = Label(canvas, "Hud/DistanceText");
        game.TotalCoinText = Label(canvas, "Hud/TotalCoinText");
        game.LevelText = Label(canvas, "Hud/LevelText");
        game.TapToStartText = Label(canvas, "Hud/TapPanel/TapToStartText");
        game.InfoText = Label(canvas, "Hud/InfoText");
        game.CounterBackground = Ui(canvas, "Hud/CounterBackground").AddComponent<Image>();
        game.InfoBackground = Ui(canvas, "Hud/InfoBackground").AddComponent<Image>();
        ((RectTransform)Label(canvas, "Hud/InfoBackground/InfoText").transform).sizeDelta = new Vector2(600, 40);
        game.MovementZone = Ui(canvas, "Hud/MovementZone").AddComponent<Image>();
        game.MovementZone.gameObject.AddComponent<SimpleTouchPad>();
        // Both the movement zone and its SimpleTouchPad start inactive, and the frame loop runs
        // only scripts on active objects.
        game.MovementZone.gameObject.SetActive(false);
        // The gauge Image is not stored on the controller; each tank prefab receives it below as
        // powerImage.
        var gauge = Ui(canvas, "Hud/FuelGauge").AddComponent<Image>();
        game.LeftMenu = Ui(canvas, "LeftMenu");
        // Of all the panels, only NextLevelButton and MissionItem start active. Inside Panel, a
        // child path ending in "Text" gets a Text, and any other child is a bare UI object.
        game.NextLevelButton = Panel(canvas, "NextLevelButton", true, "Text", "NextLevelCoinText");
        game.PlayButton = Panel(canvas, "PlayButton", false);
        game.MissionPlayButton = Panel(canvas, "MissionPlayButton", false);
        game.VideoPanel = Panel(canvas, "VideoPanel", false, "Text", "PlayVideoButton", "LevelStatsText");
        // This lookup works because Panel gave "LevelStatsText" a Text, its name ending in "Text".
        game.LevelStatsText = game.VideoPanel.transform.Find("LevelStatsText").GetComponent<Text>();
        game.SettingsPanel = Panel(canvas, "SettingsPanel", false, "TitleText", "CloseButton/Text", "MusicOnButton", "MusicOffButton", "EffectOnButton", "EffectOffButton");
        game.LangPanel = Panel(canvas, "LangPanel", false, "TitleText", "CloseButton/Text");
        game.StatsPanel = Panel(canvas, "StatsPanel", false, "TitleText", "CloseButton/Text", "MaxDistanceText", "MinDistanceText",
            "LifeTotalCoinText", "LifeSpendedTotalCoinText", "ExplosionCountText", "TotalLaunchCountText");
        game.HelpPanel = Panel(canvas, "HelpPanel", false, "TitleText", "CloseButton/Text", "HelpCoinText", "DistanceCoinText", "PlanetsText",
            "NextLevelText", "SettingText", "LangText", "StatsText", "HelpText", "RocketText", "TankText");
        game.MissionPanel = Panel(canvas, "MissionPanel", false, "TitleText", "LaunchButton/Text", "MissionList/Container");
        // Each of the four rocket names expands to three paths, which with the two extra names
        // makes fourteen. "Button/Text" and "Button/Lock" share one Button object, and Lock gets
        // no Text.
        game.RocketPanel = Panel(canvas, "RocketPanel", false, new[] { "RocketEarth", "RocketMoon", "RocketMars", "Rocket1" }
            .SelectMany(r => new[] { r + "/Info/Text", r + "/Button/Text", r + "/Button/Lock" }).Concat(new[] { "TitleText", "CloseButton/Text" }).ToArray());
        game.BonusVideoPanel = Panel(canvas, "BonusVideoPanel", false, "TitleText", "CloseButton/Text", "Text", "PlayVideoButton");
        game.LoadingPanel = Panel(canvas, "LoadingPanel", false, "LoadingText", "HintText");
        // MissionItem is built under the inactive assets holder, like a prefab, and is left active
        // itself.
        game.MissionItem = Panel(assets, "MissionItem", true, "LockImage", "Image", "BuyText", "PriceText", "MissionText");
        game.MissionItem.AddComponent<Button>();
        game.MissionItem.AddComponent<Image>();

        // Like the planet distance below, this comes from a per-scene table and needs a known
        // scene name.
        game.MissionName = missionOfScene[scene];
        game.PlanetDistance = planetDistance[scene];
        // For MoonScene the planet stands at (0, 4000, 3000), since 3000 + 1000 = 4000.
        game.Planet = Place(new GameObject("Planet"), 0, game.PlanetDistance + 1000, 3000);
        game.Platform = new GameObject("Platform");
        game.MaxDistCapsule = new GameObject("MaxDistCapsule");
        // Each flying-item prefab gets a Rigidbody and a RandomRotaitor, and the loop below sets
        // Tumble to 2 on both.
        game.FlyingItems = new[] { "Asteroid", "Satellite" }.Select(n => Prefab(n, typeof(Rigidbody), typeof(RandomRotaitor))).ToArray();
        foreach (var item in game.FlyingItems)
            item.GetComponent<RandomRotaitor>().Tumble = 2;
        game.Gold = Prefab("Gold", typeof(Rigidbody), typeof(TurnArround));
        game.Gold.GetComponent<TurnArround>().speed = 90;

        // The camera stands at (0, 10, -40), and the StarField object carries no component.
        Place(new GameObject("Main Camera", typeof(CameraController)), 0, 10, -40);
        new GameObject("StarField");
        // The rocket is a root scene object, not a prefab, so it is active from the start.
        game.Rocket = new GameObject("Rocket", typeof(Rigidbody), typeof(RocketController), typeof(AudioSource));
        Path(game.Rocket.transform, "RocketPartical");
        Path(game.Rocket.transform, "RocketTrail");
        var rocket = game.Rocket.GetComponent<RocketController>();
        // The rocket shares the one SimpleTouchPad that was added to the movement zone above.
        rocket.touchPad = game.MovementZone.GetComponent<SimpleTouchPad>();
        rocket.SmokeParticle = Prefab("SmokeParticle");
        // Each of the four clips is a separate empty AudioClip.
        rocket.RocketEngine = new AudioClip();
        rocket.RocketExplosion = new AudioClip();
        rocket.FuelTankClip = new AudioClip();
        rocket.RocketLaunchClip = new AudioClip();
        // Every tank prefab made below lists this single explosion prefab in its Explosions.
        var explosion = Prefab("Explosion", typeof(DestroyByTime));
        explosion.GetComponent<DestroyByTime>().lifetime = 2;
        // A tank prefab gets the shared capacity, a height of 10, the HUD gauge, the explosion and
        // a RocketPartical child. A name ending in "_RL" also gets Left, Right and Canvas
        // children.
        Func<string, GameObject> tank = name =>
        {
            var prefab = Prefab(name, typeof(RocketFuelTankController));
            var controller = prefab.GetComponent<RocketFuelTankController>();
            controller.FuelCapacity = FuelCapacity;
            controller.Height = 10;
            controller.powerImage = gauge;
            controller.Explosions = new List<GameObject> { explosion };
            Path(prefab.transform, "RocketPartical");
            if (name.EndsWith("_RL"))
                foreach (var part in new[] { "Left", "Right", "Canvas" })
                    Path(prefab.transform, part);
            return prefab;
        };
        // Makes count tanks named stage + "_" + i, where a non-null first replaces the name at
        // index 0. For example, ("Moon_Stage_1", "Moon_Stage_1_0_RL", 4) gives Moon_Stage_1_0_RL,
        // Moon_Stage_1_1, Moon_Stage_1_2 and Moon_Stage_1_3, and only the first gets the side
        // parts.
        Func<string, string, int, GameObject[]> items = (stage, first, count) =>
            Enumerable.Range(0, count).Select(i => tank(i == 0 && first != null ? first : stage + "_" + i)).ToArray();
        // Path reuses the "Capsule" child for the second part, so CapsuleLeft and CapsuleRight end
        // up side by side under one Capsule.
        Func<string, GameObject> capsule = name =>
        {
            var prefab = Prefab(name);
            foreach (var part in new[] { "Capsule/CapsuleLeft", "Capsule/CapsuleRight", "RocketPartical" })
                Path(prefab.transform, part);
            return prefab;
        };
        // Each of the four rocket families gets the same shape: a base, stage 1 items, a stage 1
        // top, stage 2 items, a stage 2 top and a capsule.
        rocket.Stage1Base = tank("Earth_Stage_1_Base");
        rocket.Stage1Items = items("Earth_Stage_1", null, 4);
        rocket.Stage1Top = tank("Earth_Stage_1_Top");
        rocket.Stage2Items = items("Earth_Stage_2", null, 4);
        rocket.Stage2Top = tank("Earth_Stage_2_Top");
        rocket.RocketCapsule = capsule("RocketCapsule");
        rocket.MoonStage1Base = tank("Moon_Stage_1_Base");
        rocket.MoonStage1Items = items("Moon_Stage_1", "Moon_Stage_1_0_RL", 4);
        rocket.MoonStage1Top = tank("Moon_Stage_1_Top");
        rocket.MoonStage2Items = items("Moon_Stage_2", null, 4);
        rocket.MoonStage2Top = tank("Moon_Stage_2_Top");
        rocket.MoonRocketCapsule = capsule("MoonCapsule");
        rocket.MarsStage1Base = tank("Mars_Stage_1_Base");
        // Only the Mars and Rocket_1 first stages have five items; all the other item groups have
        // four.
        rocket.MarsStage1Items = items("Mars_Stage_1", "Mars_Stage_1_0_RL", 5);
        rocket.MarsStage1Top = tank("Mars_Stage_1_Top");
        rocket.MarsStage2Items = items("Mars_Stage_2", null, 4);
        rocket.MarsStage2Top = tank("Mars_Stage_2_Top");
        rocket.MarsRocketCapsule = capsule("MarsCapsule");
        rocket.Rocket1Stage1Base = tank("Rocket_1_Stage_1_Base");
        // The replacement first name does not start with the stage prefix. The items are therefore
        // Rocket_1_0_RL, Rocket_1_Stage_1_1 and so on up to Rocket_1_Stage_1_4.
        rocket.Rocket1Stage1Items = items("Rocket_1_Stage_1", "Rocket_1_0_RL", 5);
        rocket.Rocket1Stage1Top = tank("Rocket_1_Stage_1_Top");
        rocket.Rocket1Stage2Items = items("Rocket_1_Stage_2", null, 4);
        rocket.Rocket1Stage2Top = tank("Rocket_1_Stage_2_Top");
        rocket.Rocket1Capsule = capsule("Rocket_1_Capsule");

        // The Moon and Mars surfaces: the crew, and an object for each mission of that planet.
        if (scene != "MainScene")
        {
            // Four crew members stand at x 0, 2, 4 and 6, with y 0 and z 10. Each is tagged "Crew"
            // and takes its DefaultAnim from {0, 1, 3, 8} by index.
            for (var i = 0; i < 4; i++)
            {
                var crew = Place(new GameObject("Crew" + i, typeof(Animator), typeof(HumanController)), i * 2, 0, 10);
                crew.tag = "Crew";
                crew.GetComponent<HumanController>().DefaultAnim = new[] { 0, 1, 3, 8 }[i];
            }
            // GetPlayer is called only after all the controller's fields are set. Every scene
            // other than MoonScene, which here can only be MarsScene, uses MarsMissions.
            var player = game.GetPlayer();
            var surface = new GameObject("Surface").transform;
            // Path reuses an existing child, so two missions with the same Name share one surface
            // object.
            foreach (var mission in scene == "MoonScene" ? player.MoonMissions : player.MarsMissions)
                Path(surface, mission.Name);
        }
    }

    /// <summary>
    /// Returning the object lets creation and placement happen in one expression.
    /// </summary>
    static GameObject Place(GameObject obj, float x, float y, float z)
    {
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>
    /// The prefab itself stays active, and the inactive holder keeps it out of the active
    /// hierarchy.
    /// </summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        var prefab = new GameObject(name, components);
        prefab.transform.SetParent(assets, false);
        return prefab;
    }

    /// <summary>The object at an "A/B" path under parent, made with these components where it is missing.</summary>
    static GameObject Path(Transform parent, string path, params Type[] components)
    {
        // Each segment is looked up only among the direct children of the current parent. The
        // components go only on segments created here, and an existing segment is used as it is,
        // without them.
        foreach (var part in path.Split('/'))
        {
            var child = parent.Find(part);
            if (child == null)
            {
                child = new GameObject(part, components).transform;
                child.SetParent(parent, false);
            }
            // Whether found or created, the segment becomes the parent for the next one, so the
            // last segment's object is returned.
            parent = child;
        }
        return parent.gameObject;
    }

    static GameObject Ui(Transform parent, string path)
    {
        return Path(parent, path, typeof(RectTransform));
    }

    static Text Label(Transform parent, string path)
    {
        // This adds a new Text on every call, even when the object at the path already existed.
        return Ui(parent, path).AddComponent<Text>();
    }

    /// <summary>A panel with its children; those whose name ends in "Text" hold a Text.</summary>
    static GameObject Panel(Transform parent, string name, bool active, params string[] children)
    {
        // The panel is made active, its children are built, and only then is it set to the
        // requested state. Building children never depends on the panel being inactive.
        var panel = Ui(parent, name);
        foreach (var path in children)
            if (path.EndsWith("Text"))
                Label(panel.transform, path);
            else
                Ui(panel.transform, path);
        panel.SetActive(active);
        return panel;
    }
}
