using UnityEngine;

namespace AssemblyCSharp
{
	public class TurnArround : MonoBehaviour
	{

		public int speed;

		// Update is called once per frame
		void Update ()
		{
			// speed is degrees per second around the local Y axis. A negative value turns the
			// other way.
			transform.Rotate(0, speed * Time.deltaTime, 0);
		}
	}
}
