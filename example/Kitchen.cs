// The host's part: the title scene and the kitchen, built in code because the scene files are not written.
// Names, tags and children are the ones PlayerControl tests.
using UnityEngine;
using UnityEngine.UI;

public static class Kitchen {
	/// <summary>
	/// Null until Build sets it; a Prefab called earlier would put its object in the running scene.
	/// </summary>
	static GameObject prefabs;

	// An object at a local position, with a box collider of the given size unless that is zero.
	static GameObject Make (string name, double x, double y, double z, double width = 0, double height = 0, double depth = 0, string tag = "Untagged", GameObject parent = null) {
		GameObject g = new GameObject (name) { tag = tag };
		// The parent is set before localPosition, so x, y and z are relative to the parent's
		// position.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3 ((float)x, (float)y, (float)z);
		// A zero width means no collider whatever the other sizes are, so ray casts and the
		// crosshair pass through the object.
		if (width > 0)
			g.AddComponent<BoxCollider> ().size = new Vector3 ((float)width, (float)height, (float)depth);
		return g;
	}

	// Prefabs are kept under an inactive object, out of the running scene.
	static GameObject Prefab (string name, double width = 0, double height = 0, double depth = 0, string tag = "Untagged") =>
		Make (name, 0, 0, 0, width, height, depth, tag, prefabs);

	static GameObject Say (GameObject g, string text) {
		g.AddComponent<Text> ().text = text;
		return g;
	}

	static GameObject Prompt (GameObject canvas, string key) {
		GameObject prompt = Make (key + "_prompt", 0, 0, 0, parent: canvas);
		// The key child is added first because Game.Show takes a parent's first child as the
		// label, printing "E: " plus the text.
		Say (Make ("key", 0, 0, 0, parent: prompt), key);
		Say (Make ("text", 0, 0, 0, parent: prompt), "");
		return prompt;
	}

	static AudioClip Clip (string name) => new AudioClip { name = name };

	static void Juicer (string name, double x, double y, double z, double size, double buttonX, double buttonY, double streamX, double streamY) {
		// Each stream's x lands on -3, the west counter's centre line: Apple is -4 + 1 and Coffee
		// is -2.476 - 0.524. The stream has no collider, only the emitter and the pour sound.
		GameObject juicer = Make (name + "_juicer", x, y, z, size, size, size, "JuiceSet");
		Make (name + "_button", buttonX, buttonY, 0, 0.15, 0.15, 0.15, "JuiceButton", juicer);
		GameObject stream = Make (name + "_stream", streamX, streamY, 0, parent: juicer);
		stream.AddComponent<ParticleSystem> ();
		stream.AddComponent<AudioSource> ().clip = Clip ("juice_pour");
	}

	public static void BuildTitle () {
		Make ("Main Camera", 0, 1, -10, tag: "MainCamera").AddComponent<Camera> ();
		GameObject loading = Say (Make ("Loading", 0, 0, 0), "Loading...");
		// Inactive from the start, and handed to TitleScreen as its loading text.
		loading.SetActive (false);
		Make ("Title", 0, 0, 0).AddComponent<TitleScreen> ().loadingText = loading;
	}

