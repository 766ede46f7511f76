using UnityEngine;
using UnityEngine.UI;

/**
 * Fades a full-screen image to black and back, and loads the next scene once the screen is black
 */
public class FadeManager : MonoBehaviour {

	public static int currentDay = 0;						//day being played, in scene MainScene_<currentDay>
	public static float fadeDurationStatic = 1.0f;			//static copy of fadeDuration

	[SerializeField]
	private float fadeDuration = 1.0f;						//length of a fade in seconds

	private const float fps = 30;

	private static FadeManager instance = null;
	private static Image image = null;						//root of the full-screen image
	private static float alpha;
	private static string sceneToLoad = null;				//scene loaded once the screen is black
	private static bool loadNextDay = false;				//true to load the next day's scene once the screen is black

	/**
	 * Initializes the screen, clear
	 */
	void Start () {
		instance = this;
		fadeDurationStatic = fadeDuration;
		image = GetComponent<Image> ();
		alpha = 0.0f;
		image.color = new Color (0f, 0f, 0f, alpha);
	}

	/**
	 * Fades to black, then loads the scene
	 */
	public static void DoFadeOut (string scene) {
		sceneToLoad = scene;
		loadNextDay = false;
		StartFade ("FadeOut");
	}

	/**
	 * Fades to black; with nextDay, the next day's scene loads then
	 */
	public static void DoFadeOut (bool nextDay) {
		sceneToLoad = null;
		loadNextDay = nextDay;
		StartFade ("FadeOut");
	}

	/**
	 * Clears the screen; with fromBlack, starting from a black screen
	 */
	public static void DoFadeIn (bool fromBlack) {
		if (fromBlack)
			alpha = 1.0f;
		StartFade ("FadeIn");
	}

	private static void StartFade (string fade) {
		instance.CancelInvoke ("FadeOut");
		instance.CancelInvoke ("FadeIn");
		instance.InvokeRepeating (fade, 0.0f, 1.0f / fps);
	}

	private void FadeOut () {
		alpha += 1 / fps / fadeDuration;
		if (alpha >= 1.0f) {
			alpha = 1.0f;
			CancelInvoke ("FadeOut");
			if (loadNextDay) {
				currentDay++;
				sceneToLoad = "MainScene_" + currentDay;
			}
			if (sceneToLoad != null)
				Application.LoadLevel (sceneToLoad);
		}
		image.color = new Color (0f, 0f, 0f, alpha);
	}

	private void FadeIn () {
		alpha -= 1 / fps / fadeDuration;
		if (alpha <= 0.0f) {
			alpha = 0.0f;
			CancelInvoke ("FadeIn");
		}
		image.color = new Color (0f, 0f, 0f, alpha);
	}
}
