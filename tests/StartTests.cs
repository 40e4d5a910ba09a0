/*
 * Defines Play, the base of every test class, along with the tests for starting, walking and
 * pausing. Each test owns a new Game. Say feeds typed lines to it in order and joins the outputs,
 * and tests search that text for prompts or "sound:" lines. Objects are found by name across the
 * whole scene, and scene loaders sit in a static table, so all games share global state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays typed lines into a new game, as a player does.
public class Play {
	protected readonly Game game = new Game ();
	protected string Say (params string[] lines) => string.Concat (lines.Select (game.Line));
	protected static Transform Find (string name) => GameObject.Find (name)?.transform;
	/// <summary>
	/// Positions within 0.02 units of each other count as equal.
	/// </summary>
	protected static void Near (Vector3 expected, Vector3 actual) => Assert.True ((expected - actual).magnitude < 0.02f, $"{actual} is not {expected}");
}

public class StartTests : Play {
	[Fact]
	public void AKeyShowsLoadingAndLoadsTheKitchenOnce () {
		Action build = SceneManager.builders [1];
		int loads = 0;
		// The kitchen loader is wrapped to count its calls; the extra keys and the wait must not
		// load it a second time.
		SceneManager.builders [1] = () => { loads++; build (); };
		Assert.Contains ("Loading...", Say ("x"));
		Say ("y", "wait 1", "z");
		Assert.Equal (1, loads);
		Assert.NotNull (Find ("Player").GetComponent<PlayerControl> ());
	}

	[Fact]
	public void BuildConstantsReadAsBuilt () {
		Assert.Equal (new DateTime (2018, 1, 12), BuildConstants.buildDate.Date);
		Assert.Equal ("1.0.1107.5120", BuildConstants.version);
		Assert.Equal (BuildConstants.Platform.PC, BuildConstants.platform);
	}
}

public class WalkTests : Play {
	public WalkTests () => Say ("x", "wait 1");

	[Fact]
	public void TheMouseTurnsAndTheAxesWalkTheWayThePlayerFaces () {
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);
		Near (new Vector3 (0, 0.9f, 0), Find ("Player").position);
		Say ("Mouse X 6", "Vertical 1 0.2");
		Near (new Vector3 (0.5f, 0.9f, 0.87f), Find ("Player").position);
		Say ("Horizontal 1 0.2");
		Near (new Vector3 (1.37f, 0.9f, 0.37f), Find ("Player").position);
	}

	[Fact]
	public void ThePitchStaysWithinTheVerticalRange () {
		Say ("Mouse Y -100");
		// A forward y of minus or plus sin(pi/3) means the pitch stops at 60 degrees each way.
		Assert.Equal (-MathF.Sin (MathF.PI / 3), Camera.main.transform.forward.y, 3);
		Say ("Mouse Y 100");
		Assert.Equal (MathF.Sin (MathF.PI / 3), Camera.main.transform.forward.y, 3);
	}

	[Fact]
	public void AFootstepSoundsEvery066SecondsWalkingForwardAndNoneBack () {
		// Splitting on the sound text gives one more piece than there are occurrences: three
		// footsteps give four pieces.
		Assert.Equal (3, Say ("Vertical 1 1.5").Split ("sound: footstep").Length - 1);
		Assert.DoesNotContain ("sound", Say ("Vertical -1 1.5"));
	}
}

public class PauseTests : Play {
	public PauseTests () => Say ("x", "wait 1", "look plate");

	[Fact]
	public void PauseShowsTheMenuAndFreezesThePlayerUntilPausedAgain () {
		string paused = Say ("Pause");
		Assert.Contains ("Paused", paused);
		Assert.DoesNotContain ("E: Pick Up", paused);
		Assert.Equal (CursorLockMode.None, Cursor.lockState);
		Assert.True (Cursor.visible);
		Say ("Mouse X 20", "Vertical 1 1");
		// While paused, mouse and walking input leave the player at its start point.
		Near (Vector3.zero, Find ("Player").position - new Vector3 (0, 0.9f, 0));
		Assert.Contains ("E: Pick Up", Say ("Pause"));
		Assert.Null (Find ("PauseMenu"));
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);
	}

	[Fact]
	public void TheMenuResumesSetsTheSensitivityAndExits () {
		Say ("Pause", "sensitivity 1", "resume");
		Assert.Null (Find ("PauseMenu"));
		Assert.False (Cursor.visible);
		Vector3 ahead = Find ("Player").forward;
		Say ("Mouse X 90");
		// At sensitivity 1, a horizontal mouse move of 90 turns the player exactly 90 degrees.
		Near (Quaternion.Euler (0, 90, 0) * ahead, Find ("Player").forward);
		Say ("Pause", "exit");
		Assert.True (game.ended);
	}
}
