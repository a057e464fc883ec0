/*
 * Builds a stacked rocket out of prefab fuel-tank pieces at startup and then drives it every
 * frame. Start looks up the camera, game controller, player and star field, may stop early to gate
 * a mission, and otherwise calls one of four builders chosen by the player's rocket name. Each
 * builder reads a mission level from GetLevel and stacks pieces as children in order: a base,
 * stage-one items, a stage-one top, stage-two items, a stage-two top and a capsule. It links the
 * pieces by NextFuelTank names and pulls the camera back to fit the height. Update handles
 * altitude messages, star field placement and axis locking, while FixedUpdate applies sideways
 * touch-pad steering.
 */
using AssemblyCSharp;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Needs a Rigidbody on the same object and scene objects named "Main Camera",
/// "GameControllerScripts" and "StarField"; Start finds these by name and later code uses the
/// results without null checks.
/// </summary>
public class RocketController : MonoBehaviour
{
    /// <summary>
    /// Scales the touch-pad x direction into a position change for each physics step in
    /// FixedUpdate.
    /// </summary>
    private float speed = 0.2f;
    private float tilt = 3;

    public GameObject Stage1Base;
    public GameObject[] Stage1Items;
    public GameObject Stage1Top;

    public GameObject[] Stage2Items;
    public GameObject Stage2Top;

    public GameObject RocketCapsule;

    public GameObject MoonStage1Base;
    public GameObject[] MoonStage1Items;
    public GameObject MoonStage1Top;

    public GameObject[] MoonStage2Items;
    public GameObject MoonStage2Top;

    public GameObject MoonRocketCapsule;


    public GameObject MarsStage1Base;
    public GameObject[] MarsStage1Items;
    public GameObject MarsStage1Top;

    public GameObject[] MarsStage2Items;
    public GameObject MarsStage2Top;

    public GameObject MarsRocketCapsule;

    public GameObject Rocket1Stage1Base;
    public GameObject[] Rocket1Stage1Items;
    public GameObject Rocket1Stage1Top;

    public GameObject[] Rocket1Stage2Items;
    public GameObject Rocket1Stage2Top;

    public GameObject Rocket1Capsule;

    public AudioClip RocketEngine;
    public AudioClip RocketExplosion;
    public AudioClip FuelTankClip;
    public AudioClip RocketLaunchClip;

    /// <summary>
    /// Name of the piece the NextFuelTank chain starts from; each builder sets it to the base
    /// instance, and the Moon, Mars and Rocket1 builders can switch it to one specially named
    /// stage-one item.
    /// </summary>
    public string ActiveRocketFuelTank;

    public GameObject SmokeParticle;
    public SimpleTouchPad touchPad;

    private Rigidbody rigidBody;
    private GameObject mainCamera;
    private GameControllerScript gameControllerScript;
    private Player player;

    private GameObject starField;

    /// <summary>
    /// Messages already shown during this flight; Update checks this list so each altitude message
    /// appears only once.
    /// </summary>
    private List<MessageTypes> messages = new List<MessageTypes>();
    private CameraController cameraController;

