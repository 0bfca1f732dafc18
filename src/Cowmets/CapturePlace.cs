/*
 * Holds a captured target. Set marks it captured, stops the mount and starts the fence sequence.
 * Update then keeps this object on the target and eases the Horsemet toward horsemetPlace until
 * Reset clears the target.
 */
using UnityEngine;

namespace Cowmets {
	public class CapturePlace : MonoBehaviour {

		public static CapturePlace instance;
		Transform transform;
		Cowmet target;

		public Transform horsemetPlace;

		void Awake() {
			instance = this;
			transform = GetComponent<Transform>();
		}


		void Update() {
			if (target) {
				transform.position = target.transform.position;
				transform.rotation = target.transform.rotation;
				// Lerping by deltaTime·2 closes a fixed share of the gap each frame, which gives
				// an exponential ease.
				Horsemet.instance.transform.position = Vector3.Lerp(Horsemet.instance.transform.position, horsemetPlace.position, Time.deltaTime * 2.0f);
				Horsemet.instance.transform.rotation = Quaternion.Lerp(Horsemet.instance.transform.rotation, horsemetPlace.rotation, Time.deltaTime * 2.0f);
			}
		}

		public void Set(Cowmet cowmet) {
			this.target = cowmet;
			cowmet.ChangeStatus(Cowmet.Status.captured);
			Horsemet.instance.Stop();

			FenceManager.instance.ConfineAnimation(cowmet);
		}

		public void Reset() {
			target = null;
		}
	}
}
