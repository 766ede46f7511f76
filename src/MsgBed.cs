using UnityEngine;
using UnityEngine.UI;

public class MsgBed : MonoBehaviour {
    private static Text text = null;

    // Use this for initialization
    void Start () {
        text = GetComponent<Text>();
        text.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        // Once shown, this script never hides the text again.
        if (Bed.mustSleep)
        {
            text.enabled = true;
        }
    }
}