    // Use this for initialization
    void Start ()
    {
        // Order matters here: player, camera and cameraController must be set before the
        // early-exit branches and the builders, which all use them.
        mainCamera = GameObject.Find("Main Camera");
        rigidBody = GetComponent<Rigidbody>();
        // The player comes from the game controller, so the rocket name, level and mission lists
        // read below are that saved player's data.
        gameControllerScript = GameObject.Find("GameControllerScripts").GetComponent<GameControllerScript>();
        player = gameControllerScript.GetPlayer();
        starField = GameObject.Find("StarField");
        if (gameControllerScript.MissionName == "Moon")
        {
            // For the Moon mission the star field starts 3900 units above the rocket and 1600
            // units further along z.
            starField.transform.position = transform.position + new Vector3(0, 3900, 1600);
        }
        
        cameraController = mainCamera.GetComponent<CameraController>();

        // A player with no saved rocket gets the Earth rocket and its capsule path, saved at once
        // so later loads see the same choice.
        if(string.IsNullOrEmpty(player.Rocket))
        {
            player.Rocket = "EarthRocket";
            player.RocketCapsule = "Rocket/RocketCapsule(Clone)";
            this.gameControllerScript.SavePlayer(player);
        }

        // The Mars and FreeRun branches can each end Start early in two cases; no rocket pieces
        // are built then, but Update and FixedUpdate still run.
        if(gameControllerScript.MissionName == "Mars")
        {
            // Reads the player's MoonMissions list: if any entry is New or InProgress, the camera
            // goes to a fixed spot, crew objects are hidden and Start returns.
            var newMars = player.MoonMissions.Exists(m => m.Status == MissionStatus.New || m.Status == MissionStatus.InProgress);
            if(newMars)
            {
                mainCamera.transform.position = new Vector3(0, 120, -240);
                // Offset is recomputed from the new camera position so the camera controller keeps
                // this distance from the rocket.
                this.cameraController.Offset = transform.position - mainCamera.transform.position;
                // Every object tagged Crew is deactivated, so none shows on this screen.
                var crewItems = GameObject.FindGameObjectsWithTag("Crew");
                foreach (var item in crewItems)
                {
                    item.SetActive(false);
                }
                return;
            }
            //Check for Level
           
            if(player.Level < 8)
            {
                // Below level 8 the Mars mission shows a localized message and hides the crew
                // instead of building a rocket.
                StartCoroutine(this.gameControllerScript.ShowMessage(LocalizationText.GetText("9LevelIsRequierd"), Color.white));
                var crewItems = GameObject.FindGameObjectsWithTag("Crew");
                foreach (var item in crewItems)
                {
                    item.SetActive(false);
                }
                return;
            }
        }

        if (gameControllerScript.MissionName == "FreeRun")
        {
            // FreeRun uses the same gate against the MarsMissions list, with a farther camera
            // position and a level floor of 16.
            var newMars = player.MarsMissions.Exists(m => m.Status == MissionStatus.New || m.Status == MissionStatus.InProgress);
            if (newMars)
            {
                mainCamera.transform.position = new Vector3(0, 160, -320);
                this.cameraController.Offset = transform.position - mainCamera.transform.position;
                var crewItems = GameObject.FindGameObjectsWithTag("Crew");
                foreach (var item in crewItems)
                {
                    item.SetActive(false);
                }
                return;
            }
            //Check for Level
            if ( player.Level < 16)
            {
                StartCoroutine(this.gameControllerScript.ShowMessage(LocalizationText.GetText("16LevelIsRequierd"), Color.white));
                var crewItems = GameObject.FindGameObjectsWithTag("Crew");
                foreach (var item in crewItems)
                {
                    item.SetActive(false);
                }
                return;
            }
        }

        // A rocket name outside these four leaves the rocket unbuilt, with no error.
        if (this.player.Rocket == "EarthRocket")
        {
            EarthRocket();
        }
        else if (this.player.Rocket == "MoonRocket")
        {
            MoonRocket();
        }
        else if (this.player.Rocket == "MarsRocket")
        {
            MarsRocket();
        }
        else if (this.player.Rocket == "Rocket1")
        {
            Rocket1();
        }
    }

    // Update is called once per frame
    void Update () {
	    // Rotation is reset to identity every frame, so physics or collisions never leave the
	    // rocket tilted.
	    transform.rotation = Quaternion.identity ;
        //Activate skybox when high
	    if (transform.position.y > 700 && !starField.activeSelf)
	    {
	        // On the first frame above 700, y becomes twice the rocket's y plus 2000, and z
	        // becomes the rocket's z plus the star field's own z; at y 701 and both z at 0, the
	        // star field lands at y 3402.
	        starField.SetActive(true);
	        starField.transform.position = transform.position + new Vector3(0, transform.position.y + 2000, starField.transform.position.z);
	    }else if(starField.activeSelf)
	    {
	        // Once the star field is active, this branch pins its y 1000 above the rocket on every
	        // later frame, even if the rocket falls back below 700. On the frame after activation
	        // it therefore jumps from its first spot to 1000 above.
	        starField.transform.position = new Vector3(starField.transform.position.x, transform.position.y + 1000, starField.transform.position.z);
	    }

	    // The 700 and 1600 thresholds each raise a one-time message tracked in the messages list;
	    // crossing a threshold again does not repeat it.
	    if (transform.position.y > 700)
        {
            if (!messages.Exists(m => m == MessageTypes.LeaveEarth))
            {
                messages.Add(MessageTypes.LeaveEarth);
                StartCoroutine(this.gameControllerScript.ShowMessage(LocalizationText.GetText("WeAreLeavingEarthAtmosphere"), Color.white));
            }
        }

        if (transform.position.y > 1600)
        {
            if (!messages.Exists(m => m == MessageTypes.EarhtIsBeatifull))
            {
                messages.Add(MessageTypes.EarhtIsBeatifull);
                StartCoroutine(this.gameControllerScript.ShowMessage(LocalizationText.GetText("EarthIsSoBeatifull"), Color.white));
            }
        }

        if (gameControllerScript.MissionName == "Mars")
        {
            // The Mars message uses the controller's PlanetDistance as its altitude threshold
            // rather than a fixed number.
            if (transform.position.y > gameControllerScript.PlanetDistance)
            {
                if (!messages.Exists(m => m == MessageTypes.MarsRedPlanet))
                {
                    messages.Add(MessageTypes.MarsRedPlanet);
                    StartCoroutine(this.gameControllerScript.ShowMessage(LocalizationText.GetText("MarsRedPlanet"), Color.white));
                }
            }
        }

        // Without free control the rocket stays on the vertical axis. x and z are forced to 0 and
        // only vertical velocity is kept, which also undoes any sideways move that FixedUpdate
        // made before this frame.
        if (!gameControllerScript.IsFreeControl)
        {
            transform.position = new Vector3(0, transform.position.y, 0);
            rigidBody.velocity = new Vector3(0, rigidBody.velocity.y, 0);
        }
    }

