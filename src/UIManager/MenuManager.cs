/*
 * Tracks one main menu and one overlay menu, switching them through Menu.IsOpen so at most one of
 * each is open through this manager. Escape presses the overlay's back button if an overlay is
 * shown, otherwise the main menu's. Scene loads go through the fade overlay when one is available.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UIManager {
    public class MenuManager : MonoBehaviour {
        public static MenuManager instance;

        protected Menu currentMenu;
        private Menu additionalMenu;
        public Menu startMenu;

        private void Awake() {
            instance = this;
        }

        public void Update() {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                // An open overlay takes Escape even without a back button, so the main menu is not
                // reached.
                if (additionalMenu != null) {
                    if (additionalMenu.backButton != null)
                        additionalMenu.backButton.onClick.Invoke();
                }
                else if (currentMenu != null && currentMenu.backButton != null)
                    currentMenu.backButton.onClick.Invoke();
            }
        }

        protected void Start() {
            ShowMenu(startMenu, true);
        }

        /// <summary>
        /// Passing null, or nothing, closes the current menu and leaves none open; passing the
        /// already open menu closes and reopens it.
        /// </summary>
        public void ShowMenu(Menu menu = null) {
            if (currentMenu != null) currentMenu.IsOpen = false;
            currentMenu = menu;
            if (menu != null) currentMenu.IsOpen = true;
        }

        public void ShowMenu(Menu menu, bool immediate) {
            if (currentMenu != null) {
                if (immediate) {
                    currentMenu.IsOpen = false;
                    currentMenu.gameObject.SetActive(false);
                }
                else
                    currentMenu.IsOpen = false;
            }

            currentMenu = menu;
            if (menu != null) currentMenu.IsOpen = true;
        }

        public void ShowAdditionalMenu(Menu menu = null) {
            if (additionalMenu != null) additionalMenu.IsOpen = false;
            additionalMenu = menu;
            if (menu != null) additionalMenu.IsOpen = true;
        }

        public void HideAdditionalMenu() {
            ShowAdditionalMenu();
        }

        public void LoadScene(string sceneName, float timeScale = 1f) {
            // Instance spawns the overlay when missing, so the direct load runs only if that
            // produced none.
            if (FadeLoading.Instance)
                FadeLoading.Instance.LoadScene(sceneName, timeScale);
            else
                SceneManager.LoadScene(sceneName);
        }

        /// <summary>
        /// One parameter, the shape a Button's OnClick list can bind to.
        /// </summary>
        public void LoadScene(string sceneName) {
            LoadScene(sceneName, 1f);
        }
    }
}
