// Stand-in for the Unity engine's physics, camera, rendering, audio and UI: plain state the scripts read and
// write, view rays against BoxColliders, and a console line for what a screen or a speaker would show.
// No renderer, no collision detection, no physics motion.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/** The nearest BoxCollider's world box that the ray enters within maxDistance; one the ray starts in is passed over */
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit { distance = maxDistance };
			Vector3 d = direction.normalized;
			// Only BoxColliders are tested, unlike Unity, where a ray can hit every collider type.
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				// The world box takes position and localScale only, unlike Unity, where a box
				// collider follows its whole transform. Rotation and parent scale are ignored, and
				// center is added without scaling.
				Vector3 c = box.transform.position + box.center, s = box.transform.localScale, normal = Vector3.zero;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float half = Math.Abs(box.size[i] * s[i]) / 2, sign = Math.Sign(d[i]);
					if (sign == 0) {
						if (Math.Abs(origin[i] - c[i]) > half)
							far = -1;
						continue;
					}
					float enter = (c[i] - sign * half - origin[i]) / d[i];
					if (enter > near) {
						near = enter;
						normal = Vector3.zero;
						normal[i] = -sign;
					}
					far = Math.Min(far, (c[i] + sign * half - origin[i]) / d[i]);
				}
				if (near >= 0 && near <= far && near < hit.distance)
					hit = new RaycastHit { point = origin + d * near, normal = normal, distance = near, collider = box };
			}
			return hit.collider != null;
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}

	public class Collision {
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public enum ForceMode { Impulse }

	/** Holds a velocity; nothing moves the body by it */
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, freezeRotation;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
	}

	public class Camera : Behaviour {
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
	}

	public class Shader : Object {
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name yields a shader, which is created and cached on first use; Unity's Shader.Find
		/// returns null for a name it cannot find.
		/// </summary>
		public static Shader Find(string name) => shaders.TryGetValue(name, out Shader s) ? s : shaders[name] = new Shader { name = name };
	}

	public class Material : Object {
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string name, Color value) => properties[name] = value;
		public Color GetColor(string name) => properties.TryGetValue(name, out object v) ? (Color)v : Color.white;
		public void SetFloat(string name, float value) => properties[name] = value;
	}

	public class Renderer : Component {
		public Material material = new Material(Shader.Find("Standard"));
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public static class RenderSettings {
		public static bool fog;
		public static float fogDensity;
		public static Color fogColor;
		public static Material skybox;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float startTime = float.NegativeInfinity;
		public bool isPlaying => loop ? startTime > float.NegativeInfinity : Time.time < startTime + clip.length;

		public void Play() {
			startTime = Time.time;
			Debug.Log($"Sound: {clip?.name} at volume {volume:F1}");
		}

		public void Stop() => startTime = float.NegativeInfinity;
	}
}

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		public RectTransform rectTransform => GetComponent<RectTransform>();
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic { }
}
