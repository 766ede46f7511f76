/*
 * After Bed.mustSleep becomes true, this text fades in and out once. It waits Sun.waitBeforeDying,
 * raises alpha over fadeDuration, holds it for stayTime, then lowers it to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Retry : MonoBehaviour {
    private static Text text = null;
    
    private static bool fadeStarted;

    private const float fps = 30;

	public const float fadeDuration = 2f;
	public const float stayTime = 2f;
	
	private static float alpha;

    // Use this for initialization
    void Start () {
        text = GetComponent<Text>();
        text.enabled = false;
        alpha = 0f;
        text.color = new Color(1f, 1f, 1f, alpha);
        fadeStarted = false;
    }
	
	// Update is called once per frame
	void Update () {
        // fadeStarted keeps the delayed fade from being scheduled again on later frames.
        if (Bed.mustSleep && !fadeStarted)
        {
            fadeStarted = true;
            Invoke("DoFade", Sun.waitBeforeDying);
            
        }
	}

    private void DoFade() {
        text.enabled = true;
        InvokeRepeating("FadeIn", 0.0f, 1.0f / fps);
    }

    private void FadeIn()
    {
        // Each tick adds 1/30/2 to alpha, so reaching 1 takes about 60 ticks at 30 per second,
        // which is two seconds.
        alpha += 1 / fps / fadeDuration;
        text.color = new Color(1f, 1f, 1f, alpha);
        if (alpha > 1.0f)
        {
			// The last step overshoots past 1, so alpha is set back to 1 before the hold.
			alpha=1;
			Invoke("DoFadeOut", stayTime);
            CancelInvoke("FadeIn");
        }
    }

	private void DoFadeOut() {
		InvokeRepeating ("FadeOut", 0.0f, 1.0f / fps);
	}

	private void FadeOut() {
		alpha -= 1 / fps / fadeDuration;
		text.color = new Color (1f, 1f, 1f, alpha);
		// The fade-out stops once alpha drops below zero, and alpha is reset to 0 for a later
		// fade.
		if (alpha < 0.0f) {
			alpha=0;
			CancelInvoke ("FadeOut");
		}
	}
}
