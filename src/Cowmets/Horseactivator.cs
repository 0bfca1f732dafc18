/*
 * Activates the Horsemet when a collider named Player enters this trigger.
 */
using UnityEngine;

namespace Cowmets {
	public class Horseactivator : MonoBehaviour {


		void OnTriggerEnter(Collider collider) {
			if (collider.name == "Player") {
				Horsemet.instance.Activate();
			}
		}

	}
}
