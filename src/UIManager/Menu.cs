/*
 * Base for screens whose open state is their GameObject being active; a menu not opened before its
 * Start runs hides itself there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIManager {
    [RequireComponent(typeof(CanvasGroup))]
    public class Menu : MonoBehaviour {
        private Animator animator;
        private CanvasGroup canvasGroup;
        private bool opened;
        public Button backButton;

        public bool IsOpen {
            get => opened;
            set {
                gameObject.SetActive(value);
                opened = value;
            }
        }

        protected void Awake() {
            animator = GetComponent<Animator>();
            canvasGroup = GetComponent<CanvasGroup>();
            var rectTransform = GetComponent<RectTransform>();
            // Zeroing both offsets makes the rect match its anchors, filling the parent when
            // anchored to stretch.
            rectTransform.offsetMin = rectTransform.offsetMax = new Vector2(0, 0);
        }

        private void Start() {
            if (!opened) gameObject.SetActive(false);
        }
    }
}
