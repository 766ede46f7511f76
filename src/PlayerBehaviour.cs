using UnityEngine;
using UnityEngine.UI;

/**
 * Class describing the player behaviour on the map
 * It is used in every different maps to controll the PlayerWalk prefab
 */
public class PlayerBehaviour : MonoBehaviour {

	private const float collisionMargin = 1.0f;
	/// <summary>
	/// Gravity is divided by this on entering water and multiplied back on exit, so both steps must
	/// stay paired.
	/// </summary>
	private const float waterGravityFactor = 3.0f;				//power applied to gravity to simulate the water

	public static float timeBeforeDyingAtNight = 30;		//time of player's life before dying because of the heat
	public static Vector3 originalPosition = Vector3.zero;		//original position of spawn = plage of the island
	public static bool isInLadder = false;						//true if the player is climbing the ladder in level 4
	public static bool isLookingItem = false;					//true if the player is reading on the rock of level 1

	private static bool isInWater = false;						//true if the player is in the ocean
	private static float currentBubbleTime = 0.0f;				

	private static bool canJump = true;							//true if allowed to jump

	private static Image[] bubbles = null;						//root of all o2's bubbles on the canvas of player
	private static RaycastHit hit;								//raycast distance

	private static Rigidbody rb = null;							//root of player's rigidbody

	private static float timePerBubble=0.0f;					//time before loosing one bubble

	private static int currentBubbleIndex = 0;					//current index of player's oxygen

	private static PlayerBehaviour instance = null; 			//root of the PlayerCharacter

	private static Vector2 originalBubbleSize = Vector2.zero;

	[SerializeField]
	private float moveSpeed = 5.0f;							//player movement speed
	[SerializeField]
	private float jumpPower = 5000.0f;							//power applied by player's jump
	[SerializeField]
	private float maxYSpeed = 1.0f;								// maximum speed of player on Y axis (used to control the jump)
	[SerializeField]
	private float maxTimeUnderWater = 30.0f;					//maximum time player cannot require oxygen
	[SerializeField]
	private GameObject oxygen;									//root of all GUI elements concerning the oxygen
	
	[SerializeField]
	private Color underWaterColor = new Color(0.21f, 0.44f, 0.47f, 0.5f);	//color of screen when the player is under water
	private static GameObject oxygenStatic = null;

	private static bool justDied = false;				//used to not play "swim_out" sound when player just died
	/**
	 * Initializes game
	 */
	void Start () {
		// Only the first instance registers. A later one logs and skips setup, and the statics
		// keep pointing at the first.
		if (instance != null) {
			Debug.LogError ("Error : only one instance of PlayerBehaviour must be running at a time !");
			return;
		} else {
			instance = this;
		}

		rb = GetComponent<Rigidbody> ();
		originalPosition = transform.position;

		bubbles = oxygen.GetComponentsInChildren<Image> ();
		originalBubbleSize = new Vector2 (bubbles [0].rectTransform.rect.width, bubbles [0].rectTransform.rect.height);
		// Example: 30 s and 10 bubbles means one bubble is lost every 3 s. All bubbles are assumed
		// to share the first one's size.
		timePerBubble = maxTimeUnderWater/bubbles.Length;

		oxygen.SetActive (false);
		oxygenStatic = oxygen;

		// Any scene whose name contains "4" gets five times the jump power.
		if (Application.loadedLevelName.Contains ("4")) {
			jumpPower *= 5;
		}
	}
	
	/**
	 * update is called at every frame
	 */
	void Update () {

		if (!Bed.isSleeping && !FenteTelescope.isInTelescope) {
			if (Input.GetButtonDown ("Jump")) {
				// In water the jump works repeatedly, acting as a swim stroke.
				if (canJump || isInWater) {
					if (!isLookingItem) {
						rb.AddForce (Vector3.up * jumpPower, ForceMode.Impulse);

						Vector3 rbSpeed = rb.velocity;
						// Right after the impulse, vertical speed is clamped to 0..maxYSpeed, so
						// maxYSpeed limits the jump and any downward speed is cancelled.
						rbSpeed.y = Mathf.Clamp (rb.velocity.y, 0, maxYSpeed);
						rb.velocity = rbSpeed;

						canJump = false;

						if (isInWater) {
							if (!SoundManager.SoundIsPlaying ("swim"))
								SoundManager.PlaySound ("swim");
						}
					}
				} 
			}

			if (isInWater) {
				//modify size of oxygen's bubble
				SetBubbleSize(currentBubbleIndex, originalBubbleSize * (1-(Time.time-currentBubbleTime)/timePerBubble));
			}
		}
	}

	/**
	 * Called at every physics step
	 */
	void FixedUpdate() {
		if (!Bed.isSleeping && !FenteTelescope.isInTelescope && Camera.main != null) {
			// y is zeroed without renormalising, so looking 60° down halves walking speed.
			Vector3 translateZ = Camera.main.transform.forward * Time.deltaTime * moveSpeed;
			translateZ.y = 0;
			Vector3 translateX = Camera.main.transform.right * Time.deltaTime * moveSpeed;
			translateX.y = 0;
			Vector3 translation = Input.GetAxis("Horizontal") * translateX + Input.GetAxis("Vertical") * translateZ;

			if (!isInLadder && !isLookingItem) {
				transform.Translate (translation);
			} else if (isInLadder) {
				// On a ladder only vertical input counts, moving straight up or down.
				transform.Translate (moveSpeed * Vector3.up * Input.GetAxis ("Vertical") * Time.deltaTime);
			}
		}
	}

