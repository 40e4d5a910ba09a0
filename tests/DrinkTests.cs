/*
 * Drives the juicers and the waffle maker with typed lines, then checks the objects, sounds and
 * prompts that result. The constructor puts each test in the loaded kitchen. Each test then looks
 * at an object, interacts, waits some game seconds and inspects what was spawned or moved. A fill
 * or a cook shows only as a "(Clone)" object that replaces or joins the original.
 */
using UnityEngine;
using Xunit;

// The juicers and the waffle maker.
public class DrinkTests : Play {
	/// <summary>
	/// A key starts the kitchen loading, and the one-second wait lets it finish before each test
	/// body runs.
	/// </summary>
	public DrinkTests () => Say ("x", "wait 1");

	[Fact]
	public void TheButtonPoursForTwoSecondsThenTheCupIsFull () {
		Say ("look juice_glass", "Interact");
		Assert.Contains ("E: Place", Say ("look Apple_juicer"));
		Say ("Interact");
		Assert.Contains ("E: Press", Say ("look Apple_button"));
		Assert.Contains ("sound: juice_pour", Say ("Interact"));
		ParticleSystem stream = Find ("Apple_stream").GetComponent<ParticleSystem> ();
		Assert.True (stream.emission.enabled);
		// After two seconds the stream stops and a filled clone replaces the empty glass at the
		// juicer.
		Say ("wait 2");
		Assert.False (stream.emission.enabled);
		Assert.Null (Find ("juice_glass"));
		Transform full = Find ("apple_glass(Clone)");
		Near (new Vector3 (-3, 1, -1), full.position);
		// Pressing again with a full cup spawns nothing new, so the same clone is still the one
		// found.
		Say ("Interact", "wait 2");
		Assert.Same (full, Find ("apple_glass(Clone)"));
	}

	[Fact]
	public void ATakenSlotTakesNoCupAndAnEmptyOneFillsNothing () {
		// The second placement fails because the glass still fills the slot, so the mug stays in
		// hand.
		Say ("look juice_glass", "Interact", "look Apple_juicer", "Interact", "look mug", "Interact", "look Apple_juicer", "Interact");
		Assert.Equal ("TrayCamera", Find ("mug").parent.name);
		// The Orange juicer holds no cup, so its button makes neither a glass nor a mug.
		Say ("look Orange_button", "Interact", "wait 2");
		Assert.Null (Find ("orange_glass(Clone)"));
		Assert.Null (Find ("orange_mug(Clone)"));
		Assert.NotNull (Find ("juice_glass"));
	}

	[Fact]
	public void TheMixPouredIntoTheWaffleMakerCooksAWaffleToPickUp () {
		Say ("look waffle_mix", "Interact");
		Assert.Contains ("E: Pour", Say ("look waffle_plate"));
		Say ("Interact");
		Transform jug = Find ("waffle_mix");
		Assert.Equal (0, jug.childCount);
		Assert.Equal ("Pickup", jug.gameObject.tag);
		Animator lid = Find ("waffle_lid").GetComponent<Animator> ();
		Assert.Equal ("waffle_close", lid.state);
		Say ("wait 1");
		Assert.Null (Find ("waffle_batter(Clone)"));
		Transform waffle = Find ("waffle(Clone)");
		Say ("wait 4");
		Assert.Equal ("waffle_open", lid.state);
		// The waffle rests near 1.11 in the open maker and near 1.03 after the throw, compared to
		// two decimals.
		Assert.Equal (1.11f, waffle.position.y, 2);
		Say ("Throw", "wait 1");
		Assert.Equal (1.03f, waffle.position.y, 2);
		Assert.Contains ("E: Pick Up", Say ("look waffle(Clone)"));
		Say ("Interact");
		Assert.Equal ("TrayCamera", waffle.parent.name);
	}
}