    /// <summary>
    /// Moves the body's position directly rather than applying force. Each step adds touch-pad x
    /// times 0.2, so a direction of 1 moves 0.2 units, and the result is then clamped to x between
    /// -10 and 10.
    /// </summary>
    void FixedUpdate()
    {
        if (touchPad.isUsingTouchPad)
        {
            var acceleration = new Vector3(touchPad.GetDirection().x, 0, 0) * speed;
            rigidBody.position += acceleration;
            // Keeps the star field's x at 0 so steering never shifts it sideways.
            starField.transform.position = new Vector3(0, starField.transform.position.y, starField.transform.position.z);
            rigidBody.position = new Vector3(Mathf.Clamp(rigidBody.position.x, -10, 10), rigidBody.position.y, rigidBody.position.z);
        }
    }

    /// <summary>
    /// Stacks the Earth rocket. offset is the y where the next piece goes and ends as the stack
    /// height used for the capsule and the camera. With a base Height of 4, the base sits at y 1
    /// and offset becomes 4.5.
    /// </summary>
    void EarthRocket()
    {
        var level = GetLevel();
        float offset = 0;
        int random = -1;
        var time = 0;
        var baseItem = Instantiate(this.Stage1Base, new Vector3(0, 0, 0), Quaternion.identity);
        var baseFuelTank = baseItem.GetComponent<RocketFuelTankController>();
        baseItem.transform.parent = this.gameObject.transform;
        baseItem.transform.position = new Vector3(0,(offset + 1),0);
        // Instantiate gives the instance name a (Clone) suffix, while the NextFuelTank values set
        // below are prefab names.
        this.ActiveRocketFuelTank = baseItem.name;
        offset += (baseFuelTank.Height + 0.5f);
        var numberOfStage1 = 0;
        time += 10;
        // Stage-one item count by level: 1 and 2 give 1, 3 and 4 give 2, 5 and 6 give 3, 7 and
        // above give 4. A level of 0 or below gives none, so the base links straight to Stage1Top.
        if(level >0  && level< 3)
        {
            numberOfStage1 = 1;
        }
        else if(level > 2  && level < 5)
        {
            numberOfStage1 = 2;
        }
        else if(level>4  && level < 7)
        {
            numberOfStage1 = 3;
        }
        else if( level > 6)
        {
            numberOfStage1 = 4;
        }
        // nextItem becomes the base's NextFuelTank: the first stage-one item's name when items are
        // stacked, otherwise Stage1Top.
        var nextItem = Stage1Top.name;

        if (numberOfStage1 > 0)
        {
            for (int i = 0; i < numberOfStage1; i++)
            {
                if (random < 0)
                {
                    random = UnityEngine.Random.Range(0, numberOfStage1);
                }
                // The index always ends equal to i, so items come from Stage1Items in array order,
                // and the array must hold at least as many entries as the count.
                random = i;
                var item = Stage1Items[random];
                if (i == 0)
                    nextItem = item.name;
                var go = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
                var fuelTank = go.GetComponent<RocketFuelTankController>();
                go.transform.parent = this.gameObject.transform;
                // Each item goes at the current offset, then offset rises by half its Height minus
                // 1.15, so items overlap. For example, offset 4.5 and Height 6 place the item at
                // 4.5 and leave offset at 6.35.
                go.transform.position = new Vector3(0, (offset), 0);
                offset += (fuelTank.Height / 2);
                offset -= 1.15f;
                // Each item links to the next array entry's prefab name and the last one links to
                // Stage1Top, giving the chain base, items in order, then the top.
                if (i < numberOfStage1 - 1)
                {
                    random += 1;
                    fuelTank.NextFuelTank = Stage1Items[random].name;
                }
                else
                    fuelTank.NextFuelTank = Stage1Top.name;
                time += 10;
            }
        }

        // Adds 1.15 back before the top is placed; with no items, this puts the top 1.15 above the
        // offset left by the base.
        offset += 1.15f;
        baseFuelTank.NextFuelTank = nextItem;
        var stage1Top = Instantiate(Stage1Top, new Vector3(0, 0, 0), Quaternion.identity);
        var stage1TopFuelTank = stage1Top.GetComponent<RocketFuelTankController>();
        stage1Top.transform.parent = this.gameObject.transform;
        stage1Top.transform.position = new Vector3(0, (offset), 0);
        offset += (stage1TopFuelTank.Height / 2);
        time += 10;
        numberOfStage1 = 0;
        // Stage-two count trails stage one by a level: 2 and 3 give 1, 4 and 5 give 2, 6 and 7
        // give 3, 8 and above give 4. Level 3, for example, gives two stage-one items and one
        // stage-two item.
        if (level > 1 && level < 4)
            numberOfStage1 = 1;
        else if (level > 3 && level < 6)
            numberOfStage1 = 2;
        else if (level > 5 && level < 8)
            numberOfStage1 = 3;
        else if (level > 7)
            numberOfStage1 = 4;
        nextItem = Stage2Top.name;
        if (level > 0 )
        {
            for (int i = 0; i < numberOfStage1; i++)
            {
                if (random < 0)
                {
                    random = UnityEngine.Random.Range(0, numberOfStage1);
                }
                random = i;
                var item = this.Stage2Items[random];
                if (i == 0)
                    nextItem = item.name;
                // Each stage-two item is lowered by 1 before placement so it overlaps the piece
                // below.
                offset--;
                var go = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
                var fuelTank = go.GetComponent<RocketFuelTankController>();
                go.transform.parent = this.gameObject.transform;
                go.transform.position = new Vector3(0, (offset), 0);
                offset += (fuelTank.Height / 2);
                if (i < numberOfStage1 - 1)
                {
                    random += 1;
                    fuelTank.NextFuelTank = Stage2Items[random].name;
                }
                else
                    fuelTank.NextFuelTank = Stage2Top.name;
                time += 10;
            }
        }

        // Links the stage-one top to the first stage-two item, or to Stage2Top when none were
        // stacked, which completes the chain up to the last tank.
        stage1TopFuelTank.NextFuelTank = nextItem;
        var stage2Top = Instantiate(Stage2Top, new Vector3(0, 0, 0), Quaternion.identity);
        var stage2TopFuelTank = stage2Top.GetComponent<RocketFuelTankController>();
        stage2Top.transform.parent = this.gameObject.transform;
        stage2Top.transform.position = new Vector3(0, (offset), 0);
        offset += (stage2TopFuelTank.Height / 2);
        time += 10;
        
        // capsuleHeight is an int, so capsuleHeight / 2 uses integer division: 15 gives 7, not
        // 7.5.
        var capsuleHeight = 15;

        offset += (capsuleHeight / 2);
        var capsule = Instantiate(this.RocketCapsule, new Vector3(0, (offset), 0), Quaternion.identity);
        capsule.transform.parent = this.gameObject.transform;
        time += 10;

        // The camera rises by half the stack height and moves back by the full height; a 40-unit
        // stack lifts it 20 and moves it 40 further along negative z. Offset is then recomputed so
        // the controller keeps this framing.
        var oldPosition = this.mainCamera.transform.position;
        this.mainCamera.transform.position =
            new Vector3(oldPosition.x, oldPosition.y + offset / 2, oldPosition.z - offset);
        this.cameraController.Offset = transform.position - mainCamera.transform.position;
    }

