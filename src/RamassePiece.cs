/*
 * Picking this up sets FenteTelescope.havePiece, plays a sound and destroys the object a quarter
 * second later. Nothing happens if havePiece is already set.
 */
using UnityEngine;

public class RamassePiece : InteractableObject
{

    protected override void DoActionUp()
    {
        base.DoActionUp();
        if (!FenteTelescope.havePiece)
        {
            FenteTelescope.havePiece = true;
            SoundManager.PlaySound("pickPiece");
            Invoke("DestroyMe", .25f);
        }
    }

    private void DestroyMe()
    {
        Destroy(gameObject);
    }
}
