/*
 * Holds the player singleton and switches between physics-driven walking and an inert state. It
 * toggles the gravity and movement components, the Rigidbody's kinematic flag and the player
 * camera anchor together.
 */
using UnityEngine;
using Cowmets;
using Utils;

namespace Cowmets
{
	public class Player : MonoBehaviour {

		public static Player instance;

		[HideInInspector]
		public Transform transform;
		PlanetGravity planetGravity;
		Motion motion;
		Rigidbody rigidbody;

		public CameraPlace cameraPlace;

		void Awake ()
		{
			instance = this;
			transform = GetComponent<Transform>();
			planetGravity = GetComponent<PlanetGravity>();
			motion = GetComponent<Motion>();
			rigidbody = GetComponent<Rigidbody> ();
		}



		public void DisablePlayerControl ()
		{
			planetGravity.enabled = false;
			motion.enabled = false;
			rigidbody.isKinematic = true;
			cameraPlace.gameObject.SetActive(false);
		}

		public void EnablePlayerControl ()
		{
			planetGravity.enabled = true;
			motion.enabled = true;
			// Clears leftover move input, so walking does not resume at its old speed.
			motion.Init ();
			rigidbody.isKinematic = false;
			cameraPlace.gameObject.SetActive(true);
		}
	}
}
