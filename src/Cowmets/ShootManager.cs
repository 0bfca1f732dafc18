/*
 * Handles aiming and hooking. While Fire2 is held and nothing is hooked, it opens the crosshair,
 * blends the follow camera in, and sphere-casts from the main camera against the Cowmets layer;
 * Fire1 hooks whatever is hit. Hooking starts the beam, the chase music and sounds, and Release
 * undoes them and marks the cowmet scared. While a cowmet is hooked, its remaining resistance sets
 * the beam color, and the space buoy fades opposite to the camera blend.
 */
using UnityEngine;
using Cowmets;
using Utils;


namespace Cowmets
{
	public class ShootManager : MonoBehaviour
	{
		public static ShootManager instance;
		public FollowCam followCam;
		Horsemet horsemet;
		public bool enableInteraction;
		public Animator crossAnimator;
		public Material crossMat;
		Transform mainCamera;
		bool aiming;

		float maxShootDistance = 100;
		public bool hooked;

		int layerMask;
		public LaserBeam laserBeam;
		Cowmet pickedCowmet;

		public SpaceBoui spaceBuoi;
		public AudioSource shoot, beam, aim, lost;

		public Animator chaseLabel;

		public Gradient gradient;

		void Awake ()
		{
			instance = this;
			horsemet = GetComponent<Horsemet> ();
			mainCamera = Camera.main.GetComponent<Transform> ();
			// Bit mask for the Cowmets layer alone, so the aim cast ignores everything else.
			layerMask = 1 << LayerMask.NameToLayer ("Cowmets");
		}

		public void Release ()
		{
			if (pickedCowmet) {
				laserBeam.SetTarget (null);
				pickedCowmet.ChangeStatus (Cowmet.Status.scared);
				hooked = false;
				MusicManager.instance.SetNormal (true);
				lost.Play ();
			}
		}
		// Update is called once per frame
		void Update ()
		{
			if (!enableInteraction) {
				return;
			}

			if (hooked && pickedCowmet) {
				
				// Resistance as a fraction of the maximum picks the gradient color. Below a
				// quarter, the beam flickers with a Perlin noise alpha between 0 and 0.5.
				float perc = pickedCowmet.boid.resistance / Boid.maxResistance;
				Color c = gradient.Evaluate (perc);
				if (perc < 0.25f) {
					c.a = Mathf.Lerp (0f,0.5f,Mathf.PerlinNoise(Time.time*5,0));
				}
				laserBeam.SetColor (c);
			}
			if (InteractionManager.fire2 && !hooked) {
				if (!aiming) {
					aiming = true;
					crossAnimator.SetBool ("IsOpen", true);
					WalkMotion.instance.SetBool ("Point", true);
					aim.Play ();
				}

				followCam.alpha += Time.deltaTime / 0.4f;


				Ray cameraRay = new Ray (mainCamera.position, mainCamera.forward);
				RaycastHit hit;
				if (Physics.SphereCast (cameraRay, 1, out hit, maxShootDistance, layerMask)) {
					crossMat.SetColor ("_TintColor", Color.green);
					if (InteractionManager.fire1Down) {
						pickedCowmet = hit.transform.GetComponent<Cowmet> ();
						laserBeam.SetTarget (pickedCowmet.center);
						pickedCowmet.ChangeStatus (Cowmet.Status.hooked);
						hooked = true;
						shoot.Stop ();
						shoot.Play ();
						if (FenceManager.instance.cowNumber == 0) {
							chaseLabel.SetTrigger ("Chase");
						}
						MusicManager.instance.SetNormal (false);
					}
				} else {
					crossMat.SetColor ("_TintColor", Color.red);
				}

			} else {
				if (aiming) {
					aiming = false;
					crossAnimator.SetBool ("IsOpen", false);
					if (!hooked) {
						WalkMotion.instance.SetBool ("Point", false);
					}
				}
				// The camera blend drops back over 0.4 s normally, but over 2 s while a cowmet
				// stays hooked.
				followCam.alpha -= Time.deltaTime / (hooked? 2f : 0.4f);
			}
			if (spaceBuoi) {
				spaceBuoi.alpha = 1 - followCam.alpha;
			}
		}


	}
}
