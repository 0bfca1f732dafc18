/*
 * Turns this object each frame, in the editor too, to face the target. When no target is set, the
 * object is left as it is.
 */
using UnityEngine;

namespace Utils
{
	[ExecuteInEditMode]
	public class RotateTowards : MonoBehaviour
	{
		Transform transform;
		public Transform target;

		void Update ()
		{
			if (!transform) {
				transform = GetComponent<Transform> ();
			}

			if (target) {
				transform.rotation = Quaternion.LookRotation (target.position - transform.position);
			}
		}
	}
}
