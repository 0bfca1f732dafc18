/*
 * Runs the intro before play and shows its own menu. The first time in a run, it changes the
 * camera and plays three timed dialogue lines with character animation, then starts the game.
 * Later calls go straight to the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Cowmets
{
	public class Spiegone : MonoBehaviour
	{
		public GameObject bob;
		Animator bobAnim;
		public Text label;
		public GameObject overLabel;
		/// <summary>
		/// This flag is static, so it survives Reload's scene reload and the dialogue plays only
		/// once per run.
		/// </summary>
		static bool spiegato = false;
		public CameraPlace viewCam;

		float waitTime = 3.5f;

		void Awake ()
		{
			bob.SetActive (true);
			overLabel.SetActive (false);
			bobAnim = bob.GetComponent<Animator> ();
		}

		public void StartSpiegone ()
		{
			CowmetsMenuManager.instance.ShowMenu (GetComponent<UIManager.Menu> ());

			if (spiegato) {
				StartGame ();
			} else {
				StartCoroutine (InitialAnim ());
			}
		}

		IEnumerator InitialAnim ()
		{
			spiegato = true;
			CameraManager.instance.SetCamera (viewCam, true, 1f);
			yield return new WaitForSeconds (1.5f);

			overLabel.SetActive (true);
			label.text = "Hey space cowboy, so you really think you can do better than me?";
			bobAnim.SetTrigger ("Next");

			yield return new WaitForSeconds (waitTime);
			label.text = string.Empty;
			yield return new WaitForSeconds (0.2f);
			label.text = "Well then, get on your horsemet, take out your lariat gun and show me what you've got!";
			bobAnim.SetTrigger ("Next");

			yield return new WaitForSeconds (waitTime * 1.8f);
			label.text = string.Empty;
			yield return new WaitForSeconds (0.2f);
			label.text = "Let's see if you can get me 6 decent cowmets!";
			bobAnim.SetTrigger ("Next");

			yield return new WaitForSeconds (waitTime);
			StartGame ();
		}

		public void StartGame ()
		{
			// Stops the dialogue coroutine, so skipping partway through cannot let it call
			// StartGame a second time later.
			StopAllCoroutines ();
			bobAnim.SetTrigger ("Reset");
			CowmetsMenuManager.instance.StartGame (false);
		}
	}
}
