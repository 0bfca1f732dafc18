/*
 * A spherical planet whose surface radius comes from the globe's sphere collider. In the editor
 * only, every child except the globe is snapped onto that surface, stood upright along the outward
 * direction and kept on its heading.
 */
using UnityEngine;

namespace Cowmets
{
	[ExecuteInEditMode]
	public class Planet : MonoBehaviour
	{
		SphereCollider sphereCollider;
		[HideInInspector]
		public Transform _transform;
		public Transform[] childObjects;
		public Transform globe;
		public float gravity = -9.81f;

		public float Radius {
			get {
				if (!sphereCollider) {
					sphereCollider = globe.GetComponent<SphereCollider> ();
				}
				// Only the x scale is read: a collider radius of 0.5 on a globe scaled to 20 gives
				// 10.
				return sphereCollider.radius * globe.localScale.x;
			}
		}

		public Transform transform {
			get {
				if (!_transform) {
					_transform = GetComponent<Transform> ();
				}

				return _transform;
			}
		}

		void Awake ()
		{
			_transform = GetComponent<Transform> ();
		}

		void Update ()
		{
			if (!Application.isPlaying) {
				childObjects = GetComponentsInChildren<Transform> ();

				for (int i = 0; i < childObjects.Length; i++) {
					if (childObjects [i] != globe) {
						Vector3 direction = (childObjects [i].position - _transform.transform.position).normalized;

						Vector3 forward = Vector3.ProjectOnPlane (childObjects [i].forward, direction).normalized;

						childObjects [i].position = _transform.transform.position + direction * Radius;
						childObjects [i].rotation = Quaternion.LookRotation (forward, direction);
					}
				}
			}
		}
	}
}
