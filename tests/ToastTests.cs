/*
 * Exercises the toaster, the knife and the spread tubs through typed look and interact commands.
 * Slot carries a slice from the hand into the toaster, so a test can fill both slots before
 * pressing the handle. A lowered handle sits below -0.75 local y and a raised one at 0.1 or
 * higher. Results show up as named clones, either replacing a slice or attached to it as a child.
 */
using UnityEngine;
using Xunit;

// The toaster, the knife and the spreads.
public class ToastTests : Play {
	public ToastTests () => Say ("x", "wait 1");

	/// <summary>
	/// The Place prompt is checked first, and the one-second wait lets the slice settle into its
	/// slot.
	/// </summary>
	void Slot (string slice) {
		Say ("look " + slice, "Interact");
		Assert.Contains ("E: Place", Say ("look toaster"));
		Say ("Interact", "wait 1");
	}

	[Fact]
	public void SlicesInTheSlotsAreToastedFiveSecondsAfterTheHandleGoesDown () {
		Slot ("bread");
		Slot ("bagel");
		Transform handle = Find ("toasterHandle");
		Assert.Contains ("E: Use Toaster", Say ("look toaster"));
		Say ("Interact");
		Assert.True (handle.localPosition.y < -0.75f);
		Assert.NotNull (Find ("bread"));
		Say ("wait 5");
		Assert.Null (Find ("bread"));
		Assert.Null (Find ("bagel"));
		Near (new Vector3 (1.6f, 1, 3.03f), Find ("bread_toasted(Clone)").position);
		Near (new Vector3 (2.4f, 1, 3.03f), Find ("bagel_toasted(Clone)").position);
		Assert.True (handle.localPosition.y >= 0.1f);
	}

	[Fact]
	public void WithBothSlotsTakenInteractToastsAndKeepsTheSliceInHand () {
		Slot ("bread");
		Slot ("bagel");
		// With both slots full, interacting presses the handle instead of placing the muffin.
		Say ("look english_muffin", "Interact", "look toaster", "Interact");
		Assert.True (Find ("toasterHandle").localPosition.y < -0.75f);
		Assert.Equal ("TrayCamera", Find ("english_muffin").parent.name);
	}

	[Fact]
	public void TheKnifeTakesASpreadFromATubAndSpreadsItOnBread () {
		Say ("look knife", "Interact");
		Assert.Contains ("E: Add Spread", Say ("look tub_pjam"));
		Say ("Interact");
		Transform knife = Find ("knife");
		Assert.Equal ("spreading_knife_pj(Clone)", knife.GetChild (0).name);
		Assert.Contains ("E: Spread", Say ("look bagel"));
		Say ("Interact");
		Assert.Equal ("bagel_pjam(Clone)", Find ("bagel").GetChild (0).name);
		Assert.Equal (0, knife.childCount);
	}

	[Fact]
	public void ASpreadGoesOnlyOnBareBreadFromACleanKnife () {
		// The muffin already has butter, so spreading is refused and the knife keeps its tub_cc
		// load instead of taking peanut.
		Say ("look knife", "Interact", "look tub_butter", "Interact", "look english_muffin", "Interact", "look tub_cc", "Interact");
		Assert.DoesNotContain ("E: Spread", Say ("look english_muffin"));
		Say ("Interact");
		Assert.Equal (1, Find ("english_muffin").childCount);
		Assert.DoesNotContain ("E: Add Spread", Say ("look tub_peanut"));
		Say ("Interact");
		Assert.Equal ("spreading_knife_cc(Clone)", Find ("knife").GetChild (0).name);
		Assert.Equal (1, Find ("knife").childCount);
	}

	[Fact]
	public void AThrownTubFreesItsTaggedChildren () {
		Say ("look tub_butter", "Interact", "Throw", "wait 1");
		Assert.Null (Find ("butter_lid").parent);
		// Only the lid leaves the tub; the butter stays its child.
		Assert.Equal ("tub_butter", Find ("butter").parent.name);
	}
}
