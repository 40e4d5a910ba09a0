// Stand-in for the Unity engine (not Unity's code): the frame loop, coroutines, scenes and the devices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		// Runs to the first yield at once.
		public void StartCoroutine (IEnumerator routine) => Engine.Resume (this, routine);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 s on every frame in this stub, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static readonly float deltaTime = 0.02f;
	}

	// The host's side of the engine: it runs one frame at a time.
	public static class Engine {
		internal static double now;
		internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> waiting = new List<(MonoBehaviour, IEnumerator, double)> ();

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ())
				waiting.Add ((owner, routine, now + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime)));
		}
		internal static void Call (object target, string method, params object[] args) =>
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);

		public static void Frame () {
			SceneManagement.SceneManager.LoadDue ();
			now += Time.deltaTime;
			Physics.Step ();
			List<MonoBehaviour> live = Object.FindObjectsOfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour b in live)
				if (started.Add (b))
					Call (b, "Start");
			foreach (MonoBehaviour b in live)
				if (b.enabled)
					Call (b, "Update");
			List<(MonoBehaviour owner, IEnumerator routine, double due)> due = waiting.Where (r => now >= r.due - 1e-6).ToList ();
			waiting.RemoveAll (due.Contains);
			foreach (var r in due)
				Resume (r.owner, r.routine);
			foreach (GameObject g in doomed)
				Remove (g);
			doomed.Clear ();
			Input.Clear ();
		}

		// Takes the object and its children out of the scene, and their coroutines with them.
		internal static void Remove (GameObject g) {
			foreach (Transform t in g.transform.Tree (true))
				GameObject.all.Remove (t.gameObject);
			g.transform.Attach (null);
			waiting.RemoveAll (r => !GameObject.all.Contains (r.owner.gameObject));
		}
	}

	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static readonly HashSet<string> buttons = new HashSet<string> ();
		public static bool anyKeyDown;
		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out float value) ? value : 0f;
		public static bool GetButtonDown (string buttonName) => buttons.Contains (buttonName);
		internal static void Clear () {
			axes.Clear ();
			buttons.Clear ();
			anyKeyDown = false;
		}
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Application {
		public static event Action quitting;
		public static void Quit () => quitting?.Invoke ();
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type argument is ignored here, unlike Unity, which adds the required component when
		/// the class is added to an object.
		/// </summary>
		public RequireComponent (Type type) { }
	}

	public class Camera : Behaviour {
		public static Camera main => Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.gameObject.tag == "MainCamera");
	}

	public class AudioClip : Object { }

	// The speaker writes a line naming each clip it plays.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play () => PlayClipAtPoint (clip, transform.position, 1f);
		/// <summary>
		/// Ignores position and volume and only prints the clip's name, unlike Unity, which plays
		/// the clip at that point through a temporary source.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) => Console.WriteLine ("  sound: " + clip.name);
	}

	public class ParticleSystem : Component {
		bool emitting;
		public EmissionModule emission => new EmissionModule { system = this };
		public struct EmissionModule {
			internal ParticleSystem system;
			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}
	}

	public class Animator : Behaviour {
		public string state;
		public void Play (string stateName) => state = stateName;
	}

	public class AsyncOperation {
		public bool isDone;
		internal int buildIndex;
		internal double due;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// What the host registers: the builder of each build index's scene.
		public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action> ();
		static readonly List<AsyncOperation> loading = new List<AsyncOperation> ();

		public static void LoadScene (int buildIndex) {
			loading.Clear ();
			Build (buildIndex);
		}
		// A load takes half a second of frames; then the old scene's objects go and the new ones come.
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) {
			AsyncOperation operation = new AsyncOperation { buildIndex = sceneBuildIndex, due = Engine.now + 0.5 };
			loading.Add (operation);
			return operation;
		}
		internal static void LoadDue () {
			foreach (AsyncOperation operation in loading.Where (o => Engine.now >= o.due).ToList ()) {
				loading.Remove (operation);
				Build (operation.buildIndex);
				operation.isDone = true;
			}
		}
		static void Build (int buildIndex) {
			foreach (GameObject g in GameObject.all.Where (g => g.transform.parent == null).ToList ())
				Engine.Remove (g);
			builders [buildIndex] ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
