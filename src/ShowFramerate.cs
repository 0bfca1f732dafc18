/*
 * Shows a frame-rate readout on a panel, averaging over each updateInterval of real time and
 * tinting the panel by the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFramerate : MonoBehaviour {
    public float updateInterval = 0.25f;
    private Image panel;
    private Text text;

    private Color color;
    private float accum;
    private int frames;
    private float timeleft;

    private void Awake() {
        panel = GetComponent<Image>();
        // Needs an Image on this object and a Text on its first child.
        text = transform.GetChild(0).GetComponent<Text>();
        timeleft = updateInterval;
    }

    /// <summary>
    /// Averages instantaneous frame rate over each interval of real time; scaling by timeScale
    /// makes a paused game read zero.
    /// </summary>
    private void Update() {
        timeleft -= Time.unscaledDeltaTime;
        accum += Time.timeScale / Time.unscaledDeltaTime;
        ++frames;

        if (timeleft <= 0) {
            var fps = accum / frames;
            text.text = Mathf.RoundToInt(fps).ToString();

            // Below 20 is red, 20 to under 30 yellow, 30 to under 40 white, 40 and up green; 60
            // frames of 1/60 s at timeScale 1 average 60, so green.
            if (fps < 20)
                color = Color.red;
            else if (fps < 30)
                color = Color.yellow;
            else if (fps < 40)
                color = Color.white;
            else
                color = Color.green;

            color.a = 0.5f;
            panel.color = color;

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
