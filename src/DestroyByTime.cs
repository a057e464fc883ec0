using UnityEngine;

/// <summary>
/// Destroys its own object a fixed number of seconds after Start, not after it was spawned.
/// </summary>
public class DestroyByTime : MonoBehaviour
{

	public float lifetime;

	// Use this for initialization
	void Start ()
	{
		Destroy (gameObject, lifetime); //Remove stuff if it's alive too long
	}
}
