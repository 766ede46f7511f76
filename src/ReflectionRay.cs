/*
 * Draws debug rays along the camera's forward direction from this object, plus up to two
 * reflections off the surfaces hit. Each segment is at most 25 units long, and blue, red and green
 * mark the successive bounces.
 */
using UnityEngine;

public class ReflectionRay : MonoBehaviour {
	/// <summary>
	/// Every raycast reuses hit, so after each call it holds the latest hit.
	/// </summary>
	static RaycastHit hit;
	private const float colliderMargin = 0.01f;
	static float rayDistance = 25.0f;
	
	void Update() {
		if(Physics.Raycast(transform.position, Camera.main.transform.forward, out hit, rayDistance)) {
			Vector3 minPoint = hit.point;
			Debug.DrawRay(transform.position, minPoint - transform.position, Color.blue);

			Vector3 newWay = Vector3.Reflect(Camera.main.transform.forward, hit.normal);
			// Each new ray starts a hundredth of a unit off the surface along its normal, so it
			// does not hit the surface it just left.
			if(Physics.Raycast(minPoint + hit.normal*colliderMargin, newWay, out hit, rayDistance))
			{
				Vector3 minPoint2 = hit.point;
				Debug.DrawRay(minPoint, minPoint2 - minPoint, Color.red);
				newWay = Vector3.Reflect(newWay, hit.normal);
				
				if(Physics.Raycast(minPoint2 + hit.normal * colliderMargin, newWay, out hit, rayDistance)) {
					Vector3 minPoint3 = hit.point;
					Debug.DrawRay(minPoint2, minPoint3 - minPoint2, Color.green);
				} else {
					// When a ray misses, its segment is drawn at full ray distance along the
					// reflected direction.
					Debug.DrawRay(minPoint2, newWay * rayDistance, Color.green);
				}
			} else {
				Debug.DrawRay(minPoint, newWay * rayDistance, Color.red);
			}
		} else {
			Debug.DrawRay(transform.position, Camera.main.transform.forward * rayDistance, Color.blue);
		}
	}
}
