/*
 * Keeps the real score, saves the best score in PlayerPrefs, and animates a shown score toward the
 * real one. Add changes the score at once and starts a counting coroutine that moves
 * visualizedScore, while FixedUpdate copies these values and the fenced cow count into their texts
 * every physics step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cowmets {
    public class ScoreManager : MonoBehaviour {
        public static ScoreManager instance;
        private int bestScore;
        public int score;
        public int visualizedScore;

        public Text scoreText;
        public Text minusText;
        public Text numberText;
        public Text finalScoreText;
        public Text bestScoreText;
        private RectTransform minusTransform;
        private CanvasGroup minusCanvas;
        private Vector3 startPositionMinusText;
        public bool blockScore;
        private Coroutine minusAnim;

        private void Awake() {
            instance = this;
            // GetInt returns 0 when no best score has been saved yet.
            bestScore = PlayerPrefs.GetInt("BestScore");
        }

        private void FixedUpdate() {
            scoreText.text = visualizedScore.ToString();
            finalScoreText.text = score.ToString();
            bestScoreText.text = bestScore.ToString();
            numberText.text = FenceManager.instance.cowNumber + "/6";
        }

        public void Add(int value, float delay = 0f) {
            // The change is dropped while blocked or inactive; an inactive object also could not
            // start the coroutine below.
            if (blockScore || !gameObject.activeSelf) return;

            score += value;

            StartCoroutine(SetCashAnim(value, delay));

            if (value < 0 && minusAnim != null)
                StopCoroutine(minusAnim);

            if (score > bestScore) {
                bestScore = score;
                PlayerPrefs.SetInt("BestScore", score);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Counts the shown score from its current value to the score in 15 steps, each wait 1.2
        /// times longer; adding 30 from 0 shows 0, 2, 4 and so on before settling on 30.
        /// </summary>
        private System.Collections.IEnumerator SetCashAnim(int value, float delay = 0f) {
            // Both ends are read before the delay. The sign of value picks the loop test, but the
            // step comes from these ends, so if they point opposite ways the loop is skipped and
            // the shown score jumps straight to endValue.
            var startValue = visualizedScore;
            var endValue = score;

            yield return new WaitForSeconds(delay);

            // Waits grow from 0.01 s by 1.2 each step, about 0.72 s over 15 steps.
            var wait = 0.01f;

            for (float i = startValue; value > 0 ? i < endValue : i > endValue; i += (endValue - startValue) / 15f) {
                visualizedScore = Mathf.RoundToInt(i);
                yield return new WaitForSeconds(wait);
                wait *= 1.2f;
            }

            visualizedScore = endValue;
        }

        private float GetFastSlow(float value) {
            // Eases 0 to 1 with a fast start: 0.5 gives 0.75.
            return 1 - Mathf.Pow(value - 1, 2);
        }
    }
}
