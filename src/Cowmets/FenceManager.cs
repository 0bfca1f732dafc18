/*
 * Hands out fence slots and runs the sequence that follows a capture. GetFreePlace pops slots from
 * the end of places. ConfineAnimation waits four seconds and scores the catch. It then puts the
 * player, the mount and the caught creature at their spots and grounds the creature. After 2.5
 * more seconds it gives control back and ends the game at six catches.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Cowmets {
	public class FenceManager : MonoBehaviour {
		
		public static FenceManager instance;
		public List<Transform> places = new List<Transform>();
		public Transform playerSpot;
		public Transform cowmetSpot;
		public Transform horsemetSpot;
		public CameraPlace viewcam;
		public CameraPlace playerCam;
		public int cowNumber = 0;

		void Awake() {
			instance = this;
		}

		public Transform GetFreePlace() {
			if (places != null && places.Count > 0) {
				Transform t = places[places.Count - 1];
				places.Remove(t);
				return t;
			}
			return null;
		}

		public void ConfineAnimation(Cowmet cowmet) {
			StartCoroutine(ConfineAnimationAnim(cowmet));
		}

		private IEnumerator ConfineAnimationAnim(Cowmet cowmet) {
			yield return new WaitForSeconds(4.0f);
			// The score is (difficulty + 1) * 525, truncated: 525 at difficulty 0, 698 at 0.33 and
			// 1050 at 1.
			ScoreManager.instance.Add((int)((cowmet.boid.difficulty + 1.0f) * 525), 0.0f);
			cowNumber = cowNumber + 1;
			// This loop turns every child to a random rotation, and that includes creatures
			// parented here by earlier captures.
			for(int i = 0; i < transform.childCount; i++) {
				Transform randomTr = transform.GetChild(i).GetComponent<Transform>();
				randomTr.rotation = Quaternion.LookRotation(UnityEngine.Random.insideUnitSphere);
			}
			CapturePlace.instance.Reset();
			LaserBeam.instance.target = null;
			CameraManager.instance.SetCamera(viewcam, true);

			Horsemet.instance.Deactivate();
			Horsemet.instance.transform.position = horsemetSpot.position;
			Horsemet.instance.transform.rotation = horsemetSpot.rotation;

			Player.instance.transform.position = playerSpot.position;
			Player.instance.transform.rotation = playerSpot.rotation;
			WalkMotion.instance.Reset();

			cowmet.transform.position = cowmetSpot.position;
			cowmet.transform.rotation = cowmetSpot.rotation;
			cowmet.transform.parent = transform;
			GameMenu.instance.ShowRarity(cowmet.grade);
			// The creature is grounded after it moves to cowmetSpot; it claims a fence place here,
			// and its FixedUpdate then walks it there.
			cowmet.ChangeStatus(Cowmet.Status.grounded);
			MusicManager.instance.SetNormal(true);

			yield return new WaitForSeconds(2.5f);
			Player.instance.EnablePlayerControl();
			ShootManager.instance.hooked = false;
			CameraManager.instance.SetCamera(playerCam);
			GameMenu.instance.HideRarity();
			if (cowNumber >= 6) {
				CowmetsMenuManager.instance.Endgame();
			}
		}
	}
}