	/**
	 * Called when player collide against an object like:
	 * - water level
	 * - beach level
	 * - door
	 */
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "Ground") {
			// Only colliders tagged Ground re-enable jumping.
			canJump = true;
		}
	}

	/**
	 * Called when player enter a trigger zone
	 */
	void OnTriggerEnter(Collider col) {
		if (col.tag == "Water") {
			isInWater = true;
			// Starts one past the last bubble because the immediate first ChangeBubbleIndex call
			// steps it down to the last one.
			currentBubbleIndex = bubbles.Length;
			ChangeBubbleIndex ();
			InvokeRepeating ("ChangeBubbleIndex", timePerBubble, timePerBubble);

			oxygen.SetActive (true);

			SoundManager.PlaySound ("dive");
			RenderSettings.fog = true;
			RenderSettings.fogDensity = 0.2f;
			RenderSettings.fogColor = underWaterColor;

			// Keeps 20% of vertical speed, so -10 becomes -2, softening the dive.
			rb.velocity = new Vector3 (rb.velocity.x, 0.2f*rb.velocity.y, rb.velocity.z);
			Physics.gravity /= waterGravityFactor;

			// Diving after taking the dynamite starts the night.
			if (PickDynamite.pickedDynamite) {
				Sun.FadeToNight ();
			}
		} else if (col.tag == "TriggerNight") {
            if (Interupt.messageAppeared)
            {
                Sun.FadeToNight();
            }
        }
	}


	/**
	 * change size of the bubble in the front of the row
	 */
	private void ChangeBubbleIndex() {
		currentBubbleIndex--;
		currentBubbleTime = Time.time;
		// Below 0 means every bubble is used up. The index is reset to 0 so the size update stays
		// in range.
		if (currentBubbleIndex < 0) {
			DieAndRespawn ();
			SoundManager.PlaySound ("drowning");
			currentBubbleIndex = 0;

			CancelInvoke ("ChangeBubbleIndex");
		}
	}

	/**
	 * Called when exiting a trigger zone
	 */
	void OnTriggerExit(Collider col) {
		if (col.tag == "Water") {
			isInWater = false;
			currentBubbleTime = 0.0f;

			oxygen.SetActive (false);
			CancelInvoke ("ChangeBubbleIndex");
			ResetOxygen ();

			// justDied suppresses the sound when the respawn teleport takes the player out of the
			// water.
			if (!justDied)
				SoundManager.PlaySound ("swim_out");
			RenderSettings.fog = false;

			Physics.gravity *= waterGravityFactor;
		}
	}

	// * * * * * UTIL * * * * * //

	/**
	 * Design oxygen as default position
	 */
	private void ResetOxygen() {
		for (int i = 0; i < bubbles.Length; i++) {
			SetBubbleSize (i, originalBubbleSize);
		}
	}

	/**
	 * Modify the size of the bubble with given index and size in param
	 * Params :
	 * - idx : index of bubble to modify
	 * - size : new size of the bubble
	 */
	private void SetBubbleSize(int idx, Vector2 size) {
		bubbles [idx].rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, size.x);
		bubbles [idx].rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, size.y);
	}

	// * * * * * STATIC FUNCTIONS * * * * * //

	/**
	 * Set the variable isInLadder to true if player is in the ladder trigger zone
	 * Params :
	 * - b : true if player is in ladder
	 */
	public static void SetLadder(bool b) {
		isInLadder = b;
		// Gravity is off and velocity zeroed on a ladder so the player does not slide.
		rb.useGravity = !b;
		if (b) {
			rb.velocity = Vector3.zero;
		}
	}

	/**
	 * Respaw player to the beginning of the level if he died
	 */
	public static void DieAndRespawn() {
		// Sequence: fade out, then FadeIn after one fade duration moves the player back, then Rez
		// after another. Needs instance to be set by Start.
		justDied = true;

		isInWater = false;
		// Gravity stays as it was here until Rez sets it.
		oxygenStatic.SetActive (false);
		FadeManager.DoFadeOut (false);
		instance.Invoke ("FadeIn", FadeManager.fadeDurationStatic);
	}

	/**
	 * Start fading in again
	 */
	private void FadeIn() {
		// The teleport happens while the screen is fully faded.
		instance.transform.position = originalPosition;
		SoundManager.StopSound ("drowning");
		FadeManager.DoFadeIn (true);
		instance.Invoke ("Rez", FadeManager.fadeDurationStatic);
	}

	/**
	 * Respaw player at the original position
	 */
	private void Rez() {
		// Sets an absolute gravity of 19.62 (twice 9.81) rather than multiplying back.
		Physics.gravity = Vector3.down * 19.62f;
		justDied = false;
	}

	/**
	 * Returns isInLadder variable
	 */
	public static bool IsInLadder() {
		return isInLadder;
	}
}
