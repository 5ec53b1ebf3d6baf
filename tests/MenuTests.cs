/*
 * Checks the menu scene: the first-launch consent dialog, the policy links, the rate-us prompt and
 * loading the game. World.Output captures the text written while an action runs, so opened links
 * and ad start-up are checked as text such as "OpenURL: ...".
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ConsentShowsOnFirstLaunchOnlyAndYesStartsAds ()
	{
		World.FreshInstall ();
		MenuScene menu = null;
		// On first launch the consent dialog, child 0 of the consent object, is shown, and ads are
		// not initialised yet.
		string output = World.Output (() => menu = World.Menu ());
		GameObject dialog = menu.consent.transform.GetChild (0).gameObject;
		Assert.True (dialog.activeSelf);
		Assert.DoesNotContain ("initialised", output);

		// Yes hides the dialog, starts ads with consent true and stores IsFirsttime as 1. The next
		// menu load then skips the dialog and starts ads by itself.
		output = World.Output (menu.consent.Yes);
		Assert.False (dialog.activeSelf);
		Assert.Contains ("initialised, consent True", output);
		Assert.Equal (1, PlayerPrefs.GetInt ("IsFirsttime"));

		output = World.Output (() => menu = World.Menu ());
		Assert.False (menu.consent.transform.GetChild (0).gameObject.activeSelf);
		Assert.Contains ("initialised, consent True", output);
	}

	[Fact]
	public void ConsentLinksOpenWithTheBuiltInPrivacyLinkWhenEmpty ()
	{
		World.FreshInstall ();
		MenuScene menu = World.Menu ();
		// A fresh menu's consent buttons open the built-in privacy and terms pages.
		Assert.Contains ("OpenURL: https://www.gamestudio.example/privacy-policy.html", World.Output (menu.consent.openPrivacyPolicy));
		Assert.Contains ("OpenURL: https://www.gamestudio.example/terms.html", World.Output (menu.consent.openTermPolicy));
	}

	[Fact]
	public void PrivacyButtonOpensItsLinkOrTheBuiltInOne ()
	{
		World.FreshInstall ();
		MenuScene menu = World.Menu ();
		Assert.Contains ("OpenURL: https://www.gamestudio.example/privacy-policy.html", World.Output (menu.privacy.PrivacyPolicy));

		PrivacyScript privacy = null;
		// The link is overridden inside the load callback, before the first frame, and the privacy
		// button must then open that link.
		Engine.Load (() => {
			privacy = Scenes.Menu ().privacy;
			privacy.PrivacyPolicyLink = "https://other.example/privacy";
		});
		Engine.Frame ();
		Assert.Contains ("OpenURL: https://other.example/privacy", World.Output (privacy.PrivacyPolicy));
	}

	/// <summary>
	/// Loads the menu up to 12 times and returns the launch on which the rate-us dialog first
	/// shows, or 0 with a null menu if it never does. Each count is taken from the point of the
	/// previous answer.
	/// </summary>
	static int LaunchesUntilPrompt (out MenuScene menu)
	{
		for (int launch = 1; launch <= 12; launch++) {
			menu = World.Menu ();
			if (menu.rateUsDialog.activeSelf) {
				return launch;
			}
		}
		menu = null;
		return 0;
	}

	[Fact]
	public void RateUsPromptComesAfterLaunchesThatDependOnTheAnswer ()
	{
		World.FreshInstall ();
		MenuScene menu;
		// The first prompt comes on launch 3. "no" moves the next one to 6, "yes" opens the rating
		// link and moves it to 10, and "later" brings it back to 3.
		Assert.Equal (3, LaunchesUntilPrompt (out menu));
		menu.rating.eventHandler ("no");
		Assert.False (menu.rateUsDialog.activeSelf);
		Assert.Equal (RatingDialog.RATING_RESPONSE_NO, PlayerPrefs.GetInt (RatingDialog.PREF_RATING_RESPONSE));
		Assert.Equal (6, LaunchesUntilPrompt (out menu));
		Assert.Contains ("OpenURL: " + ConsoliAds.Instance.RateUsURL (), World.Output (() => menu.rating.eventHandler ("yes")));
		Assert.Equal (10, LaunchesUntilPrompt (out menu));
		menu.rating.eventHandler ("later");
		Assert.Equal (3, LaunchesUntilPrompt (out menu));
	}

	[Fact]
	public void TapToPlayLoadsTheGameScene ()
	{
		World.FreshInstall ();
		GameScene game = null;
		// Scene 1 is registered so that TapToPlay1 builds the game, whose manager must become
		// GameManager.Instance.
		Engine.RegisterScene (1, () => game = Scenes.Game (1));
		World.Menu ().tapToPlay.TapToPlay1 ();
		Assert.NotNull (game);
		Assert.Same (game.manager, GameManager.Instance);
	}
}
