using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/**
 * Builds the game's scenes as its scene files lay them out: the menu, and the island of each day
 */
public static class Scenes {

	static readonly Color yellow = new Color (1f, 0.9f, 0.2f);

	public static void Menu () {
		Transform menu = Make ("Menu", null, Vector3.zero, typeof (MenuManager)).transform;
		Label ("New game", menu, "New game", Color.black);
		Transform days = Label ("Continue", menu, "Continue", Color.black).transform;
		for (int day = 0; day < 6; day++)
			Label ("Day " + day, days, "Day " + day, Color.black);
		Label ("Return", days, "Return", Color.black);
		Transform options = Label ("Options", menu, "Options", Color.black).transform;
		foreach (string volume in new[] { "Sound", "Music" }) {
			Label (volume, options, volume, Color.black);
			Picture (volume + " bar", options, new Vector2 (200, 10), 0);
			// position 10 of 10, the right end of the bar
			Picture (volume + " cursor", options, new Vector2 (10, 20), 100);
		}
		Label ("Back", options, "Back", Color.black);
		Label ("Quit", menu, "Quit", Color.black);
		Managers ();
	}

	public static void Island () {
		GameObject player = Box ("Player", null, new Vector3 (0, 1, 0), new Vector3 (1, 2, 1), typeof (Rigidbody), typeof (PlayerBehaviour));
		player.tag = "Player";
		Transform oxygen = Make ("Oxygen", null, Vector3.zero).transform;
		for (int i = 0; i < 10; i++)
			Picture ("Bubble " + i, oxygen, new Vector2 (20, 20), 25 * i);
		Serialize (player.GetComponent<PlayerBehaviour> (), "oxygen", oxygen.gameObject);
		Make ("Main Camera", player.transform, new Vector3 (0, 0.8f, 0), typeof (Camera), typeof (MouseLook), typeof (ReflectionRay)).tag = "MainCamera";

		Box ("Ground", null, new Vector3 (0, -0.5f, 0), new Vector3 (100, 1, 100), typeof (Renderer)).tag = "Ground";
		Box ("Water", null, new Vector3 (0, -3, 40), new Vector3 (100, 5, 20), typeof (Renderer)).tag = "Water";
		Box ("Ocean", null, new Vector3 (0, -5, 80), new Vector3 (100, 1, 20), typeof (Renderer), typeof (Ocean));
		Box ("TriggerNight", null, new Vector3 (-20, 1, 0), Vector3.one * 2).tag = "TriggerNight";
		Label ("Message", Box ("Interupt", null, new Vector3 (-20, 1, 10), Vector3.one * 2, typeof (Interupt)).transform, "The sun is coming closer...", yellow);
		Box ("Ladder", null, new Vector3 (20, 1, 0), Vector3.one * 2, typeof (Ladder));

		// What the player uses stands around the camera, 30 degrees apart, from straight ahead clockwise
		string[] names = { "Page 1", "Page 2", "Page 3", "Dynamite", "Coin", "TelescopeSlot", "TelescopeButton 1", "TelescopeButton 2", "CaveButton", "Reactor", "Bed" };
		Type[] scripts = { typeof (Page), typeof (Page), typeof (Page), typeof (PickDynamite), typeof (RamassePiece), typeof (FenteTelescope), typeof (MovesTelescop), typeof (MovesTelescop), typeof (ButtonGrotte), typeof (Reacteur), typeof (Bed) };
		for (int i = 0; i < names.Length; i++) {
			Transform t = Box (names [i], null, Vector3.zero, Vector3.one * 0.5f, typeof (Renderer), scripts [i]).transform;
			t.Rotate (Vector3.up * 30 * i);
			t.position = new Vector3 (0, 1.8f, 0) + t.forward * 2;
		}
		Transform cave = Make ("Cave", null, new Vector3 (0, 1, -15), typeof (PorteGrotte)).transform;
		Box ("RightDoor", cave, new Vector3 (0.5f, 0, 0), new Vector3 (1, 2, 0.2f), typeof (Renderer));
		Box ("LeftDoor", cave, new Vector3 (-0.5f, 0, 0), new Vector3 (1, 2, 0.2f), typeof (Renderer));

		Make ("Sun", null, new Vector3 (0, 50, 0), typeof (Light), typeof (Sun));
		Label ("NbPages", null, "", yellow);
		Label ("MsgBed", null, "Night has fallen: go to bed!", yellow).gameObject.AddComponent<MsgBed> ();
		Label ("Retry", null, "The heat got you. Retry!", Color.white).gameObject.AddComponent<Retry> ();
		RenderSettings.skybox = new Material (Shader.Find ("Skybox/6 Sided"));
		RenderSettings.skybox.SetColor ("_Tint", new Color (0.5f, 0.5f, 0.5f));
		Make ("Sky", null, Vector3.zero, typeof (RandomColor), typeof (RotateSkybox));
		Managers ();
	}

	static void Managers () {
		new GameObject ("SoundManager", typeof (SoundManager));
		Image fade = Picture ("Fade", null, new Vector2 (1920, 1080), 0);
		fade.color = new Color (0, 0, 0, 0);
		fade.gameObject.AddComponent<FadeManager> ();
	}

	static GameObject Make (string name, Transform parent, Vector3 position, params Type[] components) {
		GameObject g = new GameObject (name, components);
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}

	static GameObject Box (string name, Transform parent, Vector3 position, Vector3 size, params Type[] components) {
		GameObject g = Make (name, parent, position, components);
		g.AddComponent<BoxCollider> ().size = size;
		return g;
	}

	static Text Label (string name, Transform parent, string text, Color color) {
		Text t = Make (name, parent, Vector3.zero, typeof (RectTransform), typeof (Text)).GetComponent<Text> ();
		t.text = text;
		t.color = color;
		return t;
	}

	static Image Picture (string name, Transform parent, Vector2 size, float x) {
		Image image = Make (name, parent, Vector3.zero, typeof (RectTransform), typeof (Image)).GetComponent<Image> ();
		image.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, size.x);
		image.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, size.y);
		image.rectTransform.anchoredPosition = new Vector2 (x, 0);
		return image;
	}

	/** Sets a private serialized field, as the scene file does */
	static void Serialize (object script, string field, object value) {
		script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (script, value);
	}
}
