/*
 * Checks holding, throwing, the killzone and the tray by reading parents, colliders and positions
 * after typed commands. A held object is parented to TrayCamera, and a throw clears that parent.
 * Picking up the tray swaps it for a held clone, which then takes only some objects and is set
 * down only on the table.
 */
using UnityEngine;
using Xunit;

// Picking up and throwing, the folder, the tray and the killzone.
public class KitchenTests : Play {
	public KitchenTests () => Say ("x", "wait 1");

	[Fact]
	public void APickupGoesIntoTheHandAndIsThrownToRestBelow () {
		Assert.Contains ("E: Pick Up", Say ("look plate"));
		Assert.Contains ("F: Throw", Say ("Interact"));
		Transform plate = Find ("plate");
		Assert.Equal ("TrayCamera", plate.parent.name);
		// A held object's collider is off. Once thrown at the table, the plate settles near y 0.05
		// and then moves less than 0.02 in the next second.
		Assert.False (plate.GetComponent<Collider> ().enabled);
		Say ("look Table", "Throw", "wait 1");
		Assert.Null (plate.parent);
		Assert.Equal (0.05f, plate.position.y, 2);
		Vector3 rest = plate.position;
		Say ("wait 1");
		Near (rest, plate.position);
	}

	[Fact]
	public void TheKillzoneRemovesWhatIsThrownIntoIt () {
		Say ("look plate", "Interact", "look bin", "Throw");
		Assert.Null (Find ("plate"));
		// The Bowl still existing shows that only what lands in the bin is removed.
		Assert.NotNull (Find ("Bowl"));
	}

	[Fact]
	public void TheFolderIsInspectedAndThrown () {
		Assert.Contains ("E: Inspect", Say ("look folder"));
		Say ("Interact");
		Transform folder = Find ("folder");
		Near (new Vector3 (0, 0, 0.303f), folder.localPosition);
		Say ("Throw");
		Assert.Null (folder.parent);
		Assert.True (folder.position.z < 3);
	}

	[Fact]
	public void TheTrayCarriesThingsAndIsPlacedOnTheTable () {
		Assert.Contains ("E: Pick Up", Say ("look tray"));
		Say ("Interact");
		Assert.Null (Find ("tray"));
		Transform tray = Find ("held_tray(Clone)");
		Assert.Equal ("TrayCamera", tray.parent.name);
		Assert.Contains ("R: Add to Tray", Say ("look plate", "Interact"));
		Say ("Place On Tray", "wait 1");
		Transform plate = Find ("plate");
		Assert.Equal (tray, plate.parent);
		Vector3 onTray = plate.position - tray.position;
		Say ("Mouse X 2");
		// A mouse turn of 2 is expected to swing the plate's offset from the tray by 10 degrees
		// about the vertical axis.
		Near (Quaternion.Euler (0, 10, 0) * onTray, plate.position - tray.position);
		Assert.Contains ("F: Place Tray", Say ("look Table"));
		Say ("Throw", "wait 2");
		// Placing the tray frees its children, so the plate stays on top of it, above y 0.85.
		Assert.Null (tray.parent);
		Assert.Equal (0, tray.childCount);
		Assert.Null (plate.parent);
		Near (new Vector3 (0, 0.82f, 2.4f), tray.position);
		Assert.True (plate.position.y > 0.85f);
	}

	[Fact]
	public void TheTrayIsPlacedOnlyOnTheTableAndTakesOnlyWhatMayGoOnIt () {
		Say ("look tray", "Interact");
		Assert.DoesNotContain ("F: Place Tray", Say ("look Bowl"));
		Say ("Throw");
		Assert.Equal ("TrayCamera", Find ("held_tray(Clone)").parent.name);
		Assert.DoesNotContain ("R:", Say ("look folder", "Interact"));
		Say ("Place On Tray");
		Assert.Equal ("TrayCamera", Find ("folder").parent.name);
	}
}
