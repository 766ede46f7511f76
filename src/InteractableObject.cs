using UnityEngine;

/**
 * Base of every object the player can use: it is highlighted while the player looks at it within reach,
 * and gets DoActionDown / DoActionUp when the left mouse button or the Action button goes down / up
 */
public class InteractableObject : MonoBehaviour {

	public static Shader highlightShader = null;			//shader of the object the player looks at

	private const float reach = 3.0f;						//distance within which the player can use an object

	private Shader originalShader;							//shader of the object when it is not looked at

	/**
	 * Initializes the object
	 */
	protected virtual void Start () {
		highlightShader = Shader.Find ("Outlined/Silhouetted Diffuse");
		originalShader = GetComponent<Renderer> ().material.shader;
	}

	/**
	 * Update is called at every frame
	 */
	protected virtual void Update () {
		RaycastHit hit;
		bool lookedAt = Camera.main != null && Physics.Raycast (Camera.main.transform.position, Camera.main.transform.forward, out hit, reach) && hit.collider.gameObject == gameObject;

		GetComponent<Renderer> ().material.shader = lookedAt ? highlightShader : originalShader;

		if (lookedAt) {
			if (Input.GetMouseButtonDown (0) || Input.GetButtonDown ("Action"))
				DoActionDown ();
			if (Input.GetMouseButtonUp (0) || Input.GetButtonUp ("Action"))
				DoActionUp ();
		}
	}

	/**
	 * Called when the player starts using the object
	 */
	protected virtual void DoActionDown () {
	}

	/**
	 * Called when the player stops using the object
	 */
	protected virtual void DoActionUp () {
	}
}
