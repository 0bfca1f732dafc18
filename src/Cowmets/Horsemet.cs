/*
 * Manages the rideable mount. Activate runs only once until Deactivate: it takes control from the
 * player, moves the camera to ridePlace and slides the player onto place along mountCurve in 0.4
 * seconds. It then starts the sounds and, after 0.2 seconds, launches SpaceMotion and enables
 * shooting. While mounted, LateUpdate keeps the player on place and sets the gallop volume from
 * the SpaceBoui speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Cowmets {
	public class Horsemet : MonoBehaviour {
		public static Horsemet instance;
		[HideInInspector]
		public Transform transform;
		private PlanetGravity planetGravity;
		public Transform place;

		public CameraPlace ridePlace;
		SpaceMotion spaceMotion;
		public SpaceBoui spaceBoui;

		bool activated;
		bool mounted;

		public Transform startPosition;
		public GameObject trails;

		public AudioSource gallopingAudioSource;
		public AudioSource nitriteAudioSource;

		public AnimationCurve mountCurve;

		public void Awake() {
			transform = GetComponent<Transform>();
			if (startPosition) {
				transform.position = startPosition.position;
				transform.rotation = startPosition.rotation;
			}
			instance = this;
			planetGravity = GetComponent<PlanetGravity>();
			spaceMotion = GetComponent<SpaceMotion>();
			
			this.mounted = false;
			this.activated = false;
		}

		public void Activate() {
			// Repeated calls do nothing until Deactivate clears the flag.
			if (!activated) {
				activated = true;
				StartCoroutine(ActivateAnim());
			}
		}

		IEnumerator ActivateAnim() {
			trails.SetActive(true);
			Player.instance.DisablePlayerControl();
			planetGravity.enabled = false;
			CameraManager.instance.SetCamera(ridePlace, false, 1.0f);
			float alpha = 0.0f;


			Vector3 startPosition = Player.instance.transform.position;
			Quaternion startRotation = Player.instance.transform.rotation;


			WalkMotion.instance.SetTrigger("Seated");
			while(alpha < 1.0f) {
				// Alpha rises by deltaTime / 0.4, so the slide takes 0.4 seconds, about 24 frames
				// at 60 per second.
				alpha = Mathf.Clamp01(alpha + Time.deltaTime / 0.4f);
				Player.instance.transform.position = Vector3.Lerp(startPosition, place.position, this.mountCurve.Evaluate(alpha));
				Player.instance.transform.rotation = Quaternion.Lerp(startRotation, place.rotation, this.mountCurve.Evaluate(alpha));
				yield return null;
			}

			this.gallopingAudioSource.Play();
			this.nitriteAudioSource.Play();

			yield return new WaitForSeconds(0.2f);
			spaceMotion.JumpStart();

			ShootManager.instance.enableInteraction = true;

			this.mounted = true;
		}

		void LateUpdate() {
			// Running in LateUpdate places the rider after the frame's Update-driven movement.
			if (mounted) {
				Player.instance.transform.position = this.place.position;
				Player.instance.transform.rotation = this.place.rotation;
				// The volume target is 0 at rest and 1 at a speed of 15 or more, and lerping by
				// deltaTime·3 avoids jumps.
				this.gallopingAudioSource.volume = Mathf.Lerp(this.gallopingAudioSource.volume, Mathf.InverseLerp(0.0f, 15.0f, this.spaceBoui.speed), Time.deltaTime * 3.0f);
			}
		}

		public void Stop() {
			// Only SpaceMotion input is disabled here; mounted and the sounds stay on until
			// Deactivate.
			spaceMotion.enableInteraction = false;
		}

		public void Deactivate() {
			this.gallopingAudioSource.Stop();
			this.mounted = false;
			this.activated = false;
			ShootManager.instance.enableInteraction = false;
			trails.SetActive(false);
		}
	}
}