    /// <summary>
    /// Stacks like EarthRocket but with the Moon prefabs. Stage-one items do not overlap by 1.15,
    /// stage-two items are not lowered, and the capsule step adds 2. One named stage-one item can
    /// also take over as the starting tank.
    /// </summary>
    void MoonRocket()
    {
        var level = GetLevel();
        float offset = 0;
        int random = -1;
        var time = 0;
        var baseItem = Instantiate(this.MoonStage1Base, new Vector3(0, 0, 0), Quaternion.identity);
        var baseFuelTank = baseItem.GetComponent<RocketFuelTankController>();
        baseItem.transform.parent = this.gameObject.transform;
        baseItem.transform.position = new Vector3(0, (offset + 1), 0);
        this.ActiveRocketFuelTank = baseItem.name;
        offset += (baseFuelTank.Height + 0.5f);
        var numberOfStage1 = 0;
        time += 10;
        if (level > 0 && level < 3)
        {
            numberOfStage1 = 1;
        }
        else if (level > 2 && level < 5)
        {
            numberOfStage1 = 2;
        }
        else if (level > 4 && level < 7)
        {
            numberOfStage1 = 3;
        }
        else if (level > 6)
        {
            numberOfStage1 = 4;
        }
        // Stage-one items here never set nextItem from the first item, so the base links to
        // MoonStage1Top unless the named item below changes it.
        var nextItem = MoonStage1Top.name;

        if (numberOfStage1 > 0)
        {
            for (int i = 0; i < numberOfStage1; i++)
            {
                if (random < 0)
                {
                    random = UnityEngine.Random.Range(0, numberOfStage1);
                }
                random = i;
                var item = MoonStage1Items[random];
                var go = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
                var fuelTank = go.GetComponent<RocketFuelTankController>();
                go.transform.parent = this.gameObject.transform;
                // A piece with Height 0 is placed at y 0 instead of at offset and adds nothing to
                // offset.
                go.transform.position = new Vector3(0, (fuelTank.Height == 0 ? 0 : offset), 0);
                offset += (fuelTank.Height / 2);
                if (i < numberOfStage1 - 1)
                {
                    random += 1;
                    fuelTank.NextFuelTank = MoonStage1Items[random].name;
                }
                else
                    fuelTank.NextFuelTank = MoonStage1Top.name;

                // When this prefab is stacked it becomes the starting tank and links back to the
                // base. The base then links to MoonStage1Items[1], or to the top when only one
                // item is stacked, giving the order: named item, base, the remaining items, top.
                if (item.name == "Moon_Stage_1_0_RL")
                {
                    ActiveRocketFuelTank = go.name;
                    fuelTank.NextFuelTank = MoonStage1Base.name;
                    if (numberOfStage1 == 1)
                        nextItem = MoonStage1Top.name;
                    else
                        nextItem = MoonStage1Items[1].name;
                }
                time += 10;
            }
        }

        // Set after the loop so that a change by the named item above reaches the base.
        baseFuelTank.NextFuelTank = nextItem;
        var stage1Top = Instantiate(MoonStage1Top, new Vector3(0, 0, 0), Quaternion.identity);
        var stage1TopFuelTank = stage1Top.GetComponent<RocketFuelTankController>();
        stage1Top.transform.parent = this.gameObject.transform;
        stage1Top.transform.position = new Vector3(0, (offset), 0);
        offset += (stage1TopFuelTank.Height / 2);
        time += 10;
        numberOfStage1 = 0;
        if (level > 1 && level < 4)
            numberOfStage1 = 1;
        else if (level > 3 && level < 6)
            numberOfStage1 = 2;
        else if (level > 5 && level < 8)
            numberOfStage1 = 3;
        else if (level > 7)
            numberOfStage1 = 4;
        nextItem = MoonStage2Top.name;
        if (level > 0)
        {
            for (int i = 0; i < numberOfStage1; i++)
            {
                if (random < 0)
                {
                    random = UnityEngine.Random.Range(0, numberOfStage1);
                }
                random = i;
                var item = this.MoonStage2Items[random];
                if (i == 0)
                    nextItem = item.name;
                var go = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
                var fuelTank = go.GetComponent<RocketFuelTankController>();
                go.transform.parent = this.gameObject.transform;
                go.transform.position = new Vector3(0, (offset), 0);
                offset += (fuelTank.Height / 2);
                if (i < numberOfStage1 - 1)
                {
                    random += 1;
                    fuelTank.NextFuelTank = MoonStage2Items[random].name;
                }
                else
                    fuelTank.NextFuelTank = this.MoonStage2Top.name;
                time += 10;
            }
        }

        // Links the stage-one top to the first stage-two item, or to MoonStage2Top when the level
        // gives none.
        stage1TopFuelTank.NextFuelTank = nextItem;
        var stage2Top = Instantiate(MoonStage2Top, new Vector3(0, 0, 0), Quaternion.identity);
        var stage2TopFuelTank = stage2Top.GetComponent<RocketFuelTankController>();
        stage2Top.transform.parent = this.gameObject.transform;
        stage2Top.transform.position = new Vector3(0, (offset), 0);
        offset += (stage2TopFuelTank.Height / 2);
        time += 10;

        //capsule
        var capsuleHeight = 5;

        // In integer arithmetic 5 / 2 adds 2.
        offset += (capsuleHeight / 2);
        var capsule = Instantiate(this.MoonRocketCapsule, new Vector3(0, (offset), 0), Quaternion.identity);
        capsule.transform.parent = this.gameObject.transform;
        time += 10;

        // Applies the same camera framing as EarthRocket, using this stack's height.
        var oldPosition = this.mainCamera.transform.position;
        this.mainCamera.transform.position =
            new Vector3(oldPosition.x, oldPosition.y + offset / 2, oldPosition.z - offset);
        this.cameraController.Offset = transform.position - mainCamera.transform.position;
    }