	public static void Build () {
		prefabs = Make ("Prefabs", 0, 0, 0);
		// Inactive, so this object and everything under it are skipped by FindObjectsOfType and
		// GameObject.Find, and get no Start or Update.
		prefabs.SetActive (false);
		Make ("Floor", 0, -0.5, 0, 20, 1, 20);

		/* the player rig */
		GameObject player = Make ("Player", 0, 1, 0);
		CharacterController body = player.AddComponent<CharacterController> ();
		// The controller's box is 0.4 × 1.8 × 0.4; at y 1 its bottom is at 0.1, above the floor
		// top at 0.
		body.height = 1.8f;
		body.radius = 0.2f;
		GameObject eye = Make ("Main Camera", 0, 0.7, 0, tag: "MainCamera", parent: player);
		eye.AddComponent<Camera> ();
		PlayerControl control = player.AddComponent<PlayerControl> ();
		// Under the camera, so held things move with the view; Game.Show lists its children as
		// what is held.
		control.trayCamera = Make ("TrayCamera", 0, 0, 0, parent: eye);
		// The root named Canvas keeps the prompts out of Game.Show's change list.
		GameObject canvas = Make ("Canvas", 0, 0, 0);
		control.eTextObject = Prompt (canvas, "E");
		control.fTextObjectThrow = Prompt (canvas, "F");
		control.fTextObjectPlace = Prompt (canvas, "F");
		control.rTextObject = Prompt (canvas, "R");
		// The canvas's first child, E_prompt, has no Text, so the pause menu prints without a
		// label.
		control.PauseMenu = Say (Make ("PauseMenu", 0, 0, 0, parent: canvas), "Paused: resume | sensitivity N | exit");
		control.PauseMenu.SetActive (false);
		control.stepArray = new[] { Clip ("footstep1"), Clip ("footstep2"), Clip ("footstep3"), Clip ("footstep4") };

		/* the table, with things to pick up, the tray and the folder */
		Make ("Table", 0, 0.4, 3, 2, 0.8, 1.2, "Table");
		// The table top is 0.4 + 0.8 / 2 = 0.8; the plate at 0.85 with height 0.1 rests exactly on
		// it, as does the tray at 0.82 with height 0.04.
		Make ("plate", -0.6, 0.85, 3, 0.2, 0.1, 0.2, "Pickup");
		Make ("Bowl", -0.2, 0.85, 3.3, 0.2, 0.1, 0.2, "Pickup");
		Make ("donut", 0.2, 0.85, 3.3, 0.15, 0.1, 0.15, "Pickup");
		Make ("tray", 0.6, 0.82, 3, 0.5, 0.04, 0.4, "Tray");
		control.heldTrayPrefab = Prefab ("held_tray", 4, 0.3, 6, "Tray");
		for (int i = 0; i < 4; i++)
			Make ("rim", 0, 0, 0, parent: control.heldTrayPrefab);
		GameObject folder = Make ("folder", 0.7, 0.83, 3.4, 0.3, 0.04, 0.4, "Folder");
		// The Rigidbody makes the physics pull the folder down; its bottom, 0.83 - 0.02 = 0.81, is
		// just above the table top.
		folder.AddComponent<Rigidbody> ();
		Make ("cover", 0, 0, 0, parent: folder);
		Make ("page", 0, 0, 0, parent: Make ("pages", 0, 0, 0, parent: folder));
		Make ("spring", 0, 0, 0, parent: Make ("clip", 0, 0, 0, parent: folder));
		Make ("bin", -1.5, 0.4, 1.5, 0.8, 0.8, 0.8).AddComponent<Killzone> ();

		/* the toaster counter: two slots at the toaster's root + (0.4, 0, 0.03) and - (0.4, 0, -0.03) */
		Make ("counter", 2.5, 0.45, 3, 2, 0.9, 1.2);
		GameObject toaster = Make ("toaster", 2, 1.1, 3, 0.4, 0.4, 0.4, "Toaster");
		control.toasterHandle = Make ("toasterHandle", 0, 0.1, 0.25, parent: toaster);
		// The slots sit at the toaster's x 2 ∓ 0.4 and z 3 + 0.03, with their bottoms on the
		// counter top at 0.45 + 0.9 / 2 = 0.9.
		Make ("toaster_slot", 1.6, 0.925, 3.03, 0.2, 0.05, 0.2);
		Make ("toaster_slot", 2.4, 0.925, 3.03, 0.2, 0.05, 0.2);
		Make ("bread", 3.2, 0.95, 2.7, 0.25, 0.1, 0.25, "Toastable");
		Make ("bagel", 3.2, 0.95, 3, 0.25, 0.1, 0.25, "Toastable");
		Make ("english_muffin", 3.2, 0.95, 3.3, 0.25, 0.1, 0.25, "Toastable");
		control.toastedBread = Prefab ("bread_toasted", 0.25, 0.1, 0.25, "Toastable");
		control.toastedBagel = Prefab ("bagel_toasted", 0.25, 0.1, 0.25, "Toastable");

		/* the south counter: the knife, the tubs and the waffle maker */
		Make ("counter_south", 0, 0.45, -3.5, 4, 0.9, 1.4);
		// The south counter's top is also 0.9; the knife at 0.92 ± 0.02 and the tubs at 0.975 ±
		// 0.075 sit on it.
		Make ("knife", -1.5, 0.92, -3, 0.3, 0.04, 0.05, "Knife");
		Make ("tub_pjam", 0.8, 0.975, -3, 0.15, 0.15, 0.15, "Tub");
		Make ("tub_peanut", 1.1, 0.975, -3, 0.15, 0.15, 0.15, "Tub");
		Make ("tub_cc", 1.4, 0.975, -3, 0.15, 0.15, 0.15, "Tub");
		GameObject butter = Make ("tub_butter", 1.7, 0.975, -3, 0.15, 0.15, 0.15, "Tub");
		// Local 0.1 above the tub puts the lid at world 1.075, with its bottom at 1.05 on the
		// tub's top.
		Make ("butter_lid", 0, 0.1, 0, 0.15, 0.05, 0.15, "Pickup", butter);
		Make ("butter", 0, 0, 0, parent: butter);
		// The spread prefabs have no collider and stay Untagged.
		control.knifePjam = Prefab ("spreading_knife_pj");
		control.knifePeanut = Prefab ("spreading_knife_pe");
		control.knifeCC = Prefab ("spreading_knife_cc");
		control.knifeButter = Prefab ("spreading_knife_bu");
		control.breadPjam = Prefab ("bread_pjam");
		control.breadPeanut = Prefab ("bread_peanut");
		control.breadCC = Prefab ("bread_cc");
		control.breadButter = Prefab ("bread_butter");
		control.bagelPjam = Prefab ("bagel_pjam");
		control.bagelPeanut = Prefab ("bagel_peanut");
		control.bagelCC = Prefab ("bagel_cc");
		control.bagelButter = Prefab ("bagel_butter");
		control.emPjam = Prefab ("muffin_pjam");
		control.emPeanut = Prefab ("muffin_peanut");
		control.emCC = Prefab ("muffin_cc");
		control.emButter = Prefab ("muffin_butter");
		GameObject waffleBody = Make ("waffle_body", 0, 0, 0, parent: Make ("waffle_maker", 0, 1, -1.5));
		// Local to waffle_body at (0, 1, -1.5), so the plate lands at world (0, 0.95, -3), with
		// its bottom on the south counter top.
		Make ("waffle_plate", 0, -0.05, -1.5, 0.5, 0.1, 0.5, "Wafflemaker", waffleBody);
		// Game.Show prints this animator's state next to the lid.
		Make ("waffle_lid", 0, 0.2, -1.5, parent: waffleBody).AddComponent<Animator> ();
		Make ("batter", 0, 0, 0, parent: Make ("waffle_mix", -0.8, 1, -3, 0.15, 0.2, 0.15, "Wafflemix"));
		control.waffleMix = Prefab ("waffle_batter");
		control.cookedWaffle = Prefab ("waffle", 0.3, 0.05, 0.3);
		// FreezePosition makes Physics.Step skip the body, so cooked waffles stay where they are
		// placed instead of falling.
		control.cookedWaffle.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition;

		/* the west counter: the juicers, each with its cup slot over the counter, and the cups */
		Make ("counter_west", -3, 0.45, 0, 1, 0.9, 6);
		Juicer ("Apple", -4, 3.05, -1, 0.8, 0.5, -0.3, 1, -1);
		Juicer ("Orange", -4, 3.05, 0, 0.8, 0.5, -0.3, 1, -1);
		Juicer ("Coffee", -2.476, 1.35, 1, 0.3, 0, 0.25, -0.524, -0.15);
		Make ("juice_glass", -3, 1, -2.2, 0.15, 0.2, 0.15, "Cup");
		Make ("mug", -3, 1, 2.2, 0.15, 0.2, 0.15, "Cup");
		// The filled cups keep the empty cups' size and Cup tag.
		control.AppleGlass = Prefab ("apple_glass", 0.15, 0.2, 0.15, "Cup");
		control.OrangeGlass = Prefab ("orange_glass", 0.15, 0.2, 0.15, "Cup");
		control.CoffeeGlass = Prefab ("coffee_glass", 0.15, 0.2, 0.15, "Cup");
		control.AppleMug = Prefab ("apple_mug", 0.15, 0.2, 0.15, "Cup");
		control.OrangeMug = Prefab ("orange_mug", 0.15, 0.2, 0.15, "Cup");
		control.CoffeeMug = Prefab ("coffee_mug", 0.15, 0.2, 0.15, "Cup");
	}
}
