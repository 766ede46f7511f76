/*
 * Interacting calls FadeManager.DoFadeOut(true) and destroys this object.
 */
using UnityEngine;

public class Reacteur : InteractableObject {

    protected override void DoActionDown()
    {
        FadeManager.DoFadeOut(true);
        Destroy(gameObject);
    }

}
