/*
 * Spins the object about its local Y axis every frame.
 */
using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
	[AddComponentMenu("")]
	public class ActRotatorExample : MonoBehaviour
	{
		[Range(1, 100)]
		public float speed = 5;

		void Update() 
		{ 
			// Scaling by deltaTime makes speed degrees per second, independent of frame rate.
			transform.Rotate(0, speed * Time.deltaTime, 0);
		}
	}
}
