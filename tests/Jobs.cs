/*
 * Drives the game as a player would and checks what follows. Each test opens a scene with
 * Host.Start and feeds text lines to Host.Command in order through Run: key and axis names, axis
 * values, waits, and touch, enter or leave followed by an object name. It then asserts on found
 * objects, static flags of game classes and console text captured by Output. The tests read and
 * write shared state, such as statics, Console.Out, Physics.gravity and RenderSettings, so the
 * assembly attribute turns off parallel runs. Rules reuses these helpers through a static using.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/**
 * One test a job, then the rules they rest on: each starts the game afresh in a scene that the example builds,
 * and types the lines that a player would
 */
public class Jobs {

	/// <summary>
	/// Each line goes to Host.Command before the next, so every command sees the state the previous
	/// one left; an empty call does nothing.
	/// </summary>
	internal static void Run (params string[] lines) {
		foreach (string line in lines)
			Host.Command (line);
	}

	/// <summary>
	/// The tests pair this with Assert.Null to see that an object was taken, closed or removed.
	/// </summary>
	internal static GameObject Find (string name) => GameObject.Find (name);

	// the menu highlights an entry in white, the others are black
	internal static bool Lit (string name) => Find (name).GetComponent<Text> ().color.r == 1;

	/// <summary>
	/// Console.Out goes back in finally, so an exception in act still restores the console before
	/// it propagates.
	/// </summary>
	internal static string Output (Action act) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>
	/// Takes the first AudioSource whose clip has that name; First throws InvalidOperationException
	/// when none matches.
	/// </summary>
	static float Volume (string clip) => UnityEngine.Object.FindObjectsOfType<AudioSource> ().First (s => s.clip.name == clip).volume;

