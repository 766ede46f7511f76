using UnityEngine;
using UnityEngine.UI;

/**
 * Zone whose message appears when the player enters it
 */
public class Interupt : MonoBehaviour {

	public static bool messageAppeared = false;			//true once the player has seen the message

	private Text message;								//root of the message, the first Text under the zone

	void Start () {
		messageAppeared = false;
		message = GetComponentsInChildren<Text> () [0];
		message.enabled = false;
	}

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			message.enabled = true;
			messageAppeared = true;
		}
	}
}
