/*
 * On start, gives the attached Rigidbody a random spin whose magnitude is at most Tumble.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class RandomRotaitor : MonoBehaviour
	{
	

		public float Tumble;
		void Start()
		{
			Rigidbody rb = GetComponent<Rigidbody>();
			rb.angularVelocity = UnityEngine.Random.insideUnitSphere * Tumble;
		}
	}
}
