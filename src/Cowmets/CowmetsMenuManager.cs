/*
 * Switches between the menu screens and the in-game state, and pairs each menu with matching
 * settings on InteractionManager. Starting or resuming the game turns world interaction on and
 * locks and hides the cursor. Ending or pausing turns interaction off and frees the cursor. Reload
 * and Pause save the mouse sensitivity first, so the slider value outlasts a scene reload.
 */
using UnityEngine;
using UIManager;
using UnityEngine.SceneManagement;
using Cowmets;

namespace Cowmets
{
	public class CowmetsMenuManager : MenuManager {

		public static CowmetsMenuManager instance;
		public Menu main, game, score, credits, reward, pause;
		public CameraPlace playerPlace;
		public GameObject presCow;
		void Awake ()
		{
			instance = this;
			// Time scale is global and survives scene loads, so it is reset here; otherwise a
			// reload started from the pause menu would keep the 0.001 scale that Pause set.
			Time.timeScale = 1;
		}


		public void StartGame ()
		{
			StartGame (true);
		}

		public void StartGame (bool instantCam = true)
		{
			ShowMenu (game);
			CameraManager.instance.SetCamera (playerPlace, instantCam, 1f);
			InteractionManager.allowInteraction = true;
			InteractionManager.SetCursorMode (InteractionManager.CursorMode.WorldInteraction);
			presCow.SetActive (false);
		}

		public void Reload ()
		{
			InteractionManager.instance.SaveSensitivity ();
			SceneManager.LoadScene (Application.loadedLevel);
		}

		public void Endgame ()
		{
			ShowMenu (score);
			InteractionManager.allowInteraction = false;
			InteractionManager.SetCursorMode (InteractionManager.CursorMode.UIInteraction);
		}

		public void Follow(){
			Application.OpenURL ("https://twitter.com/PrileTix");
		}

		public void MoreGames(){
			Application.OpenURL ("http://gamejolt.com/@PrileTix/games");

		}

		public void Exit ()
		{
			Application.Quit ();
		}


		public void Pause (bool value)
		{
			if (value) {
				ShowMenu (pause);
				InteractionManager.SetCursorMode (InteractionManager.CursorMode.UIInteraction);
				InteractionManager.allowInteraction = false;
				Time.timeScale = 0.001f;
			} else {
				ShowMenu (game);
				InteractionManager.SetCursorMode (InteractionManager.CursorMode.WorldInteraction);
				InteractionManager.allowInteraction = true;
				Time.timeScale = 1f;
			}

			InteractionManager.instance.SaveSensitivity ();
		}
	}
}
