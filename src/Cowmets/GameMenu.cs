/*
 * Drives the in-game overlay: each physics step it shows the tutorial panel only while shooting is
 * enabled and no cows are fenced, and on request it shows or hides a rarity label.
 */
using UnityEngine;
using UnityEngine.UI;
using UIManager;

namespace Cowmets {
    public class GameMenu : Menu {
        public static GameMenu instance;

        public Text text;
        public GameObject tutorial;

        private string[] rarity = {"Common", "Uncommon", "Rare", "Legendary"};

        private void Awake() {
            base.Awake();
            instance = this;
        }

        private void FixedUpdate() {
            if (ShootManager.instance.enableInteraction && FenceManager.instance.cowNumber == 0)
                tutorial.SetActive(true);
            else
                tutorial.SetActive(false);
        }

        public void ShowRarity(int index) {
            // The index picks one of the four rarity names, so 2 shows "Rare Cowmet"; an index
            // outside 0 to 3 throws.
            text.text = rarity[index] + " Cowmet";
            text.gameObject.SetActive(true);
        }

        public void HideRarity() {
            text.gameObject.SetActive(false);
        }
    }
}
