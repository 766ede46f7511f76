using UnityEngine;

/**
 * Turns the scene's skybox
 */
public class RotateSkybox : MonoBehaviour {

	public static Material skyboxMat = null;			//root of the scene's skybox material

	[SerializeField]
	private float speed = 1.0f;							//degrees per second

	void Start () {
		skyboxMat = RenderSettings.skybox;
	}

	void Update () {
		skyboxMat.SetFloat ("_Rotation", Time.time * speed);
	}
}
