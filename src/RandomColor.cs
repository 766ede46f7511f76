/*
 * At start, adds ChangeColor to every object with a Renderer and tints the skybox a random color
 * every three seconds; on quit the tint goes back to mid grey.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

public class RandomColor : MonoBehaviour {

    public const float delayBetweenColors = 3.0f;

    private const float fps = 30;

    void Start () {
        // FindObjectsOfType returns only active objects, so objects that are inactive at Start get
        // no ChangeColor.
        GameObject[] objs = FindObjectsOfType<GameObject>();
        for(int i=0; i < objs.Length; i++)
        {
            if(objs[i].GetComponent<Renderer>() != null)
            objs[i].AddComponent<ChangeColor>();
        }
        
        InvokeRepeating("ChangeSkyFadeColor", 0.0f, delayBetweenColors);
    }

    private void ChangeSkyFadeColor()
    {
        RotateSkybox.skyboxMat.SetColor("_Tint", new Color(Random.value, Random.value, Random.value));
    }

    void OnApplicationQuit()
    {
        RotateSkybox.skyboxMat.SetColor("_Tint", new Color(0.5f, 0.5f, 0.5f));
    }
}
