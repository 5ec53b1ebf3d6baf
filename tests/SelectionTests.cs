/*
 * Checks paint and vinyl picking, rewarded unlocks and the brush and hand fade tasks, all on level
 * 9 scenes. Reward tests first initialise ads with consent true. Tool 1 opens the paint dialog and
 * tool 4 the vinyl dialog, and a reward is expected to go only to the dialog that is open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests
{
	/// <summary>
	/// Adds a PaintSelection to the mechanic's paint dialog, with four paint buttons and four lock
	/// buttons.
	/// </summary>
	static PaintSelection Paints (GameScene s)
	{
		PaintSelection selection = s.mechanic.paintSelectionDialog.AddComponent<PaintSelection> ();
		selection.paintDialog = s.mechanic.paintSelectionDialog;
		selection.paintButton = World.Buttons (4, selection.paintDialog);
		selection.lockButton = World.Buttons (4, selection.paintDialog);
		return selection;
	}

	[Fact]
	public void PaintIsPickedAndALockedOneUnlocksAfterARewardedAd ()
	{
		World.FreshInstall ();
		ConsoliAds.Instance.initialize (true);
		PaintSelection selection = null;
		GameScene scene = World.Game (9, s => selection = Paints (s));
		Engine.Frame ();
		scene.mechanic.SelectTool (1);
		// Reward 2 unlocks paint button index 1: it becomes interactable, its lock hides, and
		// Paint3 and the "paint3" preference are both set to 1.
		selection.ShowRewardVideo (2);
		Assert.True (selection.paintButton [1].interactable);
		Assert.False (selection.lockButton [1].gameObject.activeSelf);
		Assert.Equal (1, Preferences.Instance.Paint3);
		Assert.Equal (1, PlayerPrefs.GetInt ("paint3"));

		// Picking paint 3 stores 3 in the manager and closes the dialog.
		selection.SelectPaint (3);
		Assert.Equal (3, scene.manager.paint);
		Assert.False (selection.paintDialog.activeSelf);
	}

	/// <summary>
	/// Builds a VinylSelection the same way as Paints, on the vinyl dialog. It reuses the
	/// paintDialog, paintButton and lockButton fields.
	/// </summary>
	static VinylSelection Vinyls (GameScene s)
	{
		VinylSelection selection = s.mechanic.vinylSelectionDialog.AddComponent<VinylSelection> ();
		selection.paintDialog = s.mechanic.vinylSelectionDialog;
		selection.paintButton = World.Buttons (4, selection.paintDialog);
		selection.lockButton = World.Buttons (4, selection.paintDialog);
		return selection;
	}

	[Fact]
	public void VinylIsPickedAndALockedOneUnlocksAfterARewardedAd ()
	{
		World.FreshInstall ();
		ConsoliAds.Instance.initialize (true);
		VinylSelection selection = null;
		GameScene scene = World.Game (9, s => selection = Vinyls (s));
		Engine.Frame ();
		scene.mechanic.SelectTool (4);
		// Reward 4 unlocks vinyl button index 3 and sets Vinyl5.
		selection.ShowRewardVideo (4);
		Assert.True (selection.paintButton [3].interactable);
		Assert.Equal (1, Preferences.Instance.Vinyl5);

		selection.SelectPaint (2);
		Assert.Equal (2, scene.manager.vinyl);
		Assert.False (selection.paintDialog.activeSelf);
	}

	[Fact]
	public void ClosedPaintDialogTakesNoReward ()
	{
		World.FreshInstall ();
		ConsoliAds.Instance.initialize (true);
		PaintSelection paints = null;
		VinylSelection vinyls = null;
		GameScene scene = World.Game (9, s => {
			paints = Paints (s);
			vinyls = Vinyls (s);
		});
		Engine.Frame ();
		scene.mechanic.SelectTool (1);
		// Picking a paint closes the paint dialog before the vinyl dialog opens. The reward then
		// goes to Vinyl2, and Paint2 stays 0.
		paints.SelectPaint (1);
		scene.mechanic.SelectTool (4);
		vinyls.ShowRewardVideo (1);
		Assert.Equal (1, Preferences.Instance.Vinyl2);
		Assert.Equal (0, Preferences.Instance.Paint2);
	}

	[Fact]
	public void BrushFadesTheOldPaintOutAndCompletesTheTask ()
	{
		World.FreshInstall ();
		dragHandler brush = null;
		ImageFadeOut oldPaint = null;
		GameScene scene = World.Game (9, s => {
			oldPaint = Scenes.Ui<Image> ("Old paint", s.paintingDialog).gameObject.AddComponent<ImageFadeOut> ();
			oldPaint.paintDialog = s.paintingDialog;
			brush = Scenes.Ui<Image> ("Brush", s.paintingDialog).gameObject.AddComponent<dragHandler> ();
			brush.paintSound = brush.gameObject.AddComponent<AudioSource> ();
			brush.paintAnim = Scenes.Hidden ("Paint animation");
			brush.fadeOut = new[] { oldPaint };
		});
		scene.paintingDialog.SetActive (true);
		Engine.Frame ();
		// Dragging the brush plays the paint sound. After 5 s of dragging, the old paint's alpha
		// has fallen from 1 to somewhere between 0.4 and 0.6.
		brush.OnBeginDrag (new UnityEngine.EventSystems.PointerEventData ());
		brush.OnDrag (new UnityEngine.EventSystems.PointerEventData ());
		Assert.True (brush.paintSound.isPlaying);
		Engine.Run (5);
		brush.OnEndDrag (new UnityEngine.EventSystems.PointerEventData ());
		float alpha = oldPaint.GetComponent<Image> ().color.a;
		Assert.InRange (alpha, 0.4f, 0.6f);
		// After the drag ends, a further second leaves the alpha exactly where it stopped, so
		// fading only runs while dragging.
		Engine.Run (1);
		Assert.Equal (alpha, oldPaint.GetComponent<Image> ().color.a);

		// Six more seconds of dragging finish the fade, close the painting dialog and clear the
		// objective.
		brush.OnDrag (new UnityEngine.EventSystems.PointerEventData ());
		Engine.Run (6);
		Assert.False (scene.paintingDialog.activeSelf);
		Assert.Equal (0, scene.manager.Objectives);
	}

	[Fact]
	public void HandFadesTheVinylInAndCompletesTheTask ()
	{
		World.FreshInstall ();
		dragHandler hand = null;
		ImageFadeOut vinyl = null;
		GameScene scene = World.Game (9, s => {
			Image image = Scenes.Ui<Image> ("Vinyl", s.vinylDialog);
			// The vinyl starts fully transparent with fadeOut off, so it fades in. Eleven seconds
			// of hand dragging finish the task.
			image.color = new Color (1, 1, 1, 0);
			vinyl = image.gameObject.AddComponent<ImageFadeOut> ();
			vinyl.fadeOut = false;
			vinyl.paintDialog = s.vinylDialog;
			hand = Scenes.Ui<Image> ("Hand", s.vinylDialog).gameObject.AddComponent<dragHandler> ();
			hand.vinylSound = hand.gameObject.AddComponent<AudioSource> ();
			hand.spr = new[] { new SpriteCollection { fadeOut = new[] { vinyl } } };
		});
		scene.vinylDialog.SetActive (true);
		Engine.Frame ();
		hand.OnDrag (new UnityEngine.EventSystems.PointerEventData ());
		Engine.Run (11);
		Assert.False (scene.vinylDialog.activeSelf);
		Assert.Equal (0, scene.manager.Objectives);
	}
}