    /// <summary>
    /// Stacks like MoonRocket but with the Mars prefabs. Stage one can hold up to five items, and
    /// pieces with a non-positive Height are placed by their own value instead of at offset.
    /// </summary>
    void MarsRocket()
    {
        var level = GetLevel();
        float offset = 0;
        int random = -1;
        var time = 0;
        var baseItem = Instantiate(this.MarsStage1Base, new Vector3(0, 0, 0), Quaternion.identity);
        var baseFuelTank = baseItem.GetComponent<RocketFuelTankController>();
        baseItem.transform.parent = this.gameObject.transform;
        baseItem.transform.position = new Vector3(0, (offset + 1), 0);
        this.ActiveRocketFuelTank = baseItem.name;
        offset += (baseFuelTank.Height + 0.5f);
        var numberOfStage1 = 0;
        time += 10;
        // Stage-one count: 1 and 2 give 1, 3 and 4 give 2, 5 and 6 give 3, 7 and 8 give 4, 9 and
        // above give 5, so MarsStage1Items needs five entries at high levels.
        if (level > 0 && level < 3)
        {
            numberOfStage1 = 1;
        }
        else if (level > 2 && level < 5)
        {
            numberOfStage1 = 2;
        }
        else if (level > 4 && level < 7)
        {
            numberOfStage1 = 3;
        }
        else if (level > 6  && level < 9)
        {
            numberOfStage1 = 4;
        }
        else if (level > 8)
        {
            numberOfStage1 = 5;
        }   
        var nextItem = MarsStage1Top.name;

        if (numberOfStage1 > 0)
        {
            for (int i = 0; i < numberOfStage1; i++)
            {
                if (random < 0)
                {
                    random = UnityEngine.Random.Range(0, numberOfStage1);
                }
                random = i;
                var item = MarsStage1Items[random];
                var go = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
                var fuelTank = go.GetComponent<RocketFuelTankController>();
                go.transform.parent = this.gameObject.transform;
                // A piece with Height 0 or less is placed at y equal to minus its Height, so
                // Height -3 puts it at 3, and offset does not move; a positive Height follows the
                // usual half-height step.
                go.transform.position = new Vector3(0, (fuelTank.Height <= 0 ? -fuelTank.Height : offset), 0);
                offset += ((fuelTank.Height > 0 ? fuelTank.Height : 0) / 2);
                if (i < numberOfStage1 - 1)
                {
                    random += 1;
                    fuelTank.NextFuelTank = MarsStage1Items[random].name;
                }
                else
                    fuelTank.NextFuelTank = MarsStage1Top.name;

                // Same takeover as in the Moon builder: this item starts the chain and links to
                // the base, and the base links to MarsStage1Items[1] or to the top.
                if (item.name == "Mars_Stage_1_0_RL")
                {
                    ActiveRocketFuelTank = go.name;
                    fuelTank.NextFuelTank = MarsStage1Base.name;
                    if (numberOfStage1 == 1)
                        nextItem = MarsStage1Top.name;
                    else
                        nextItem = MarsStage1Items[1].name;
                }
                time += 10;
            }
        }

        baseFuelTank.NextFuelTank = nextItem;
        var stage1Top = Instantiate(MarsStage1Top, new Vector3(0, 0, 0), Quaternion.identity);
        var stage1TopFuelTank = stage1Top.GetComponent<RocketFuelTankController>();
        stage1Top.transform.parent = this.gameObject.transform;
        stage1Top.transform.position = new Vector3(0, (offset), 0);
        offset += (stage1TopFuelTank.Height / 2);
        time += 10;
        numberOfStage1 = 0;
        // Stage two still tops out at four items here, even though stage one reaches five.
        if (level > 1 && level < 4)
            numberOfStage1 = 1;
        else if (level > 3 && level < 6)
            numberOfStage1 = 2;
        else if (level > 5 && level < 8)
            numberOfStage1 = 3;
        else if (level > 7)
            numberOfStage1 = 4;
        nextItem = MarsStage2Top.name;
        if (level > 0)
        {
            for (int i = 0; i < numberOfStage1; i++)
            {
                if (random < 0)
                {
                    random = UnityEngine.Random.Range(0, numberOfStage1);
                }
                random = i;
                var item = this.MarsStage2Items[random];
                if (i == 0)
                    nextItem = item.name;
                var go = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
                var fuelTank = go.GetComponent<RocketFuelTankController>();
                go.transform.parent = this.gameObject.transform;
                go.transform.position = new Vector3(0, (offset), 0);
                offset += (fuelTank.Height / 2);
                if (i < numberOfStage1 - 1)
                {
                    random += 1;
                    fuelTank.NextFuelTank = MarsStage2Items[random].name;
                }
                else
                    fuelTank.NextFuelTank = this.MarsStage2Top.name;
                time += 10;
            }
        }

        // Completes the chain from the stage-one top to the stage-two pieces.
        stage1TopFuelTank.NextFuelTank = nextItem;
        var stage2Top = Instantiate(MarsStage2Top, new Vector3(0, 0, 0), Quaternion.identity);
        var stage2TopFuelTank = stage2Top.GetComponent<RocketFuelTankController>();
        stage2Top.transform.parent = this.gameObject.transform;
        stage2Top.transform.position = new Vector3(0, (offset), 0);
        offset += (stage2TopFuelTank.Height / 2);
        time += 10;

        //capsule
        var capsuleHeight = 5;

        offset += (capsuleHeight / 2);
        var capsule = Instantiate(this.MarsRocketCapsule, new Vector3(0, (offset), 0), Quaternion.identity);
        capsule.transform.parent = this.gameObject.transform;
        time += 10;

        // The camera is pushed back using the final offset, as in the other builders.
        var oldPosition = this.mainCamera.transform.position;
        this.mainCamera.transform.position =
            new Vector3(oldPosition.x, oldPosition.y + offset / 2, oldPosition.z - offset);
        this.cameraController.Offset = transform.position - mainCamera.transform.position;
    }

