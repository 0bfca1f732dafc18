/*
 * Moves the main camera between CameraPlace viewpoints, either snapping at once or easing with a
 * smoothstep over motionTime seconds. SetCamera starts each change. While no move is running,
 * LateUpdate pins the camera to the target place every frame, so the camera follows places that
 * move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Cowmets {
	public class CameraManager : MonoBehaviour {

		public static CameraManager instance;

		Transform mainCamera;
		public CameraPlace defaultPlace;
		CameraPlace targetPlace;
		CameraPlace actualPlace;

		bool inMotion;
		float motionTime = 1.0f;

		void Awake() {
			instance = this;
			mainCamera = Camera.main.transform;
			SetCamera(defaultPlace, true);
		}

		void LateUpdate() {
			if (!this.inMotion && targetPlace) {
				this.mainCamera.position = targetPlace.transform.position;
				this.mainCamera.rotation = targetPlace.transform.rotation;
			}
		}

		public float SetCamera(CameraPlace target, bool immediate = false, float motionTime = 1.0f) {
			if (target == null) {
				return 0.0f;
			}
			this.motionTime = motionTime;
			this.targetPlace = target;

			// Asking for the current place again changes nothing and leaves any running move
			// alone, though motionTime has already been overwritten.
			if (actualPlace != targetPlace) {
				StopAllCoroutines(); // Stop any previous assigned camera place
				this.inMotion = false;
				if (immediate) {
					this.mainCamera.position = targetPlace.transform.position;
					this.mainCamera.rotation = targetPlace.transform.rotation;
				} else {
					StartCoroutine(SetCameraAnim());
				}
				this.actualPlace = this.targetPlace;
			}

			// Returns the requested duration even when the switch was immediate or skipped; a null
			// target returns 0.
			return motionTime;
		}

		public void SetDefaultCamera(bool immediate = false) {
			this.SetCamera(this.defaultPlace, immediate);
		}

		private IEnumerator SetCameraAnim() {
			this.inMotion = true;
			Vector3 actualPosition = this.mainCamera.position;
			Quaternion actualRotation = this.mainCamera.rotation;
			float alpha = 0.0f;
			while(alpha < 1.0f) {
				yield return null;
				// At motionTime 1 and 60 frames per second, alpha grows by about 0.017 per frame.
				// The target's transform is read again on each step, so a moving place is tracked.
				alpha = alpha + Time.deltaTime / this.motionTime;
				if (alpha > 1.0f) {
					alpha = 1.0f;
				}
				this.mainCamera.position = Vector3.Lerp(actualPosition, this.targetPlace.transform.position, Mathf.SmoothStep(0.0f, 1.0f, alpha));
				this.mainCamera.rotation = Quaternion.Lerp(actualRotation, this.targetPlace.transform.rotation, Mathf.SmoothStep(0.0f, 1.0f, alpha));
			}
			this.inMotion = false;
		}

	}
}
