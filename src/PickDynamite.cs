using UnityEngine;

/**
 * Class used to pick up the dynamite
 */
public class PickDynamite : InteractableObject {

	public static bool pickedDynamite = false;			//true if the player just picked up the dynamite

	/**
	 * Destroy and play sound when player click on the dynamite
	 */
	protected override void DoActionUp () {
		base.DoActionUp ();
		Destroy (this.gameObject);
		SoundManager.PlaySound ("rireDynamite");
		// Read by PlayerBehaviour: entering water after this switches to night.
		pickedDynamite = true;
	}
}