    /// <summary>
    /// Matches MarsRocket step for step, with the Rocket1 prefabs and its own named starting item.
    /// </summary>
    void Rocket1()
    {
        var level = GetLevel();
        float offset = 0;
        int random = -1;
        var time = 0;
        var baseItem = Instantiate(this.Rocket1Stage1Base, new Vector3(0, 0, 0), Quaternion.identity);
        var baseFuelTank = baseItem.GetComponent<RocketFuelTankController>();
        baseItem.transform.parent = this.gameObject.transform;
        baseItem.transform.position = new Vector3(0, (offset + 1), 0);
        this.ActiveRocketFuelTank = baseItem.name;
        offset += (baseFuelTank.Height + 0.5f);
        var numberOfStage1 = 0;
        time += 10;
        if (level > 0 && level < 3)
        {
            numberOfStage1 = 1;
        }
        else if (level > 2 && level < 5)
        {
            numberOfStage1 = 2;
        }
        else if (level > 4 && level < 7)
        {
            numberOfStage1 = 3;
        }
        else if (level > 6  && level < 9)
        {
            numberOfStage1 = 4;
        }
        else if (level > 8)
        {
            numberOfStage1 = 5;
        }
        var nextItem = Rocket1Stage1Top.name;

        if (numberOfStage1 > 0)
        {
            for (int i = 0; i < numberOfStage1; i++)
            {
                if (random < 0)
                {
                    random = UnityEngine.Random.Range(0, numberOfStage1);
                }
                random = i;
                var item = Rocket1Stage1Items[random];
                var go = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
                var fuelTank = go.GetComponent<RocketFuelTankController>();
                go.transform.parent = this.gameObject.transform;
                // Uses the same placement rule as MarsRocket: a non-positive Height sets y to
                // minus that Height and leaves offset unchanged.
                go.transform.position = new Vector3(0, (fuelTank.Height <= 0 ? -fuelTank.Height : offset), 0);
                offset += ((fuelTank.Height >0 ? fuelTank.Height : 0) / 2);
                if (i < numberOfStage1 - 1)
                {
                    random += 1;
                    fuelTank.NextFuelTank = Rocket1Stage1Items[random].name;
                }
                else
                    fuelTank.NextFuelTank = Rocket1Stage1Top.name;

                // When this prefab is stacked it becomes the starting tank, links to the base, and
                // the base links to Rocket1Stage1Items[1] or to the top.
                if (item.name == "Rocket_1_0_RL")
                {
                    ActiveRocketFuelTank = go.name;
                    fuelTank.NextFuelTank = Rocket1Stage1Base.name;
                    if (numberOfStage1 == 1)
                        nextItem = Rocket1Stage1Top.name;
                    else
                        nextItem = Rocket1Stage1Items[1].name;
                }
                time += 10;
            }
        }

        baseFuelTank.NextFuelTank = nextItem;
        var stage1Top = Instantiate(Rocket1Stage1Top, new Vector3(0, 0, 0), Quaternion.identity);
        var stage1TopFuelTank = stage1Top.GetComponent<RocketFuelTankController>();
        stage1Top.transform.parent = this.gameObject.transform;
        stage1Top.transform.position = new Vector3(0, (offset), 0);
        offset += (stage1TopFuelTank.Height / 2);
        time += 10;
        numberOfStage1 = 0;
        if (level > 1 && level < 4)
            numberOfStage1 = 1;
        else if (level > 3 && level < 6)
            numberOfStage1 = 2;
        else if (level > 5 && level < 8)
            numberOfStage1 = 3;
        else if (level > 7)
            numberOfStage1 = 4;
        nextItem = Rocket1Stage2Top.name;
        if (level > 0)
        {
            for (int i = 0; i < numberOfStage1; i++)
            {
                if (random < 0)
                {
                    random = UnityEngine.Random.Range(0, numberOfStage1);
                }
                random = i;
                var item = this.Rocket1Stage2Items[random];
                if (i == 0)
                    nextItem = item.name;
                var go = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
                var fuelTank = go.GetComponent<RocketFuelTankController>();
                go.transform.parent = this.gameObject.transform;
                go.transform.position = new Vector3(0, (offset), 0);
                offset += (fuelTank.Height / 2);
                if (i < numberOfStage1 - 1)
                {
                    random += 1;
                    fuelTank.NextFuelTank = Rocket1Stage2Items[random].name;
                }
                else
                    fuelTank.NextFuelTank = this.Rocket1Stage2Top.name;
                time += 10;
            }
        }

        // The stage-one top links to the first stage-two item or to Rocket1Stage2Top.
        stage1TopFuelTank.NextFuelTank = nextItem;
        var stage2Top = Instantiate(Rocket1Stage2Top, new Vector3(0, 0, 0), Quaternion.identity);
        var stage2TopFuelTank = stage2Top.GetComponent<RocketFuelTankController>();
        stage2Top.transform.parent = this.gameObject.transform;
        stage2Top.transform.position = new Vector3(0, (offset), 0);
        offset += (stage2TopFuelTank.Height / 2);
        time += 10;

        //capsule
        var capsuleHeight = 5;

        offset += (capsuleHeight / 2);
        var capsule = Instantiate(this.Rocket1Capsule, new Vector3(0, (offset), 0), Quaternion.identity);
        capsule.transform.parent = this.gameObject.transform;
        time += 10;

        var oldPosition = this.mainCamera.transform.position;
        this.mainCamera.transform.position =
            new Vector3(oldPosition.x, oldPosition.y + offset / 2, oldPosition.z - offset);
        this.cameraController.Offset = transform.position - mainCamera.transform.position;
    }

