using UnityEngine;

/**
 * Gives the object's material a new random colour every RandomColor.delayBetweenColors seconds
 */
public class ChangeColor : MonoBehaviour {

	void Start () {
		InvokeRepeating ("NewColor", 0.0f, RandomColor.delayBetweenColors);
	}

	private void NewColor () {
		GetComponent<Renderer> ().material.color = new Color (Random.value, Random.value, Random.value);
	}
}
