using UnityEngine;

/**
 * The sun's light: it fades to night, then the player must sleep before dying of the heat
 */
public class Sun : MonoBehaviour {

	public static float waitBeforeDying;				//time to reach the bed once night has fallen

	[SerializeField]
	private float nightFadeDuration = 3.0f;				//length of the sunset in seconds

	private const float fps = 30;

	private static Sun instance = null;
	private static bool nightStarted;					//true once the sunset has started

	private Light sunLight;								//root of the sun's light
	private float dayIntensity;							//intensity of the light by day

	/**
	 * Initializes the day
	 */
	void Start () {
		instance = this;
		nightStarted = false;
		waitBeforeDying = PlayerBehaviour.timeBeforeDyingAtNight;
		sunLight = GetComponent<Light> ();
		dayIntensity = sunLight.intensity;
	}

	/**
	 * Starts the sunset, once a day
	 */
	public static void FadeToNight () {
		if (!nightStarted) {
			nightStarted = true;
			instance.InvokeRepeating ("Darken", 0.0f, 1.0f / fps);
		}
	}

	private void Darken () {
		sunLight.intensity -= dayIntensity / fps / nightFadeDuration;
		// Night has fallen: the player must sleep before waitBeforeDying runs out
		if (sunLight.intensity <= 0.0f) {
			sunLight.intensity = 0.0f;
			CancelInvoke ("Darken");
			Bed.mustSleep = true;
			Invoke ("Burn", waitBeforeDying);
		}
	}

	private void Burn () {
		if (!Bed.isSleeping)
			PlayerBehaviour.DieAndRespawn ();
	}
}
