/*
 * Crossfades the main and chase music. SetNormal picks the direction, and Update moves a single
 * fade value over half a second and maps it onto two mixer volumes between -80 and 0 dB, so one
 * track rises as the other falls.
 */
using UnityEngine;
using UnityEngine.Audio;


namespace Cowmets
{
	public class MusicManager : MonoBehaviour
	{
		public static MusicManager instance;
		public AudioMixer mixer;
		bool normalStatus = true;
		float alpha = 1;
		// Use this for initialization
		void Awake ()
		{
			instance = this;
			SetNormal (true);
		}
	
		// Update is called once per frame
		void Update ()
		{
			if (normalStatus) {
				alpha = Mathf.Clamp01 (alpha + Time.deltaTime / 0.5f);
			} else {
				alpha = Mathf.Clamp01 (alpha - Time.deltaTime / 0.5f);
			}

			mixer.SetFloat ("MainVolume", Mathf.Lerp (-80, 0, alpha));
			mixer.SetFloat ("ChaseVolume", Mathf.Lerp (-80, 0, 1 - alpha));
		}

		public void SetNormal (bool value)
		{
			normalStatus = value;
		}
	}
}
