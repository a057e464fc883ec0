using UnityEngine;

/// <summary>
/// Keeps the camera at Offset from the rocket. RocketController sets Offset after it builds the
/// rocket and the fuel tanks shift it when they drop.
/// </summary>
public class CameraController : MonoBehaviour
{
	public Vector3 Offset;
	private GameObject rocket;

	// Use this for initialization
	void Start ()
	{
		rocket = GameObject.Find("Rocket");
		// Keeps the framing the scene starts with until RocketController sets its own.
		Offset = rocket.transform.position - transform.position;
	}

	// Runs after the rocket has moved in this frame.
	void LateUpdate ()
	{
		transform.position = rocket.transform.position - Offset;
	}
}
