using UnityEngine;

/**
 * Coin slot of the telescope: used with the coin, it takes the coin and puts the player in the telescope;
 * used again, the player leaves the telescope
 */
public class FenteTelescope : InteractableObject {

	public static bool havePiece = false;				//true if the player carries the coin
	public static bool isInTelescope = false;			//true while the player looks through the telescope

	protected override void Start () {
		havePiece = false;
		isInTelescope = false;
		base.Start ();
	}

	protected override void DoActionDown () {
		if (isInTelescope) {
			isInTelescope = false;
		} else if (havePiece) {
			havePiece = false;
			isInTelescope = true;
		}
	}
}
