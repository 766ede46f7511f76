using UnityEngine;

/**
 * Ladder zone of level 4: the player climbs while in it
 */
public class Ladder : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player")
			PlayerBehaviour.SetLadder (true);
	}

	void OnTriggerExit (Collider col) {
		if (col.tag == "Player")
			PlayerBehaviour.SetLadder (false);
	}
}
