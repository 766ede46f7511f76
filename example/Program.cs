// The engine's host part, which Unity plays in the game: it builds the scenes, runs the frames and feeds the
// typed input, one line a frame, then prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

Host.Start ("Menu");
Console.WriteLine (Host.Status ());
for (string line; !Engine.quit && (line = Console.ReadLine ()) != null;) {
	Host.Command (line);
	Console.WriteLine (Host.Status ());
}

public static class Host {

	// The game's static fields as at launch, set again on each start as entering play mode does
	static readonly FieldInfo[] statics = typeof (PlayerBehaviour).Assembly.GetTypes ()
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly).ToArray ();
	static readonly object[] launch = statics.Select (f => f.GetValue (null)).ToArray ();

	static string built;								//level whose scene is built

	/** Launches the game in the given level, and runs its first frame */
	public static void Start (string level) {
		for (int i = 0; i < statics.Length; i++)
			statics [i].SetValue (null, launch [i]);
		Engine.Reset ();
		Application.loadedLevelName = level;
		built = null;
		Frame ();
	}

	/** Runs one frame, then builds the scene that the level names if it changed */
	public static void Frame () {
		if (built != Application.loadedLevelName) {
			built = Application.loadedLevelName;
			if (built.StartsWith ("MainScene_"))
				Scenes.Island ();
			else
				Scenes.Menu ();
		}
		Engine.Frame ();
	}

	/**
	 * One typed line: "wait S" runs S seconds of frames; "enter X", "leave X" and "touch X" stand in for the
	 * player entering or leaving the trigger X or colliding with X; "Mouse X 2" sets an axis until changed;
	 * any other word (UpArrow, Return, Jump, Action, Mouse0...) is pressed for a frame and released the next
	 */
	public static void Command (string line) {
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join (" ", words.Skip (1));
		if (words.Length == 0) {
			Frame ();
		} else if (words [0] == "wait") {
			for (float end = Time.time + float.Parse (rest, CultureInfo.InvariantCulture); Time.time < end - 0.0001f;)
				Frame ();
		} else if (words [0] == "enter" || words [0] == "leave" || words [0] == "touch") {
			Contact (words [0], rest);
			Frame ();
		} else if (words.Length > 1 && float.TryParse (words [^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) {
			Input.axes [string.Join (" ", words [..^1])] = value;
			Frame ();
		} else {
			Input.down.Add (line.Trim ());
			Frame ();
			Input.up.Add (line.Trim ());
			Frame ();
		}
	}

	/** Both sides get the message, as the physics engine sends it */
	static void Contact (string how, string name) {
		GameObject player = GameObject.Find ("Player"), other = GameObject.Find (name);
		if (player == null || other == null) {
			Console.WriteLine ("Nothing named " + name);
		} else if (how == "touch") {
			player.SendMessage ("OnCollisionEnter", new Collision (other));
			other.SendMessage ("OnCollisionEnter", new Collision (player));
		} else {
			string message = how == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
			player.SendMessage (message, other.GetComponent<Collider> ());
			other.SendMessage (message, player.GetComponent<Collider> ());
		}
	}

	/** The level, what the camera looks at, the player, the fog, gravity, the light, the fade and the texts on screen, >highlighted< */
	public static string Status () {
		StringBuilder s = new StringBuilder ($"[{Application.loadedLevelName} {Time.time:F2}s]");
		if (Camera.main != null) {
			Transform eye = Camera.main.transform;
			RaycastHit hit;
			Renderer seen = Physics.Raycast (eye.position, eye.forward, out hit, 100) ? hit.collider.GetComponent<Renderer> () : null;
			s.Append (" looking at " + (hit.collider == null ? "nothing" : hit.collider.name + (seen != null && seen.material.shader == InteractableObject.highlightShader ? " (highlighted)" : "")));
		}
		GameObject player = GameObject.Find ("Player");
		if (player != null)
			s.Append ($"; player at {player.transform.position}, velocity {player.GetComponent<Rigidbody> ().velocity}; fog {(RenderSettings.fog ? "on" : "off")}; gravity {Physics.gravity}");
		foreach (Light light in UnityEngine.Object.FindObjectsOfType<Light> ())
			s.Append ($"; sun {light.intensity:F2}");
		foreach (FadeManager fade in UnityEngine.Object.FindObjectsOfType<FadeManager> ())
			s.Append ($"; fade {fade.GetComponent<Image> ().color.a:F2}");
		s.Append ("\n  texts:");
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text> ().Where (t => t.enabled && t.color.a > 0)) {
			bool white = t.color.r == 1 && t.color.g == 1 && t.color.b == 1 && t.color.a == 1;
			s.Append (white ? $" >{t.text}<" : t.color.a < 1 ? $" '{t.text}' ({t.color.a:F2})" : $" '{t.text}'");
		}
		return s.ToString ();
	}
}
