/*
 * Drives one rocket stage. While IsActive is set, each physics step pushes the parent rocket
 * upward, burns fuel and updates the fill images; when fuel runs out, the game ends and the tank
 * drops itself. DropTank detaches the stage as its own rigidbody and passes control to the next
 * tank, found under "Rocket/" by NextFuelTank. With no next tank, it either explodes the capsule
 * or releases it for free control. Start must run first because it caches the rocket, camera and
 * controller references that the other methods use. Manual drops award coins and move the camera,
 * flame and trail up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RocketFuelTankController : MonoBehaviour
{
    /// <summary>
    /// Remaining fuel, lowered by 0.5 each physics step while active. Start copies its starting
    /// value as the full amount for the fill ratio and the bonus thresholds.
    /// </summary>
    public float FuelCapacity;
    public bool IsActive;
    GameObject rocket;
    Rigidbody rocketRigidBody;
    float originalFuelCapacity;
    RocketController rocketController;
    GameControllerScript gameControllerScript;
    GameObject mainCamera;
    public Image powerImage;
    public Image powerImage2;
    /// <summary>
    /// Stage height. When positive, a manual drop uses it to shift the camera offset, flame and
    /// trail; the exact value 12.85 selects its own camera formula.
    /// </summary>
    public float Height;
    /// <summary>
    /// Base name of the next stage. "(Clone)" is appended to it before searching under Rocket.
    /// </summary>
    public string NextFuelTank;
    /// <summary>
    /// Prefabs spawned at this tank's position when the last tank empties.
    /// </summary>
    public List<GameObject> Explosions;
    float OrginanFuelCapacity;
    Transform particle;
    CameraController cameraController;
    AssemblyCSharp.Player player;
    AudioSource audioSource;

    // Use this for initialization
    void Start ()
    {
        particle = transform.Find("RocketPartical");
        mainCamera = GameObject.Find("Main Camera");
        cameraController = mainCamera.GetComponent<CameraController>();
        // The tank must be a child of the rocket, since the rigidbody and RocketController are
        // taken from its parent.
        rocket = transform.parent.gameObject;
        rocketRigidBody = transform.parent.GetComponent<Rigidbody>();
        rocketController = transform.parent.GetComponent<RocketController>();
        audioSource = rocket.GetComponent<AudioSource>();
        gameControllerScript = GameObject.Find("GameControllerScripts").GetComponent<GameControllerScript>();
        player = gameControllerScript.GetPlayer();
        // Taken before any burning, so the fill ratio starts at 1.
        originalFuelCapacity = FuelCapacity;

        // The flame stays hidden until this tank becomes active.
        if (particle != null)
        {
            particle.gameObject.SetActive(false);
        }
    }

    void Update ()
    {

    }

    void FixedUpdate()
    {
        if (IsActive)
        {

            if (particle != null)
            {
                particle.gameObject.SetActive(true);
            }
            // Only the active tank pushes, with a force of 20 on the whole rocket each physics
            // step.
            rocketRigidBody.AddForce(Vector3.up * 20);
            // For example, a capacity of 100 lasts 200 physics steps.
            FuelCapacity-= 0.5f;
            // For example, 75 left of 100 gives a fill of 0.75.
            powerImage.fillAmount = FuelCapacity / originalFuelCapacity;
            if (powerImage2 != null)
            {
                powerImage2.fillAmount = powerImage.fillAmount;
            }

            // Both flags are set before DropTank, so the capsule branch takes the explosion path
            // and the next tank is handed zero fuel.
            if (FuelCapacity <= 0)
            {
                gameControllerScript.IsGameOver = true;                
                gameControllerScript.IsRocketExploded = true;
                DropTank(true);
            }

        }
    }

    public void DropTank(bool isFuelEmpty)
    {
        // Cleared first so FixedUpdate stops burning this tank.
        IsActive = false;
        transform.parent = null;
        Rigidbody rigidBody = gameObject.AddComponent<Rigidbody>();
        // A manual drop keeps 80% of the rocket's velocity so the tank falls behind; an empty tank
        // starts at rest.
        rigidBody.velocity = (isFuelEmpty == false ?  rocketRigidBody.velocity * 0.8f : Vector3.zero );
        IsActive = false;

        // left,right
        if (name.Contains("_RL"))
        {
            // Tanks whose name contains "_RL" split into Left and Right halves, each pushed
            // sideways with force 200 and spun randomly. The canvas is hidden, and the tank body
            // itself gets no spin.
            Transform left =  transform.Find("Left");
            Transform right = transform.Find("Right");
            Transform canvas = transform.Find("Canvas");
            canvas.gameObject.SetActive(false);
            left.parent = right.parent = null;
            Rigidbody rigidBodyLeft = left.gameObject.AddComponent<Rigidbody>();
            rigidBodyLeft.velocity = rocketRigidBody.velocity * 0.8f;
            rigidBodyLeft.angularVelocity = Random.insideUnitSphere * 0.7f;
            rigidBodyLeft.AddForce(Vector3.left * 200f);

            Rigidbody rigidBodyRight = right.gameObject.AddComponent<Rigidbody>();
            rigidBodyRight.velocity = rocketRigidBody.velocity * 0.8f;
            rigidBodyRight.angularVelocity = Random.insideUnitSphere * 0.7f;
            rigidBodyRight.AddForce(Vector3.right * 200f);
        }
        else
        {
            rigidBody.angularVelocity = Random.insideUnitSphere * 0.7f;
        }

        string objectName = NextFuelTank + "(Clone)";
        GameObject newFuelTank = GameObject.Find("Rocket/" + objectName);
        GameObject partical = GameObject.Find("Rocket/RocketPartical");
        GameObject rocketTrail = GameObject.Find("Rocket/RocketTrail");
        // Stays zero when there is no next tank; it feeds the camera shift below.
        Vector3 distance = new Vector3();
        if (newFuelTank != null)
        {
            RocketFuelTankController tankController = newFuelTank.GetComponent<RocketFuelTankController>();
            tankController.IsActive = true;
            // After an empty drop, the next tank gets zero fuel. Its next FixedUpdate takes it to
            // -0.5 and drops it too, cascading stage by stage until the capsule is reached with
            // IsRocketExploded set.
            tankController.FuelCapacity = isFuelEmpty == true ? 0 : tankController.FuelCapacity;
            rocketController.ActiveRocketFuelTank = newFuelTank.name;
            // The gap between this tank and the next, used to move the camera.
            distance = transform.position -  tankController.transform.position;
        }
        else
        {
            // No next tank means this was the last stage, so control passes to the player's
            // capsule.
            string capsuleName = player.RocketCapsule;
            GameObject capsule = GameObject.Find(capsuleName);
            // Fuel ran out: the capsule falls free at 80% of the rocket's velocity, a warning is
            // shown, and explosions and sound follow.
            if (gameControllerScript.IsRocketExploded)
            {
                capsule.transform.parent = null;
                Rigidbody rigidBodyCapsule = capsule.AddComponent<Rigidbody>();
                rigidBodyCapsule.velocity = rocketRigidBody.velocity * 0.8f;

                StartCoroutine(gameControllerScript.ShowMessage(LocalizationText.GetText("HoustonWeHaveAProblem"), Color.white));

                if (Explosions != null)
                {
                    foreach (GameObject explosion in Explosions)
                    {
                        Instantiate(explosion, transform.position, Quaternion.identity);
                    }
                }

                if (player.Effect  && audioSource != null)
                {
                    audioSource.clip = rocketController.RocketExplosion;
                    audioSource.transform.parent = null;
                    audioSource.loop = false;
                    audioSource.Play();                    
                }
            }
            else
            {
                // Successful separation: the camera moves by the distance to the capsule minus 2.5
                // on z, and the movement zone and free control are turned on.
                Vector3 distanceToCapsule = transform.position - capsule.transform.position;
                Vector3 diffDistance = new Vector3(0, 0f, 2.5f);
                Vector3 totalOffset = distanceToCapsule - diffDistance;
                cameraController.Offset += totalOffset;
                gameControllerScript.MovementZone.gameObject.SetActive(true);
                gameControllerScript.IsFreeControl = true;

                StartCoroutine(gameControllerScript.ShowMessage(LocalizationText.GetText("FreeControl"), Color.white));

                // The capsule shell halves fall away at 99% of the rocket's velocity, pushed apart
                // sideways.
                Transform leftPart = capsule.transform.Find("Capsule/CapsuleLeft");
                Transform rightPart = capsule.transform.Find("Capsule/CapsuleRight");
                leftPart.parent = rightPart.parent = null;
                rightPart.gameObject.AddComponent<Rigidbody>();
                leftPart.gameObject.AddComponent<Rigidbody>();
                leftPart.gameObject.GetComponent<Rigidbody>().velocity = rocketRigidBody.velocity * 0.99f;
                rightPart.gameObject.GetComponent<Rigidbody>().velocity = rocketRigidBody.velocity * 0.99f;
                leftPart.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.left * 200f);
                rightPart.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.right * 200f);

                Transform rocketPartical = capsule.transform.Find("RocketPartical");
                rocketPartical.gameObject.SetActive(true);
            }

            // The rocket's main flame goes off, and the trail is detached so it stays behind.
            if (partical != null)
            {
                partical.SetActive(false);
            }

            if (rocketTrail != null)
            {
                rocketTrail.transform.parent = null;
            }
        }


        // An exploded tank that is not split gets its own copy of the trail as a child.
        if (gameControllerScript.IsRocketExploded == true && name.Contains("_RL") == false && rocketTrail != null)
        {
            GameObject rocketTrailExplosion = Instantiate(rocketTrail, transform.position, Quaternion.identity);
            rocketTrailExplosion.transform.parent = transform;
        }

        if (particle != null)
        {
            particle.gameObject.SetActive(false);
        }

        // Only manual drops earn sound, wasted-fuel tracking and coins.
        if (isFuelEmpty == false)
        {
            if (player.Effect && audioSource != null)
            {
                // The clip plays from a new source on the dropped tank itself.
                AudioSource auSource = gameObject.AddComponent<AudioSource>();
                auSource.clip = rocketController.FuelTankClip;
                auSource.loop = false;
                auSource.Play();
            }

            gameControllerScript.WastedFuel += FuelCapacity;
            // Ratings are set against the starting fuel. With a start of 200: under 10 is Perfect
            // (75), under 20 Awesome (50), under 40 Great (25), otherwise Good (10). Each amount
            // is multiplied by Level + 1, so Perfect at level 2 pays 225.
            if (FuelCapacity < (originalFuelCapacity / 100) * 5)
            {
                gameControllerScript.CoinCollected += 75 * (player.Level + 1);
                gameControllerScript.CoinCollectedByTankDrop += 75 * (player.Level + 1);
                gameControllerScript.TankDropStatus = AssemblyCSharp.TankDropStatus.Perfect;
            }
            else if (FuelCapacity < (originalFuelCapacity / 100) * 10)
            {
                gameControllerScript.TankDropStatus = AssemblyCSharp.TankDropStatus.Awesome;
                gameControllerScript.CoinCollected += 50 * (player.Level + 1);
                gameControllerScript.CoinCollectedByTankDrop += 50 * (player.Level + 1);
            }
            else if (FuelCapacity < (originalFuelCapacity / 100) * 20)
            {
                gameControllerScript.TankDropStatus = AssemblyCSharp.TankDropStatus.Great;
                gameControllerScript.CoinCollected += 25 * (player.Level + 1);
                gameControllerScript.CoinCollectedByTankDrop += 25 * (player.Level + 1);
            }
            else
            {
                gameControllerScript.TankDropStatus = AssemblyCSharp.TankDropStatus.Good;
                gameControllerScript.CoinCollected += 10 * (player.Level + 1);
                gameControllerScript.CoinCollectedByTankDrop += 10 * (player.Level + 1);
            }

            Vector3 cameraPosition = mainCamera.transform.position;
            Vector3 diff = Vector3.zero;
            if (Height > 0)
            {
                // 12.85 uses Height + 0.5 + distance.y. Names containing Stage_1 use half the
                // height minus 1.15, and others half minus 1; for example, height 4 gives 1.
                diff = new Vector3(0, 0, Height == 12.85f ? Height + 0.5f + distance.y  : (name.Contains("Stage_1") ? (Height / 2) - 1.15f : (Height / 2) - 1f));
                // Half the gap to the next tank, less the z correction, is added to the camera
                // offset.
                Vector3 totalOffsetSeparated = distance / 2 - diff;
                cameraController.Offset += totalOffsetSeparated;
            }            

            // The flame moves up by this tank's full height, the trail by half.
            if (Height > 0)
            {
                if (partical != null)
                {
                    partical.transform.position = new Vector3(partical.transform.position.x, partical.transform.position.y + Height, partical.transform.position.z);
                }

                if (rocketTrail != null)
                {
                    rocketTrail.transform.position = new Vector3(rocketTrail.transform.position.x, rocketTrail.transform.position.y + (Height / 2), rocketTrail.transform.position.z);
                }
            }            
        }
    }

    /// <summary>
    /// Moves the camera offset toward the rocket in 0.4 steps per frame on y and z until both
    /// amounts are used. For example, y=1 and z=0.4 takes three frames, with z shifted only in the
    /// first.
    /// </summary>
    IEnumerator Transition(float y, float z)
    {
        float dist = 0.4f;
        while (z > 0 || y > 0)
        {
            Vector3 camPos = mainCamera.transform.position;
            cameraController.Offset = rocket.transform.position - new Vector3(camPos.x, camPos.y + (y > 0 ? dist : 0), camPos.z + (z > 0 ? dist : 0));
            z -= dist;
            y -= dist;

            yield return new WaitForEndOfFrame();

            // The loop condition is checked before each frame, so this break stops the loop as
            // soon as both amounts are used.
            if (y <= 0 && z <= 0) break;
        }
    }
}
