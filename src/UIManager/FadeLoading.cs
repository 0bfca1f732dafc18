/*
 * Provides a fade overlay, created on demand from a Resources prefab and kept across scenes, that
 * also ramps the global audio volume. In and Out set the animator's IsOpen flag and the volume
 * direction, then hand back a wait of the fade duration for coroutines to yield on. LoadScene
 * chains them: Out, load the scene, In, then deactivate the overlay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UIManager {
    public class FadeLoading : MonoBehaviour {
        #region Singleton

        private static FadeLoading instance;
        public static FadeLoading Instance {
            get {
                // Instantiating the UtilityCanvas prefab relies on its FadeLoading's Awake to
                // assign instance; the returned object itself is not kept.
                if (instance == null)
                    Instantiate(Resources.Load("UtilityCanvas"));

                return instance;
            }
        }

        #endregion

        public bool startOut;
        /// <summary>
        /// Static, so the animator of the latest instance to wake is shared by every instance.
        /// </summary>
        private static Animator animator;
        private static readonly int _isOpen = Animator.StringToHash("IsOpen");
        private static readonly int _FadeIn = Animator.StringToHash("FadeIn");
        public float alphaVolume;
        public float duration = 1f;
        private bool getIn = true;

        public void Awake() {
            instance = this;
            // Keeps the parent canvas across scene loads so the overlay survives the load it
            // drives.
            DontDestroyOnLoad(transform.parent);
            var rectTransform = GetComponent<RectTransform>();
            rectTransform.offsetMin = rectTransform.offsetMax = new Vector2(0, 0);
            animator = GetComponent<Animator>();
            if (startOut)
                animator.Play(_FadeIn);
        }

        /// <summary>
        /// Ramps the listener volume toward full while fading in and toward silence while fading
        /// out, at one unit per duration in seconds, so each ramp ends with its wait.
        /// </summary>
        public void Update() {
            if (getIn && alphaVolume < 1)
                alphaVolume = Mathf.Clamp01(alphaVolume + Time.deltaTime / duration);
            else if (!getIn && alphaVolume > 0)
                alphaVolume = Mathf.Clamp01(alphaVolume - Time.deltaTime / duration);

            // SmoothStep eases the volume curve.
            AudioListener.volume = Mathf.SmoothStep(0, 1, alphaVolume);
        }

        public WaitForSeconds In(float timeScale = 1f) {
            getIn = true;
            gameObject.SetActive(true);
            animator.SetBool(_isOpen, true);

            // The timeScale argument scales only this wait, not the volume ramp or the animation.
            return new WaitForSeconds(duration * timeScale);
        }

        public WaitForSeconds Out(float timescale = 1f) {
            getIn = false;
            gameObject.SetActive(true);
            animator.SetBool(_isOpen, false);

            return new WaitForSeconds(duration * timescale);
        }

        private IEnumerator Disable(float delay) {
            yield return new WaitForSeconds(delay);
            gameObject.SetActive(false);
        }

        public void LoadScene(string sceneName, float timeScale = 1f) {
            // Earlier transitions are stopped first, and the object is activated before
            // StartCoroutine, which cannot run on an inactive object.
            StopAllCoroutines();
            gameObject.SetActive(true);
            StartCoroutine(LoadSceneAnim(sceneName, timeScale));
        }

        private IEnumerator LoadSceneAnim(string sceneName, float timeScale = 1f) {
            yield return Instance.Out(timeScale);

            SceneManager.LoadScene(sceneName);

            yield return Instance.In(timeScale);

            gameObject.SetActive(false);
        }
    }
}
