/*
 * Places a third-person camera behind and above the target, also in edit mode. CalculatePosition
 * orbits a look point at a pitch set by vertical mouse movement. It pushes the distance out as the
 * target speeds up, shortens it when a sphere cast hits geometry, and can blend toward
 * overridePlace by alpha.
 */
using UnityEngine;

namespace Cowmets {
	[ExecuteInEditMode]
	public class FollowCam : MonoBehaviour {

		Transform transform;
		public Transform target;
		public float targetDistance = 6.1f;
		float safeDistance;
		public float targetAngleAlpha = 0.75f;
		public Vector2 targetAngles = new Vector2(-50, 45);
		public float lookOffset = 2.43f;
		public float lookOffsetForward = 0.25f;
		Vector3 oldTargetPosition;
		public float maxSpeed = 3.0f;
		public float speedMultiplier = 0.5f;
		float speed;

		public CameraPlace overridePlace;
		public float alpha;

		public LayerMask layerMask;

		void Awake() {
			transform = GetComponent<Transform>();
			safeDistance = targetDistance;
			oldTargetPosition = target.position;
		}

		public void CalculatePosition() {
			if (!transform) {
				transform = GetComponent<Transform>();
			}
			// Smooths the target's speed in units per second, measured from this frame's
			// displacement, at a slow rate of about one per second.
			speed = Mathf.Lerp(speed, Vector3.Distance(this.oldTargetPosition, target.position) / Time.deltaTime, Time.deltaTime * 1.0f);
			oldTargetPosition = target.position;
			// Moving the mouse up lowers this value. It stays within 0 to 1 and picks a pitch
			// between targetAngles.x and targetAngles.y; 0.75 gives 21.25 degrees.
			targetAngleAlpha = Mathf.Clamp01(targetAngleAlpha - InteractionManager.mouseDelta.y * 0.03f);
			Vector3 _Look = target.position + transform.up * lookOffset + target.forward * lookOffsetForward;
			Vector3 _Dir = Quaternion.AngleAxis(Mathf.Lerp(targetAngles.x, targetAngles.y, targetAngleAlpha), target.right) * - target.forward;
			Ray _Ray = new Ray(_Look, _Dir);
			RaycastHit _Hit;
			// At maxSpeed or faster the distance grows by the factor speedMultiplier, so 6.1
			// becomes 6.1 * 1.5 = 9.15.
			float _ClampedDistance = targetDistance * (1.0f + Mathf.InverseLerp(0.0f, maxSpeed, speed) * speedMultiplier);
			// A 0.2 sphere cast stops the camera before walls on layerMask, also when speed pushes it out.
			if (Physics.SphereCast(_Ray, 0.2f, out _Hit, _ClampedDistance, layerMask)) {
				_ClampedDistance = _Hit.distance;
			}
			// Pulls in five times faster than it backs out (rate 20 against 4), so the view
			// shortens quickly when something blocks it.
			safeDistance = Mathf.Lerp(safeDistance, _ClampedDistance, Time.deltaTime * (safeDistance < _ClampedDistance ? 4 : 20));
			// Edit mode skips smoothing and obstruction and uses targetDistance directly.
			transform.position = _Look + _Dir * (Application.isPlaying ? safeDistance : targetDistance);
			transform.rotation = Quaternion.LookRotation(-_Dir, target.up);
			
			alpha = Mathf.Clamp01(alpha);
			if (overridePlace) {
				transform.position = Vector3.Lerp(transform.position, overridePlace.transform.position, Mathf.SmoothStep(0.0f, 1.0f, alpha));
				transform.rotation = Quaternion.Lerp(transform.rotation, overridePlace.transform.rotation, Mathf.SmoothStep(0.0f, 1.0f, alpha));
			}
		}

		void Update() {
			CalculatePosition();
		}
	}
}
