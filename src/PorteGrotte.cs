/*
 * Once ButtonGrotte.porteOuverte is set, the first child slides right and the second slides left
 * each frame until they pass fixed local x limits.
 */
using UnityEngine;

public class PorteGrotte : MonoBehaviour {

    private static Transform porteDroite;
    private static Transform porteGauche;

    private const float speed = 2.0f;

    // Use this for initialization
    void Start () {
        // Index 0 of GetComponentsInChildren is this object's own transform, so the doors are at 1
        // and 2.
        Transform[] children = GetComponentsInChildren<Transform>();
        porteDroite = children[1];
        porteGauche = children[2];
    }
	
	// Update is called once per frame
	void Update () {
        if (ButtonGrotte.porteOuverte)
        {
            if (porteDroite.transform.localPosition.x < 2.3f)
            {
                porteDroite.transform.Translate(speed * Vector3.right * Time.deltaTime);
            }
            if (porteGauche.transform.localPosition.x > -3.6f)
            {
                // The left door moves at twice speed, 4 units per second.
                porteGauche.transform.Translate(speed*Vector3.left * Time.deltaTime*2);
            }
        }
    }
}
