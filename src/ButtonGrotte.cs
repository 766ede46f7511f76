using UnityEngine;

/**
 * Button opening the cave doors (see PorteGrotte)
 */
public class ButtonGrotte : Button {

	public static bool porteOuverte = false;			//true once the cave doors are opening

	protected override void Start () {
		porteOuverte = false;
		base.Start ();
	}

	protected override void DoActionDown () {
		base.DoActionDown ();
		porteOuverte = true;
	}
}
