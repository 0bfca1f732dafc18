/*
 * Flies the craft in space once enableInteraction is on. The mouse pitches and yaws it, and the
 * forward axis sets a smoothed speed, which eases to zero when a sphere cast along the travel
 * direction finds something within 9 units. JumpStart hands control over gradually: for one
 * second, rotation is pulled toward a heading tilted 40 degrees up and speed toward 2, then the
 * player's input takes over fully.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cowmets;
using Utils;
namespace Cowmets
{
	public class SpaceMotion : MonoBehaviour
	{
		Transform transform;
		public float maxSpeed;
		public float rotationSpeed;
		float forwardSpeed;
		float radius;
		Rigidbody rigidbody;
		int layerMask;
		//enables interaction
		public bool enableInteraction;
		float alphaControl;
		Vector3 autoControl = Values.zero;
		float smoothValue = 5;
		void Awake ()
		{
			transform = GetComponent<Transform> ();
			radius = GetComponent<SphereCollider> ().radius;
			rigidbody = GetComponent<Rigidbody> ();

			// The mask covers every layer except Cowmets, so the obstacle cast never brakes for
			// cowmets.
			layerMask = ~(1 << LayerMask.NameToLayer ("Cowmets"));
		}

		// Update is called once per frame
		void Update ()
		{
			if (!enableInteraction) {
				return;
			}

			var r = (transform.forward * InteractionManager.axisValue.z).normalized;

			Ray ray = new Ray (transform.position - r * 0.5f, r);

			RaycastHit hit;

			// Braking is skipped during the first half of the jump start, while alphaControl is
			// still above 0.5.
			if (alphaControl <= 0.5f && Physics.SphereCast (ray, radius * 1.5f, out hit, 20, layerMask) && hit.distance < 9f ) {
				forwardSpeed = Mathf.Lerp (forwardSpeed, 0f, Time.deltaTime * 10f);

			} else {
				forwardSpeed = Mathf.Lerp (forwardSpeed, Mathf.Lerp (InteractionManager.axisValue.z, 2, alphaControl), Time.deltaTime * smoothValue);

			}


			Quaternion destQ = Quaternion.AngleAxis (InteractionManager.mouseDelta.y * rotationSpeed, -transform.right) * Quaternion.AngleAxis (InteractionManager.mouseDelta.x * rotationSpeed, transform.up) * transform.rotation;


			transform.rotation = Quaternion.Lerp (destQ, Quaternion.LookRotation (autoControl, transform.up), alphaControl);
			transform.position += transform.forward * forwardSpeed * maxSpeed * Time.deltaTime;
		}

		public void JumpStart ()
		{
			if (!enableInteraction) {
				enableInteraction = true;
				StartCoroutine (JumpStartAnim ());
			}
		}

		IEnumerator JumpStartAnim ()
		{
			float alpha = 0;
			var startVector = transform.forward;

			var endVector = Quaternion.AngleAxis (40, -transform.right) * transform.forward;

			while (alpha < 1) {
				alpha = Mathf.Clamp01 (alpha + Time.deltaTime / 1f);
				autoControl = Vector3.Lerp (startVector, endVector, alpha);
				alphaControl = 1 - alpha;
				yield return null;
			}
		}
	}
}
