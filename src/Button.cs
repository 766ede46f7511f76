using UnityEngine;

/**
 * Button that goes in when the player pushes it, and comes out when released
 */
public class Button : InteractableObject {

	private const float pushDepth = 0.1f;				//distance the button goes in

	private bool pushed = false;						//true while the button is in

	protected override void DoActionDown () {
		if (!pushed)
			Push ();
	}

	protected override void DoActionUp () {
		if (pushed)
			Push ();
	}

	/**
	 * Moves the button in, or out if it is in
	 */
	private void Push () {
		transform.Translate (Vector3.forward * (pushed ? -pushDepth : pushDepth));
		pushed = !pushed;
	}
}
