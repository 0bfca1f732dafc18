/*
 * Reads Unity input once per frame into static fields that gameplay code reads, and zeroes all of
 * them while allowInteraction is off, so readers need not check the flag themselves. It also
 * reapplies the current cursor mode every frame and owns the sensitivity slider along with its
 * PlayerPrefs copy. In FixedUpdate it picks the nearest registered interactable in front of the
 * player, and a Fire1 press in Update activates that one object.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;
using UnityEngine.UI;


namespace Cowmets
{
	public class InteractionManager : MonoBehaviour
	{
		//allows the input
		public static bool allowInteraction;

		//effective values for other classes
		public static Vector2 mouseDelta;
		public static Vector3 axisValue;
		public static bool jump, fire1Down, fire1, fire1Up, fire2Down, fire2, fire2Up;

		//modes
		public enum CursorMode{WorldInteraction, UIInteraction};
		/// <summary>
		/// Mode last set through SetCursorMode. Update reapplies it every frame, so the lock and
		/// visibility state is enforced continuously.
		/// </summary>
		CursorMode actualMode;

		//stuff
		public Slider slider;
		float mouseSensitivity;
		InteractableObject nearestInteractableObject;
		public List<InteractableObject> interactableObjects = new List<InteractableObject> ();
		public static InteractionManager instance = null;
		float maxInteractionDistance = 6f;
		float maxInteractionAngle = 100f;
		// Use this for initialization
		void Awake ()
		{
			allowInteraction = false;
			instance = this;
			// The default of 0.5 gives a mouse multiplier of 2.125, through the 0.25 to 4 lerp in
			// Update.
			mouseSensitivity = PlayerPrefs.GetFloat ("MouseSensitivity", 0.5f);

			slider.value = mouseSensitivity;
		}

		// Use this for initialization
		void Start ()
		{
			SetCursorMode (CursorMode.UIInteraction);
		}

		/// <summary>
		/// This method is static but writes through instance, so it needs this component's Awake to
		/// have run first.
		/// </summary>
		public static void SetCursorMode (CursorMode mode)
		{
			instance.actualMode = mode;
			switch (mode) {
			case CursorMode.WorldInteraction:
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
				break; 
			case CursorMode.UIInteraction:
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
				break; 
			}
		}

		public void SaveSensitivity ()
		{
			PlayerPrefs.SetFloat ("MouseSensitivity", mouseSensitivity);
			PlayerPrefs.Save ();
		}
		// Update is called once per frame
		void Update ()
		{

			mouseSensitivity = slider.value;

			SetCursorMode (actualMode);
			if (allowInteraction) {
				// At 60 fps the lerp factor is 15/60 = 0.25, so mouseDelta closes a quarter of the
				// gap to the scaled raw mouse movement each frame, which smooths it.
				mouseDelta = Vector2.Lerp (mouseDelta, ((Values.right * Input.GetAxis ("Mouse X") + Values.up * Input.GetAxis ("Mouse Y"))) * Mathf.Lerp (0.25f, 4, mouseSensitivity), Time.deltaTime * 15);

				axisValue = Values.forward * Input.GetAxis ("Vertical") + Values.right * Input.GetAxis ("Horizontal");

				jump = Input.GetButtonDown ("Jump");

				fire1Down = Input.GetButtonDown ("Fire1");
				fire1 = Input.GetButton ("Fire1");
				fire1Up = Input.GetButtonUp ("Fire1");

				fire2Down = Input.GetButtonDown ("Fire2");
				fire2 = Input.GetButton ("Fire2");
				fire2Up = Input.GetButtonUp ("Fire2");
			} else {
				mouseDelta = Values.zero;
				axisValue = Values.zero;
				jump = false;
				fire1Down = false;
				fire2Down = false;
				fire1 = false;
				fire2 = false;
				fire1Up = false;
				fire2Up = false;
			}

			if (allowInteraction && nearestInteractableObject != null) {
				if (fire1Down) {
					nearestInteractableObject.Activate ();
				}
			}
		}

		void FixedUpdate ()
		{
			if (allowInteraction && interactableObjects != null && interactableObjects.Count > 0 && interactableObjects [0] != null) {
				float minDistance = -1;

				nearestInteractableObject = null;

				for (int i = 0; i < interactableObjects.Count; i++) {
					float distance = Vector3.Distance (interactableObjects [i].transform.position, Player.instance.transform.position);

					float angle = Vector3.Angle (Player.instance.transform.forward, interactableObjects [i].transform.position - Player.instance.transform.position);

					// Every object's flag is cleared first, so at most the nearest one ends up
					// enabled.
					interactableObjects [i].enableInteraction = false;

					// Candidates must lie within 6 units of the player and within 100 degrees of
					// the player's forward. A minDistance of -1 means no candidate has been
					// accepted yet.
					if (angle <= maxInteractionAngle && distance <= maxInteractionDistance) {
						if ((minDistance < 0) || (distance < minDistance)) {
							minDistance = distance;
							nearestInteractableObject = interactableObjects [i];
						}
					}
				}

				if (nearestInteractableObject != null) {
					nearestInteractableObject.enableInteraction = true;
				}

			} else {
				nearestInteractableObject = null;
			}
		}

		public void AddObject (InteractableObject obj)
		{
			interactableObjects.Add (obj);
		}

	}
}
