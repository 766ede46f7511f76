using UnityEngine;

/**
 * The bed: once night has fallen, the player sleeps in it and the day ends
 */
public class Bed : InteractableObject {

	public static bool mustSleep = false;				//true once night has fallen
	public static bool isSleeping = false;				//true while the player sleeps

	protected override void Start () {
		mustSleep = false;
		isSleeping = false;
		base.Start ();
	}

	protected override void DoActionDown () {
		if (mustSleep && !isSleeping) {
			isSleeping = true;
			FadeManager.DoFadeOut (true);
		}
	}
}
