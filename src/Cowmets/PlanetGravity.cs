/*
 * Keeps an object upright on a Planet. Each frame it turns the object's up toward the outward
 * normal from the planet centre while keeping its heading. Each physics step, it pushes the object
 * along the normal last computed in Update by the planet's gravity value, which is negative by
 * default and therefore points inward. With grounded set, the editor also snaps the object onto
 * the surface.
 */
using UnityEngine;
using Utils;

namespace Cowmets
{
	[ExecuteInEditMode]
	public class PlanetGravity : MonoBehaviour
	{
	
		[HideInInspector]
		Transform transform;
		public Planet planet;
		Rigidbody rigidbody;
		public bool grounded;
		[HideInInspector]
		public Vector3 normal;
		[HideInInspector]
		public Vector3 forward;
		void Awake ()
		{
			rigidbody = GetComponent<Rigidbody> ();
			transform = GetComponent<Transform> ();
		}
		
		void Update ()
		{
			if (!transform) {
				rigidbody = GetComponent<Rigidbody> ();
				transform = GetComponent<Transform> ();
			}
		
			if (grounded && !Application.isPlaying) {
				PlaceOnGround ();
			}
		
			if (planet) {
				normal = (transform.position - planet.transform.position).normalized;
				forward = Vector3.ProjectOnPlane (transform.forward, normal).normalized;
				transform.rotation = Quaternion.LookRotation (forward, normal);
			}
		}

		void PlaceOnGround ()
		{
			if (!transform) {
				transform = GetComponent<Transform> ();
			}

			if (planet) {

				Vector3 _normal = (transform.position - planet.transform.position).normalized;
				transform.position = planet.transform.position + _normal * planet.Radius;
			}
		}
	
		public void AddGravity ()
		{
			if (rigidbody && planet != null) { 
				rigidbody.AddForce (normal * planet.gravity, ForceMode.Acceleration);
			} 
		}
	
		void FixedUpdate ()
		{
			AddGravity ();
		}
	}
}
