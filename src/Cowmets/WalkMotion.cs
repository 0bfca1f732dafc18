using UnityEngine;

namespace Cowmets
{
	/// <summary>
	/// Drives the player model's animator.
	/// </summary>
	public class WalkMotion : MonoBehaviour
	{
		public static WalkMotion instance;
		Animator animator;

		void Awake ()
		{
			instance = this;
			animator = GetComponent<Animator> ();
		}

		public void SetTrigger (string name)
		{
			animator.SetTrigger (name);
		}

		public void SetBool (string name, bool value)
		{
			animator.SetBool (name, value);
		}

		/// <summary>
		/// Takes the model back to walking after a ride.
		/// </summary>
		public void Reset ()
		{
			animator.SetBool ("Point", false);
			animator.SetTrigger ("Reset");
		}
	}
}
