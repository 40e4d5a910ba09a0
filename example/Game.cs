// The host's part, which Unity itself would do: registers the title scene and the kitchen, runs the frames,
// turns typed lines into input and prints what a screen would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Game {
	public bool ended;
	/// <summary>
	/// Each object's description at the previous Show; comparing against it prints only the objects
	/// that appeared, changed or went.
	/// </summary>
	Dictionary<GameObject, string> seen = new Dictionary<GameObject, string> ();

	public Game () {
		Application.quitting += () => ended = true;
		SceneManager.builders [0] = Kitchen.BuildTitle;
		SceneManager.builders [1] = Kitchen.Build;
		SceneManager.LoadScene (0);
	}

	static PlayerControl player => Object.FindObjectsOfType<PlayerControl> ().FirstOrDefault ();

	// Plays one typed line, runs the game on 0.2 s, and returns the sounds and the screen.
	public string Line (string line) {
		TextWriter console = Console.Out;
		StringWriter screen = new StringWriter ();
		// Console lines written while playing, such as sounds, end up in screen; finally restores
		// the console even if Play throws.
		Console.SetOut (screen);
		try {
			Play (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
		} finally {
			Console.SetOut (console);
		}
		Show (screen);
		return screen.ToString ();
	}

	void Play (string[] words) {
		// The first numeric word splits the line: "Horizontal 1 0.5" gives name Horizontal, value
		// 1 and 0.5 s, while "wait 2" waits 2 s.
		int at = Array.FindIndex (words, w => float.TryParse (w, out _));
		string name = string.Join (" ", at < 0 ? words : words.Take (at));
		float value = at < 0 ? 0 : float.Parse (words [at]);
		float seconds = at >= 0 && at + 1 < words.Length ? float.Parse (words [at + 1]) : 0;
		// Find sees only active objects, so menu commands apply only while the pause menu shows;
		// otherwise "resume" becomes a button.
		bool menu = GameObject.Find ("PauseMenu") != null;
		Dictionary<string, float> axes = new Dictionary<string, float> ();
		string button = null;
		if (name == "wait")
			seconds = value;
		else if (name.StartsWith ("look ") && player != null)
			axes = Aim (name.Substring (5));
		else if (menu && name == "resume")
			player.resumeGame ();
		else if (menu && name == "exit")
			player.exitGame ();
		else if (menu && name == "sensitivity")
			player.MouseSensitivity (value);
		else if (at >= 0)
			axes [name] = value;
		else
			button = name;
		// At 0.02 s per frame, 0.5 s holds 25 frames, and never fewer than one; 10 idle frames
		// follow so effects play out.
		int held = Math.Max (1, (int)Math.Round (seconds / Time.deltaTime));
		for (int frame = 0; frame < held + 10 && !ended; frame++) {
			// Engine.Frame clears input after every frame, so the button goes in once but axes are
			// rewritten on each held frame.
			if (frame == 0) {
				Input.anyKeyDown = true;
				if (button != null)
					Input.buttons.Add (button);
			}
			if (frame < held)
				foreach (var axis in axes)
					Input.axes [axis.Key] = axis.Value;
			Engine.Frame ();
		}
	}

	// The mouse movement that turns the view toward the named object.
	static Dictionary<string, float> Aim (string target) {
		GameObject thing = GameObject.Find (target);
		if (thing == null)
			return new Dictionary<string, float> ();
		Transform eye = Camera.main.transform;
		Vector3 to = thing.transform.position - eye.position, ahead = eye.forward;
		// Yaw and pitch differences, in degrees, between the direction to the target and the
		// view's forward direction.
		float turn = (MathF.Atan2 (to.x, to.z) - MathF.Atan2 (ahead.x, ahead.z)) * 180 / MathF.PI;
		float lift = (MathF.Asin (to.y / to.magnitude) - MathF.Asin (ahead.y)) * 180 / MathF.PI;
		return new Dictionary<string, float> {
			["Mouse X"] = ((turn + 540) % 360 - 180) / player.mouseSensitivity,
			["Mouse Y"] = lift / player.mouseSensitivity
		};
	}

	// The texts that show, what the crosshair rests on, what is held, and what appeared, moved or went.
	void Show (TextWriter screen) {
		foreach (Text text in Object.FindObjectsOfType<Text> ()) {
			// A text whose parent's first child is a text prints as "key: text", and that key is
			// skipped; an E prompt prints "E: ".
			Text key = text.transform.parent?.GetChild (0).GetComponent<Text> ();
			if (key != text)
				screen.WriteLine ("  " + (key == null ? "" : key.text + ": ") + text.text);
		}
		Camera eye = Camera.main;
		if (eye != null && Physics.Raycast (eye.transform.position, eye.transform.forward, out RaycastHit hit, 10f))
			screen.WriteLine ("  crosshair on: " + hit.transform.name);
		foreach (Transform held in Children (player?.trayCamera.transform))
			screen.WriteLine ("  holding: " + held.name + string.Concat (Children (held).Select (t => ", " + t.name)));
		Dictionary<GameObject, string> now = Object.FindObjectsOfType<Transform> ()
			.Where (t => t.root.name != "Canvas" && t.GetComponent<Text> () == null).ToDictionary (t => t.gameObject, Describe);
		foreach (var thing in now)
			if (!seen.TryGetValue (thing.Key, out string was) || was != thing.Value)
				screen.WriteLine ($"  {thing.Key.name} {thing.Value}");
		foreach (GameObject gone in seen.Keys.Except (now.Keys))
			screen.WriteLine ($"  {gone.name} gone");
		seen = now;
	}

	/// <summary>
	/// A null transform gives an empty sequence, which covers a missing player.
	/// </summary>
	static IEnumerable<Transform> Children (Transform t) => Enumerable.Range (0, t?.childCount ?? 0).Select (i => t.GetChild (i));

	static string Describe (Transform t) {
		Animator animator = t.GetComponent<Animator> ();
		ParticleSystem stream = t.GetComponent<ParticleSystem> ();
		// Children are described only by their parent's name, so moving along with the parent
		// prints no change.
		return (t.parent == null ? "at " + t.position : "in " + t.parent.name) + (animator?.state == null ? "" : " " + animator.state)
			+ (stream != null && stream.emission.enabled ? " pouring" : "");
	}
}
