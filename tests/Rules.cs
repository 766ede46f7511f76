/*
 * Checks edge cases with the Jobs helpers: Escape paths in the menu, actions out of reach or
 * against an object's rule, leaving the water alive, and MouseLook.ClampAngle on its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Jobs;

/**
 * The rules, branches and error paths that the jobs rest on
 */
public class Rules {

	[Fact]
	public void Menu_escape_returns_to_the_entry_that_opened_a_panel_and_a_started_fade_locks_the_cursor () {
		Host.Start ("Menu");
		Run ("DownArrow", "DownArrow", "Return", "UpArrow");
		Assert.True (Lit ("Back"));
		Run ("Escape");
		Assert.True (Lit ("Options"));
		Run ("UpArrow", "Return", "Escape");
		Assert.Null (Find ("Day 0"));
		Assert.True (Lit ("Continue"));
		// Once Return on New game starts the fade, DownArrow no longer moves the highlight, so the
		// second Return does not quit.
		Run ("UpArrow", "Return", "DownArrow", "Return");
		Assert.True (Lit ("New game"));
		Assert.False (Engine.quit);
	}

	[Fact]
	public void Objects_react_only_within_reach_and_as_their_rules_allow () {
		Host.Start ("MainScene_0");
		Run ("Mouse X 10", "Mouse X 0", "Action");
		Assert.False (FenteTelescope.isInTelescope);
		Run ("Mouse X 10", "Mouse X 0", "Action");
		Assert.False (Bed.isSleeping);
		FenteTelescope.havePiece = true;
		// With havePiece set by hand, the coin at 120 degrees is no longer taken.
		Run ("Mouse X -12", "Mouse X 0", "Action", "wait 0.3");
		Assert.NotNull (Find ("Coin"));
		// Stepping back puts the reactor out of reach, so Action loads nothing.
		Run ("Mouse X 10", "Mouse X 0", "Vertical -1", "wait 0.3", "Vertical 0", "Action", "wait 1.1");
		Assert.NotNull (Find ("Reactor"));
		Assert.Equal ("MainScene_0", Application.loadedLevelName);
	}

	[Fact]
	public void Leaving_the_water_alive_restores_gravity_and_oxygen_and_strokes_repeat_in_the_water () {
		Host.Start ("MainScene_0");
		Rigidbody body = Find ("Player").GetComponent<Rigidbody> ();
		Run ("Jump", "enter Water");
		Assert.Equal (0.2f, body.velocity.y, 3);
		Run ("wait 4");
		RectTransform bubble = Find ("Bubble 9").GetComponent<RectTransform> ();
		Assert.True (bubble.rect.width < 1);
		body.velocity = Vector3.zero;
		Run ("Jump");
		Assert.Equal (1, body.velocity.y);
		Assert.Contains ("Sound: swim_out", Output (() => Run ("leave Water")));
		Assert.Equal (-9.81f, Physics.gravity.y, 3);
		Assert.Equal (20, bubble.rect.width);
		Assert.Null (Find ("Oxygen"));
	}

	[Fact]
	public void ClampAngle_moves_by_one_turn_before_clamping () {
		// Angles past ±360 move one turn first: -370 gives -10. -300 is not moved and clamps to
		// -60.
		Assert.Equal (-10, MouseLook.ClampAngle (-370, -360, 360));
		Assert.Equal (10, MouseLook.ClampAngle (370, -360, 360));
		Assert.Equal (-60, MouseLook.ClampAngle (-300, -60, 60));
	}
}
