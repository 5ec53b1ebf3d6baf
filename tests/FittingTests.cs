/*
 * Drives the repair mini-games through the scene harness. Each test wipes saved state with
 * World.FreshInstall and builds a game scene whose setup callback wires freshly made UI objects
 * into the handlers under test. It then activates the relevant dialog and runs one Engine.Frame
 * before calling drag, trigger or button methods by hand. Trigger callbacks are sent with
 * SendMessage, and Engine.Run advances time for anything timed. Each test ends by reading the
 * manager's counters, the shared message text and the active or enabled flags of the objects built
 * in setup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class FittingTests
{
	/// <summary>
	/// One pointer instance is passed to every drag call in this class. Its position is never
	/// checked, so results depend on the trigger messages and positions set in setup, not on where
	/// the pointer is.
	/// </summary>
	static readonly PointerEventData pointer = new PointerEventData { position = new Vector2 (100, 0) };

	[Fact]
	public void TailLightsSnapOnTheirTargetsThenThreeSwipesTightenEachScrew ()
	{
		World.FreshInstall ();
		// The arrays are filled inside the setup callback and read after World.Game returns, so
		// the callback must run before that call ends.
		dragHandler[] lights = new dragHandler[5];
		SwipeHandler[] screws = new SwipeHandler[2];
		GameScene scene = World.Game (1, s => {
			// Screws are built before lights so each light can be given the finished screws array
			// as its sHandler.
			for (int i = 0; i < screws.Length; i++) {
				screws [i] = Scenes.Ui<Image> ("Screw " + i, s.tailLightDialog).gameObject.AddComponent<SwipeHandler> ();
				// Screws start disabled, and the test later expects them to be switched on only
				// once all five lights are in place.
				screws [i].enabled = false;
				screws [i].dialog = s.messageDialog;
				screws [i].dialogTxt = s.messageText;
				screws [i].backLightDialog = s.tailLightDialog;
				screws [i].screwSqueak = screws [i].gameObject.AddComponent<AudioSource> ();
			}
			for (int i = 0; i < lights.Length; i++) {
				lights [i] = Scenes.Ui<Image> ("Light " + i, s.tailLightDialog).gameObject.AddComponent<dragHandler> ();
				lights [i].targetPos = Scenes.Ui<BoxCollider> ("Target " + i, s.tailLightDialog).transform;
				// Target i sits at (i, 2, 0), so light 0's target is (0, 2, 0), the position
				// checked after it snaps.
				lights [i].targetPos.position = new Vector3 (i, 2, 0);
				lights [i].audioTailLight = lights [i].gameObject.AddComponent<AudioSource> ();
				lights [i].Dialog = s.messageDialog;
				lights [i].dialogTxt = s.messageText;
				lights [i].sHandler = screws;
			}
		});
		scene.tailLightDialog.SetActive (true);
		Engine.Frame ();
		// Light 0 is dropped on light 1's target first. backLightTask must stay 0, so a light only
		// counts on its own target.
		lights [0].OnBeginDrag (pointer);
		lights [0].OnEndDrag (pointer);
		lights [0].gameObject.SendMessage ("OnTriggerStay", lights [1].targetPos.GetComponent<Collider> ());
		Assert.Equal (0, scene.manager.backLightTask);
		// Each light dropped on its own target adds one, taking backLightTask from 0 to 5.
		foreach (dragHandler light in lights) {
			light.OnBeginDrag (pointer);
			light.OnEndDrag (pointer);
			light.gameObject.SendMessage ("OnTriggerStay", light.targetPos.GetComponent<Collider> ());
		}
		Assert.Equal (5, scene.manager.backLightTask);
		// The snapped light takes its target's position (0, 2, 0) and disables itself, so it can't
		// be dragged again.
		Assert.Equal (new Vector3 (0, 2, 0), lights [0].transform.position);
		Assert.False (lights [0].enabled);
		Assert.Equal ("Good! Now swipe on the screws to tighten them", scene.messageText.text);
		Assert.True (screws [0].enabled && screws [1].enabled);

		// Each screw takes three swipes, with 1.5 s of game time after each. Only after the third
		// is it expected to be disabled.
		foreach (SwipeHandler screw in screws) {
			for (int swipe = 0; swipe < 3; swipe++) {
				screw.OnBeginDrag (pointer);
				screw.OnEndDrag (pointer);
				Engine.Run (1.5f);
			}
			Assert.False (screw.enabled);
		}
		Assert.Equal ("Good!Now tighten the other screw", scene.messageText.text);
		// 5 lights plus 2 screws gives 7. Finishing the screws also closes the tail-light dialog
		// and clears level 1's single objective.
		Assert.Equal (7, scene.manager.backLightTask);
		Assert.False (scene.tailLightDialog.activeSelf);
		Assert.Equal (0, scene.manager.Objectives);
	}

	[Fact]
	public void TailLightWithA2DColliderSnapsOnItsTarget ()
	{
		World.FreshInstall ();
		// Same snap as the 3D case, but through OnTriggerStay2D with a 2D box collider. The target
		// at (3, 2, 0) is the expected final position.
		dragHandler2D light = null;
		GameScene scene = World.Game (1, s => {
			light = Scenes.Ui<Image> ("Light", s.tailLightDialog).gameObject.AddComponent<dragHandler2D> ();
			light.targetPos = Scenes.Ui<BoxCollider2D> ("Target", s.tailLightDialog).transform;
			light.targetPos.position = new Vector3 (3, 2, 0);
		});
		scene.tailLightDialog.SetActive (true);
		Engine.Frame ();
		light.OnBeginDrag (pointer);
		light.OnEndDrag (pointer);
		light.gameObject.SendMessage ("OnTriggerStay2D", light.targetPos.GetComponent<Collider2D> ());
		Assert.Equal (1, scene.manager.backLightTask);
		Assert.Equal (new Vector3 (3, 2, 0), light.transform.position);
		// A snapped 2D light is expected to be retagged "collided" as well as disabled.
		Assert.Equal ("collided", light.tag);
		Assert.False (light.enabled);
	}

	/// <summary>
	/// The lever has resetPosition set and starts at (1, 1, 0). Charging's pos is (5, 5, 0) and its
	/// box is the lever's own collider.
	/// </summary>
	[Fact]
	public void LeverOnPowerChargesElsewhereGoesBackAndDisconnectStopsIt ()
	{
		World.FreshInstall ();
		BatteryCharging charging = null;
		dragHandler lever = null;
		Collider power = null;
		GameScene scene = World.Game (1, s => {
			s.batteryDialog.tag = "BatteryDialog";
			charging = s.batteryDialog.AddComponent<BatteryCharging> ();
			lever = Scenes.Ui<Image> ("Lever2", s.batteryDialog).gameObject.AddComponent<dragHandler> ();
			lever.resetPosition = true;
			lever.transform.position = new Vector3 (1, 1, 0);
			// The Disconnect button and Charging animator start disabled. The animator is found
			// again through GetComponentInChildren on the dialog and must turn on only after about
			// three seconds.
			Scenes.Ui<Button> ("Disconnect", s.batteryDialog).enabled = false;
			Scenes.Ui<Animator> ("Charging", s.batteryDialog).enabled = false;
			charging.batteryCharge = s.batteryDialog.AddComponent<AudioSource> ();
			charging.wire = Scenes.Hidden ("Wire");
			charging.wireAnimation = Scenes.Hidden ("Wire animation");
			charging.pos = Scenes.Make ("Lever on").transform;
			charging.pos.position = new Vector3 (5, 5, 0);
			charging.box = lever.GetComponent<BoxCollider> ();
			power = Scenes.Ui<BoxCollider> ("Power");
			power.tag = "Power";
		});
		scene.batteryDialog.SetActive (true);
		Engine.Frame ();
		// The first drag meets no Power trigger, so on release the lever must return to (1, 1, 0)
		// and no charge sound plays.
		Input.mousePosition = new Vector3 (3, 3, 0);
		lever.OnBeginDrag (pointer);
		lever.OnDrag (pointer);
		lever.OnEndDrag (pointer);
		Assert.Equal (new Vector3 (1, 1, 0), lever.transform.position);
		Assert.False (charging.batteryCharge.isPlaying);

		lever.OnBeginDrag (pointer);
		lever.OnDrag (pointer);
		// The Power trigger arrives between OnDrag and OnEndDrag. The release then plays the
		// charge sound, shows the wire, parks the lever at (5, 5, 0) and disables its collider.
		lever.gameObject.SendMessage ("OnTriggerEnter", power);
		lever.OnEndDrag (pointer);
		Assert.True (charging.batteryCharge.isPlaying && charging.wire.activeSelf);
		Assert.True (scene.mechanic.isProgressing);
		Assert.Equal (new Vector3 (5, 5, 0), lever.transform.position);
		Assert.False (charging.box.enabled);
		Animator animation = charging.GetComponentInChildren<Animator> ();
		// The animator must still be off at 2.9 s and on by 3.1 s, which puts its start between
		// those two times.
		Engine.Run (2.9f);
		Assert.False (animation.enabled);
		Engine.Run (0.2f);
		Assert.True (animation.enabled);

		// Disconnecting reverses every change from the connect: sound, wire and animation off,
		// collider back on, lever back at (1, 1, 0). It also shows the task-underdone dialog.
		charging.DisconnectCharge ();
		Assert.False (charging.batteryCharge.isPlaying || charging.wire.activeSelf || animation.enabled);
		Assert.True (charging.box.enabled);
		Assert.Equal (new Vector3 (1, 1, 0), lever.transform.position);
		Assert.True (scene.mechanic.taskUnderdoneDialog.activeSelf);

		scene.mechanic.taskUnderdoneDialog.SetActive (false);
		// Reset right after ChargingStart must cancel the pending start. Even after 3.1 s nothing
		// plays and the underdone dialog stays hidden.
		charging.ChargingStart ();
		charging.Reset ();
		Engine.Run (3.1f);
		Assert.False (charging.batteryCharge.isPlaying || animation.enabled);
		Assert.False (scene.mechanic.taskUnderdoneDialog.activeSelf);
	}

	[Fact]
	public void PunctureIsPatchedFixedAndPumpedToExactlyThirtyTicks ()
	{
		World.FreshInstall ();
		PunctureWork[] spots = new PunctureWork[3];
		Collider water = null;
		GameScene scene = World.Game (5, s => {
			// Levels[4] is level 5. Its objective of 2 lets the fix and the pump each take one,
			// from 2 to 1 to 0.
			s.manager.Levels [4].Objective = 2;
			GameObject dialog = s.punctureDialog;
			water = Scenes.Ui<BoxCollider> ("Water", dialog);
			water.tag = "Water";
			GameObject bubbles = Scenes.Hidden ("Bubbles", dialog), pin = Scenes.Hidden ("Pin", dialog), gauge = Scenes.Hidden ("Gauge", dialog);
			Image[] tire = { Scenes.Ui<Image> ("Tyre inflated", dialog), Scenes.Ui<Image> ("Tyre flat", dialog) };
			Text count = Scenes.Ui<Text> ("Pressure", dialog);
			for (int i = 0; i < spots.Length; i++) {
				// Each puncture image is nested under a Patch button so
				// GetComponentInParent<Button> can find it. All three spots share the same
				// bubbles, pin, gauge, water and texts.
				GameObject spot = Scenes.Ui<Image> ("Puncture " + i, Scenes.Ui<Button> ("Patch " + i, dialog).gameObject).gameObject;
				spot.AddComponent<BoxCollider> ();
				spots [i] = spot.AddComponent<PunctureWork> ();
				spots [i].bubbles = bubbles;
				spots [i].tub = Scenes.Make ("Tub", dialog);
				spots [i].water = new[] { water.gameObject };
				spots [i].pin = pin;
				spots [i].self = dialog;
				spots [i].bubblesSound = spot.AddComponent<AudioSource> ();
				spots [i].punctureFixed = spot.AddComponent<AudioSource> ();
				spots [i].pressureGauge = gauge;
				spots [i].txt = count;
				spots [i].workDialog = s.messageDialog;
				spots [i].workTxt = s.messageText;
				spots [i].tire = tire;
			}
		});
		scene.punctureDialog.SetActive (true);
		Engine.Frame ();
		// Water touching a spot shows the bubbles and leaves that spot's patch button
		// interactable.
		spots [0].gameObject.SendMessage ("OnTriggerEnter", water);
		Assert.True (spots [0].bubbles.activeSelf);
		Assert.True (spots [0].GetComponentInParent<Button> ().interactable);
		// Applying all three spots shows the pin and hides the water. Fixing all three then
		// removes exactly one objective and shows the pressure gauge.
		foreach (PunctureWork spot in spots) {
			spot.ApplyPuncture ();
		}
		Assert.True (spots [0].pin.activeSelf);
		Assert.False (water.gameObject.activeSelf);
		foreach (PunctureWork spot in spots) {
			spot.FixPuncture ();
		}
		Assert.Equal (1, scene.manager.Objectives);
		Assert.True (spots [0].pressureGauge.activeSelf);

		// Stopping at 10 ticks keeps the dialog open with the retry message. Stopping at 30 closes
		// it and clears the last objective.
		Pump (spots [0], "10");
		Assert.Equal ("You didn't filled the appropriate pressure. Try again.", scene.messageText.text);
		Assert.True (scene.punctureDialog.activeSelf);
		Pump (spots [0], "30");
		Assert.False (scene.punctureDialog.activeSelf);
		Assert.Equal (0, scene.manager.Objectives);
	}

	/// <summary>
	/// Holds the pump with Increase(true) and steps frames until the pressure text reads exactly
	/// the given count, then releases. The 1000-frame cap ends the loop if the count is never
	/// shown.
	/// </summary>
	static void Pump (PunctureWork spot, string ticks)
	{
		spot.Increase (true);
		for (int frame = 0; frame < 1000 && spot.txt.text != ticks; frame++) {
			Engine.Frame ();
		}
		spot.Increase (false);
	}

	[Fact]
	public void DraggedPartFollowsThePointerAndGoesBackUnlessConnected ()
	{
		World.FreshInstall ();
		// The part starts at (1, 1, 0) with a 2D body and exactly one child, "Joint", which is
		// later child 0.
		Movement part = null;
		World.Game (1, s => {
			GameObject o = Scenes.Make ("Part");
			o.transform.position = new Vector3 (1, 1, 0);
			o.AddComponent<Rigidbody2D> ();
			Scenes.Make ("Joint", o);
			part = o.AddComponent<Movement> ();
		});
		Engine.Frame ();
		Rigidbody2D body = part.GetComponent<Rigidbody2D> ();
		Input.mousePosition = new Vector3 (5, 4, 0);
		// Pressing makes the body kinematic, and the next frame moves the part to the mouse at (5,
		// 4, 0).
		part.gameObject.SendMessage ("OnMouseDown");
		Assert.True (body.isKinematic);
		Engine.Frame ();
		Assert.Equal (new Vector3 (5, 4, 0), part.transform.position);
		// Releasing while the joint is untagged sends the part back to (1, 1, 0) and makes the
		// body non-kinematic again.
		part.gameObject.SendMessage ("OnMouseUp");
		Assert.Equal (new Vector3 (1, 1, 0), part.transform.position);
		Assert.False (body.isKinematic);

		// Once its joint child is tagged "connected", a release leaves the part where it was
		// dragged, at (5, 4, 0).
		part.transform.GetChild (0).gameObject.tag = "connected";
		part.gameObject.SendMessage ("OnMouseDown");
		Engine.Frame ();
		part.gameObject.SendMessage ("OnMouseUp");
		Assert.Equal (new Vector3 (5, 4, 0), part.transform.position);
	}
}
