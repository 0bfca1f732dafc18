/*
 * Moves the walking player. Update yaws the body about its own up axis from the mouse, eases the
 * move input toward the stick value, and jumps when a short sphere cast finds ground. FixedUpdate
 * then replaces all sideways velocity with that move input.
 */
using UnityEngine;
using Cowmets;
using Utils;

namespace Cowmets
{
	public class Motion : MonoBehaviour
	{
	
		Rigidbody rigidbody;
		Transform transform;
		public float maxSpeed;
		public float rotationSpeed;
		Vector3 motionSpeed;
		public float jumpForce;

		bool grounded;

		float smoothValue = 5;

		/// <summary>
		/// While disabled this reports grounded, so the player counts as standing when outside
		/// walking control.
		/// </summary>
		public bool  Grounded {
			get {
				if (!enabled) {
					return true;
				}

				return grounded;
			}
			set {
				grounded = value;
			}
		}
		void Awake ()
		{
			rigidbody = GetComponent<Rigidbody> ();
			transform = GetComponent<Transform> ();
		}

		// Update is called once per frame
		void Update ()
		{
			motionSpeed = Vector3.Lerp (motionSpeed, InteractionManager.axisValue, Time.deltaTime * smoothValue);
			transform.rotation = Quaternion.AngleAxis (InteractionManager.mouseDelta.x * rotationSpeed, transform.up) * transform.rotation;

			Ray ray = new Ray (this.transform.position + transform.up, -transform.up * 1.1f);
			Grounded = Physics.SphereCast (ray, 0.3f, 1.1f);

			if (Grounded && InteractionManager.jump) {
				rigidbody.AddForce (transform.up * jumpForce);
			}
		}
		void FixedUpdate ()
		{
			// Keeping only the part along up preserves jumps and gravity but discards sideways
			// drift, so movement stops as soon as input returns to zero.
			Vector3 v = Vector3.Project (rigidbody.velocity, transform.up);
			rigidbody.velocity = v;

			rigidbody.AddForce (transform.rotation * motionSpeed * maxSpeed, ForceMode.VelocityChange);
		}


		public void Init ()
		{
			motionSpeed = Values.zero;
		}
	}
}