    /// <summary>
    /// Turns the player's overall level into a level within the current mission: Moon uses it
    /// unchanged, Mars subtracts 8 and FreeRun subtracts 16, so level 11 on Mars gives 3. All three
    /// rocket branches compute the same value. Any other rocket or mission name gives 0, and the
    /// builders then stack no stage items.
    /// </summary>
    private int GetLevel()
    {
        int level = 0;

        if (player.Rocket == "EarthRocket")
        {
            if (gameControllerScript.MissionName == "Moon")
            {
                level = player.Level;
            }
            else if (gameControllerScript.MissionName == "Mars")
            {
                level = player.Level - 8;
            }
            else if (gameControllerScript.MissionName == "FreeRun")
            {
                // FreeRun is gated at level 16 in Start, so a built rocket here starts from
                // mission level 0 at player level 16.
                level = player.Level - 16;
            }
        }
        if (player.Rocket == "MoonRocket")
        {
            if (gameControllerScript.MissionName == "Moon")
            {
                level = player.Level;
            }
            else if (gameControllerScript.MissionName == "Mars")
            {
                level = player.Level - 8;
            }
            else if (gameControllerScript.MissionName == "FreeRun")
            {
                level = player.Level - 16;
            }
        }
        if (player.Rocket == "MarsRocket" || player.Rocket == "Rocket1")
        {
            if (gameControllerScript.MissionName == "Moon")
            {
                level = player.Level;
            }
            else if (gameControllerScript.MissionName == "Mars")
            {
                level = player.Level - 8;
            }
            else if (gameControllerScript.MissionName == "FreeRun")
            {
                level = player.Level - 16;
            }
        }

        return level;
    }
}