	[Fact]
	public void Menu_moves_wraps_starts_a_new_game_and_quits () {
		Host.Start ("Menu");
		Assert.True (Lit ("New game"));
		Run ("UpArrow");
		Assert.True (Lit ("Quit"));
		// S and DownArrow each move one entry down, so from Quit they pass New game and stop on
		// Continue.
		Run ("S", "DownArrow");
		Assert.True (Lit ("Continue") && !Lit ("New game"));
		Run ("Z", "Return", "wait 1.1");
		Assert.Equal ("MainScene_0", Application.loadedLevelName);
		Assert.NotNull (Find ("Player"));
		Host.Start ("Menu");
		// In a fresh menu UpArrow wraps from New game to Quit, so Return sets Engine.quit.
		Run ("UpArrow", "Return");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Options_move_the_volume_bars_from_0_to_10_and_go_back () {
		Host.Start ("Menu");
		Run ("DownArrow", "DownArrow", "Return", "LeftArrow");
		RectTransform cursor = Find ("Sound cursor").GetComponent<RectTransform> ();
		// The cursor x maps a volume v to 200 v - 100, so one LeftArrow from full volume gives 0.9
		// and x 80.
		Assert.Equal (80, cursor.anchoredPosition.x, 3);
		Assert.Equal (0.9f, Volume ("switch_cursor"), 3);
		Run ("RightArrow", "D");
		Assert.Equal (100, cursor.anchoredPosition.x, 3);
		// Eleven presses are one more than the ten steps from 1 to 0, so reaching -100 shows that
		// the bar stops at 0, as D showed that it stops at the top.
		for (int i = 0; i < 11; i++)
			Run ("Q");
		Assert.Equal (-100, cursor.anchoredPosition.x, 3);
		Assert.Equal (0, Volume ("switch_cursor"));
		// The music bar keeps its own volume, apart from the sound bar's 0.
		Run ("DownArrow", "LeftArrow");
		Assert.Equal (0.9f, Volume ("music"), 3);
		Run ("DownArrow", "Return");
		Assert.Null (Find ("Back"));
		Assert.True (Lit ("Options"));
	}

	[Fact]
	public void Day_selection_moves_on_the_grid_and_loads_the_chosen_day () {
		Host.Start ("Menu");
		Run ("DownArrow", "Return");
		Assert.True (Lit ("Day 0"));
		Run ("DownArrow", "DownArrow", "DownArrow");
		Assert.True (Lit ("Day 1"));
		Run ("LeftArrow", "LeftArrow");
		Assert.True (Lit ("Return"));
		Run ("UpArrow");
		Assert.True (Lit ("Day 4"));
		Run ("RightArrow", "RightArrow", "RightArrow", "UpArrow", "Return");
		Assert.Null (Find ("Day 0"));
		Assert.True (Lit ("Continue"));
		// Continue opens the day grid rather than loading a day. The first selection above closed
		// the grid back to Continue, while this one loads day 5 once the fade has had its 1.1
		// seconds.
		Run ("Return", "RightArrow", "RightArrow", "DownArrow", "Return", "wait 1.1");
		Assert.Equal (5, FadeManager.currentDay);
		Assert.Equal ("MainScene_5", Application.loadedLevelName);
	}

	[Fact]
	public void Camera_turns_with_the_mouse_is_clamped_in_pitch_and_holds_still_on_an_item () {
		Host.Start ("MainScene_0");
		Transform eye = Camera.main.transform;
		// The numbers fit 15 degrees per unit. Mouse X 6 turns 90 degrees, so forward.x is 1.
		// Mouse Y 10 asks for 150 but pitch stops at 60, where forward.y is sin 60 = 0.866, and
		// Mouse Y -4 brings it back to 0.
		Run ("Mouse X 6", "Mouse X 0");
		Assert.Equal (1, eye.forward.x, 3);
		Run ("Mouse Y 10", "Mouse Y 0");
		Assert.Equal (0.866f, eye.forward.y, 3);
		// After Action takes the item, Mouse X 6 no longer turns the view, so forward stays along
		// z.
		Run ("Mouse Y -4", "Mouse Y 0", "Mouse X -6", "Mouse X 0", "Action", "wait 0.1", "Mouse X 6", "Mouse X 0");
		Assert.Equal (1, eye.forward.z, 3);
	}

	[Fact]
	public void Player_walks_jumps_again_only_after_touching_the_ground_and_climbs_the_ladder () {
		Host.Start ("MainScene_0");
		Transform player = Find ("Player").transform;
		Rigidbody body = player.GetComponent<Rigidbody> ();
		Run ("Vertical 1", "Vertical 0", "Horizontal -1", "Horizontal 0");
		// One step on each axis moves 0.1 from the start at (0, 1, 0): +z for Vertical, -x for
		// Horizontal -1.
		Assert.Equal (new Vector3 (-0.1f, 1, 0.1f).ToString (), player.position.ToString ());
		Run ("Jump");
		Assert.Equal (1, body.velocity.y);
		body.velocity = Vector3.zero;
		// With velocity zeroed and no ground touched since the first jump, this jump adds nothing.
		Run ("Jump");
		Assert.Equal (0, body.velocity.y);
		Run ("touch Ground", "Jump");
		Assert.Equal (1, body.velocity.y);
		Run ("enter Ladder", "Vertical 1", "Vertical 0");
		Assert.False (body.useGravity);
		// On the ladder Vertical climbs 0.1 in y instead of moving along z, and gravity is off.
		Assert.Equal (new Vector3 (-0.1f, 1.1f, 0.1f).ToString (), player.position.ToString ());
		Run ("leave Ladder");
		Assert.True (body.useGravity);
	}

	[Fact]
	public void Diving_fogs_lightens_gravity_uses_the_oxygen_and_drowning_respawns () {
		Host.Start ("MainScene_0");
		Transform player = Find ("Player").transform;
		Run ("Vertical 1", "Vertical 0");
		Assert.DoesNotContain ("Error", Output (() => Run ("enter Water")));
		Assert.True (RenderSettings.fog);
		// Water gravity is a third of 9.81.
		Assert.Equal (-3.27f, Physics.gravity.y, 2);
		Run ("wait 1.5");
		// At 1.5 seconds Bubble 9 is 10 wide, half of the full 20 that Rules sees on leaving
		// alive.
		Assert.Equal (10, Find ("Bubble 9").GetComponent<RectTransform> ().rect.width, 0);
		// The drowning sound comes at 30.1 seconds in the water, yet the player stays at z 0.1
		// until one more second has passed.
		Assert.Contains ("Sound: drowning", Output (() => Run ("wait 28.6")));
		Assert.Equal (0.1f, player.position.z, 3);
		Run ("wait 1");
		Assert.Equal (0, player.position.z);
		Assert.DoesNotContain ("swim_out", Output (() => Run ("leave Water", "wait 1")));
		Assert.False (RenderSettings.fog);
		// After drowning, leaving gives twice 9.81, not the plain -9.81 seen when the player
		// leaves alive.
		Assert.Equal (-19.62f, Physics.gravity.y, 2);
	}

	[Fact]
	public void The_ocean_brings_the_player_back_to_the_start () {
		Host.Start ("MainScene_0");
		Transform player = Find ("Player").transform;
		Run ("Vertical 1", "Vertical 0", "touch Ocean");
		// The ocean returns the player only after a delay, so z is still 0.1 at first.
		Assert.Equal (0.1f, player.position.z, 3);
		Run ("wait 1.1");
		Assert.Equal (0, player.position.z);
	}

	[Fact]
	public void Pages_are_counted_held_before_the_camera_and_the_last_brings_the_night () {
		Host.Start ("MainScene_0");
		Text count = Find ("NbPages").GetComponent<Text> ();
		// The page count stays hidden until the first page is taken.
		Assert.False (count.enabled);
		Run ("Action", "wait 0.1");
		Assert.Equal ("Pages : 1 / 3", count.text);
		Assert.Equal (1, Find ("Page 1").transform.position.z, 3);
		// Action, a 30 degree turn and Action reach each of the next two pages; by the end Page 1
		// no longer exists.
		Run ("Action", "Mouse X 2", "Mouse X 0", "Action", "wait 0.1", "Action", "Mouse X 2", "Mouse X 0", "Action", "wait 0.1");
		Assert.Null (Find ("Page 1"));
		Assert.Equal ("Pages : 3 / 3", count.text);
		Assert.Equal (2, Find ("Page 3").transform.localScale.x);
		// Three seconds after the last Action, page 3 is gone and the night has come.
		Run ("Action", "wait 3.1");
		Assert.Null (Find ("Page 3"));
		Assert.True (Bed.mustSleep);
	}

	[Fact]
	public void The_dynamite_is_taken_then_a_dive_brings_the_night () {
		Host.Start ("MainScene_0");
		// Diving before the dynamite is taken does not set Bed.mustSleep; the dynamite lies 90
		// degrees to the right.
		Run ("enter Water", "leave Water", "wait 3.1");
		Assert.False (Bed.mustSleep);
		Run ("Mouse X 6", "Mouse X 0", "Action", "enter Water", "wait 3.1");
		Assert.Null (Find ("Dynamite"));
		Assert.True (Bed.mustSleep);
	}

	[Fact]
	public void The_coin_goes_in_the_telescope_slot_and_the_telescope_buttons_stay_in () {
		Host.Start ("MainScene_0");
		Transform player = Find ("Player").transform;
		// 120 degrees faces the coin, and the telescope slot lies another 30 degrees on.
		Run ("Mouse X 8", "Mouse X 0", "Action", "wait 0.3");
		Assert.Null (Find ("Coin"));
		Run ("Mouse X 2", "Mouse X 0", "Action", "Vertical 1", "Vertical 0");
		Assert.True (FenteTelescope.isInTelescope);
		// Inside the telescope, walking does not move the player.
		Assert.Equal (0, player.position.z);
		Run ("Action");
		Assert.False (FenteTelescope.isInTelescope);
		Run ("Mouse X 2", "Mouse X 0", "Action");
		// A pressed button keeps its z of -2.1 after the Action.
		Assert.Equal (-2.1f, Find ("TelescopeButton 1").transform.position.z, 3);
	}

	[Fact]
	public void The_cave_button_opens_the_doors_to_their_limits () {
		Host.Start ("MainScene_0");
		Run ("Mouse X 16", "Mouse X 0", "wait 1");
		// The door holds its closed position until Action presses the button at 240 degrees.
		Assert.Equal (0.5f, Find ("RightDoor").transform.localPosition.x);
		Run ("Action", "wait 2");
		Assert.InRange (Find ("RightDoor").transform.localPosition.x, 2.3f, 2.35f);
		Assert.InRange (Find ("LeftDoor").transform.localPosition.x, -3.7f, -3.6f);
	}

	[Fact]
	public void The_reactor_ends_the_day_and_the_new_day_has_its_own_player () {
		Host.Start ("MainScene_0");
		// The reactor lies at 270 degrees.
		Run ("Mouse X 18", "Mouse X 0", "Action", "wait 1.1");
		Assert.Equal ("MainScene_1", Application.loadedLevelName);
		Run ("Vertical 1", "Vertical 0", "touch Ocean", "wait 1.1");
		// The ocean respawn works in the new scene, so day 1 has its own Player at z 0.
		Assert.Equal (0, Find ("Player").transform.position.z);
	}

	[Fact]
	public void At_night_the_player_must_reach_the_bed_or_die () {
		Host.Start ("MainScene_0");
		Transform player = Find ("Player").transform;
		Text retry = Find ("Retry").GetComponent<Text> ();
		Run ("enter TriggerNight", "wait 3.1");
		Assert.False (Bed.mustSleep);
		// TriggerNight alone did nothing; after Interupt it shows MsgBed.
		Run ("enter Interupt", "enter TriggerNight", "wait 3.1");
		Assert.True (Find ("MsgBed").GetComponent<Text> ().enabled);
		Run ("Vertical 1", "Vertical 0", "wait 31");
		Assert.Equal (0, player.position.z);
		Assert.True (retry.enabled);
		// Retry is fading in or out after 31 seconds, and six seconds later it is fully
		// transparent.
		Assert.InRange (retry.color.a, 0.1f, 0.9f);
		Run ("wait 6");
		Assert.True (retry.color.a <= 0);
		Run ("Mouse X 20", "Mouse X 0", "Action", "wait 1.1");
		Assert.Equal ("MainScene_1", Application.loadedLevelName);
	}

	[Fact]
	public void Renderers_and_the_sky_change_colour_and_the_sky_is_grey_again_on_quit () {
		Host.Start ("MainScene_0");
		// The 0.1 wait lets the first colours be set before they are read.
		Run ("wait 0.1");
		Material ground = Find ("Ground").GetComponent<Renderer> ().material;
		Color first = ground.color, sky = RotateSkybox.skyboxMat.GetColor ("_Tint");
		Run ("wait 3");
		Assert.NotEqual (first, ground.color);
		Assert.NotEqual (sky, RotateSkybox.skyboxMat.GetColor ("_Tint"));
		Application.Quit ();
		Assert.Equal (new Color (0.5f, 0.5f, 0.5f), RotateSkybox.skyboxMat.GetColor ("_Tint"));
	}

	[Fact]
	public void The_reflection_ray_draws_the_view_ray_and_its_reflections () {
		string log = Output (() => {
			Host.Start ("MainScene_0");
			// Mouse Y -8 is left on, so pitch runs to -60; Mouse X 1 then yaws 15 degrees.
			Run ("Mouse Y 10", "Mouse Y 0", "Mouse Y -8", "Mouse X 1", "Mouse X 0");
		});
		// page 1, back to the player, page 1 again
		Assert.Contains ("Ray from (0.00, 1.80, 0.00) by (0.00, 0.00, 1.75) RGBA(0.000, 0.000, 1.000, 1.000)", log);
		Assert.Contains ("Ray from (0.00, 1.80, 1.75) by (0.00, 0.00, -1.25) RGBA(1.000, 0.000, 0.000, 1.000)", log);
		Assert.Contains ("Ray from (0.00, 1.80, 0.50) by (0.00, 0.00, 1.25) RGBA(0.000, 1.000, 0.000, 1.000)", log);
		// the sky; then the ground and the sky
		Assert.Contains ("Ray from (0.00, 1.80, 0.00) by (0.00, 21.65, 12.50) RGBA(0.000, 0.000, 1.000, 1.000)", log);
		// Dropping 1.8 at pitch -60 covers 1.8 / tan 60 = 1.04 across the ground, split as 0.27 =
		// 1.04 sin 15 along x and 1.00 along z.
		Assert.Contains ("Ray from (0.00, 1.80, 0.00) by (0.27, -1.80, 1.00) RGBA(0.000, 0.000, 1.000, 1.000)", log);
		Assert.Contains ("Ray from (0.27, 0.00, 1.00) by (3.24, 21.65, 12.07) RGBA(1.000, 0.000, 0.000, 1.000)", log);
	}
}
