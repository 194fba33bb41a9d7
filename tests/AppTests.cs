/*
 * Drives each scene of the app through Host.Run with a scripted list of commands and checks the
 * text it prints. Run turns a "; "-separated script into one command per line and returns
 * everything written. Printed cuts that output at each "> " prompt, so a test can look at what one
 * run of a command produced, and takes a count for later runs of the same command. Parallel runs
 * are switched off because the tests share static state: PlayerPrefs, scenes added to Engine and
 * the AdsObjectInstace singleton. Some checks rely on state left by an earlier run in the same
 * test, such as the HowTo slides and the ads timestamp.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each screen and target of the app through the host example's commands, as README's start command runs them.
public class AppTests
{
	/// <summary>
	/// Each "; " becomes a newline, so "wait 1.9; wait 0.2" reaches Host.Run as two lines, and a
	/// single command can't contain "; ".
	/// </summary>
	static string Run(string scene, string commands)
	{
		StringWriter output = new StringWriter();
		Host.Run(scene, new StringReader(commands.Replace("; ", "\n")), output);
		return output.ToString();
	}

	// What the time-th run of a command printed.
	static string Printed(string output, string command, int time = 1)
	{
		// The leading newline lets the first prompt split off like the rest, so part 0 is what
		// printed before any command and each later part starts with the echoed command; for
		// example "\n> wait 1.9\n> wait 0.2\n* scene X" splits into "", "wait 1.9" and "wait
		// 0.2\n* scene X".
		foreach (string part in ("\n" + output).Split("\n> "))
		{
			// time is only decremented when the first line equals the command, so time 2 skips the
			// first matching run; the text returned starts at the newline after the command and is
			// empty when that run printed nothing.
			if (part.Split('\n')[0] == command && --time == 0) return part.Substring(command.Length);
		}
		// Asking for more runs than were printed fails the test with the whole output attached.
		throw new Xunit.Sdk.XunitException(command + " is missing from:\n" + output);
	}

	[Fact]
	public void SplashLoadsTheMainMenuAfterTwoSeconds()
	{
		// The main menu appears only once two seconds have passed: 1.9 s prints nothing and the
		// extra 0.2 s crosses the limit.
		string output = Run("Apps-Splash", "wait 1.9; wait 0.2");
		Assert.Contains("texture splash_screen 0,0 480x800", output);
		Assert.Empty(Printed(output, "wait 1.9"));
		Assert.StartsWith("\n* scene Apps-MainMenu", Printed(output, "wait 0.2"));
		Assert.Contains("button \"Scan\" 90,500 300x80", Printed(output, "wait 0.2"));
	}

	[Fact]
	public void MainMenuScansShowsTheRssScreenAndQuits()
	{
		// Each tap runs in a fresh host, so every menu choice starts from the main menu.
		Assert.StartsWith("\n* scene Apps-LoadingScene", Printed(Run("Apps-MainMenu", "tap 240 540"), "tap 240 540"));
		Assert.StartsWith("\n* scene Apps-Rss", Printed(Run("Apps-MainMenu", "tap 240 640"), "tap 240 640"));
		Assert.StartsWith("\n* quit", Printed(Run("Apps-MainMenu", "key Escape"), "key Escape"));
	}

	[Fact]
	public void RssShowsEachFeedAndGoesHome()
	{
		// Tapping a feed tab replaces the list, so the second feed must no longer hold the first
		// feed's item.
		string output = Run("Apps-Rss", "tap 150 30; wait 0.1; tap 350 30; wait 0.1; tap 30 30");
		Assert.Contains("label \"New showroom opens in Bandung\" 20,90 440x40", Printed(output, "wait 0.1"));
		Assert.Contains("label \"Pick-up from 160 million\" 20,190 440x40", Printed(output, "wait 0.1", 2));
		Assert.DoesNotContain("Bandung", Printed(output, "wait 0.1", 2));
		Assert.StartsWith("\n* scene Apps-MainMenu", Printed(output, "tap 30 30"));
		// Escape on this screen goes back to the main menu rather than quitting.
		string back = Printed(Run("Apps-Rss", "key Escape"), "key Escape");
		Assert.StartsWith("\n* scene Apps-MainMenu", back);
		Assert.DoesNotContain("quit", back);
	}

	[Fact]
	public void HowToSwipesThroughTheSlidesAndKeepsThem()
	{
		// A rightward swipe moves to the next slide and a leftward one back; from the first slide
		// a leftward swipe lands on the third. The 50 px swipe and the vertical swipe must print
		// nothing.
		string output = Run("Apps-HowTo", "wait 0.3; swipe 100 300 400 300; swipe 400 300 100 300; swipe 400 300 100 300; "
			+ "swipe 200 300 250 300; swipe 240 100 240 500; tap 240 750; tap 440 40");
		// Split("> ")[0] is what printed while the scene loaded, before the first command.
		Assert.Contains("texture spinner", output.Split("> ")[0]);
		Assert.Contains("texture slide1.png 0,0 480x600\n  label \"Open the scanner from the main menu\"", Printed(output, "wait 0.3"));
		Assert.Contains("slide2.png", Printed(output, "swipe 100 300 400 300"));
		Assert.Contains("slide1.png", Printed(output, "swipe 400 300 100 300"));
		Assert.Contains("slide3.png", Printed(output, "swipe 400 300 100 300", 2));
		Assert.Empty(Printed(output, "swipe 200 300 250 300") + Printed(output, "swipe 240 100 240 500"));
		Assert.StartsWith("\n* page shown http://ads.example/pages/tap.html", Printed(output, "tap 240 750"));
		Assert.Contains("* scene Apps-MainMenu", Printed(output, "tap 440 40"));
		// The timestamp written into PlayerPrefs is still there after the run ends, so it can be
		// read here.
		Assert.Equal("2026-12-01 08:00:00", PlayerPrefs.GetString("adsTimeStamp"));

		// A second run in the same test finds the slides already loaded, so no spinner is shown
		// and slide1 is drawn at load.
		string again = Run("Apps-HowTo", "key Escape");
		Assert.DoesNotContain("spinner", again);
		Assert.Contains("slide1.png", again.Split("> ")[0]);
		Assert.StartsWith("\n* scene Apps-MainMenu", Printed(again, "key Escape"));
		Assert.DoesNotContain("quit", again);

		// Channel 2 has no slides: the loading ends.
		AdsObjectInstace.getInstance().setItems(null);
		// The setup must load HowTo before searching, since the HowToManager only exists after
		// LoadScene; indexing [0] throws if none is found.
		Engine.AddScene("Apps-HowTo channel 2", () =>
		{
			Engine.LoadScene("Apps-HowTo");
			((HowToManager)Object.FindObjectsOfType(typeof(HowToManager))[0]).ChannelID = "2";
		});
		// With no slides the only output after 0.1 s is the clock line.
		Assert.Equal("\n[0.10s]\n", Printed(Run("Apps-HowTo channel 2", "wait 0.1"), "wait 0.1"));
	}

	[Fact]
	public void PictureOpensItsPageAndAnimatesWhenLostAndFound()
	{
		string output = Run("Apps-LoadingScene", "scan 1; wait 0.1; tap 240 250; tap 449 30; lost; found");
		Assert.Contains("texture spinner", Printed(output, "scan 1"));
		Assert.Contains("object AugmentationObject/PictureObjectPrefab picture.png\n"
			+ "  object AugmentationObject/PictureObjectPrefab/Title \"Spring Collection\"\n"
			+ "  object AugmentationObject/PictureObjectPrefab/SubTitle \"Tap the picture for more\"", Printed(output, "wait 0.1"));
		Assert.StartsWith("\n* page shown http://ar.example/pages/spring.html", Printed(output, "tap 240 250"));
		Assert.StartsWith("\n* page closed http://ar.example/pages/spring.html", Printed(output, "tap 449 30"));
		// Losing the target plays To2D on the object and finding it again plays To3D.
		Assert.StartsWith("\n* animation To2D AugmentationObject", Printed(output, "lost"));
		Assert.StartsWith("\n* animation To3D AugmentationObject", Printed(output, "found"));
		Assert.DoesNotContain("* error", output);

		// A picture that can't be downloaded means rescan.
		output = Run("Apps-LoadingScene", "scan 12; wait 0.1; scan 1; wait 0.1");
		// After the failed download only the home button is drawn, and the next scan still shows
		// its picture.
		Assert.Equal("\n[0.15s]\n  button [home] 5,5 50x50", Printed(output, "wait 0.1"));
		Assert.Contains("picture.png", Printed(output, "wait 0.1", 2));
	}

	[Fact]
	public void ContactCardSavesOnceAndTakesTapsAgainThreeSecondsAfterTheMessage()
	{
		// The first tap saves and shows the message; the tap at 455 and an immediate re-tap print
		// nothing, and only after wait 3 does a tap show that the contact exists.
		string output = Run("Apps-LoadingScene", "scan 2; wait 0.1; tap 240 250; tap 240 455; tap 240 250; wait 3; tap 240 250");
		Assert.Contains("PictureObjectPrefab/Title \"Rina Setiawan\"", Printed(output, "wait 0.1"));
		string saved = Printed(output, "tap 240 250");
		Assert.StartsWith("\n* contact saved Rina Setiawan | 0211234567#0817654321 | rina@example.com | Jl. Sudirman 1#Jakarta#10220 | photo 116 bytes", saved);
		Assert.Contains("label \"Contact successfully saved\"", saved);
		Assert.DoesNotContain("Contact", Printed(output, "tap 240 455") + Printed(output, "tap 240 250", 2));
		Assert.Contains("label \"Contact already exist\"", Printed(output, "tap 240 250", 3));
	}

	[Fact]
	public void HtmlOpensOnTheWebViewChild()
	{
		string output = Run("Apps-LoadingScene", "scan 3; tap 449 30");
		Assert.StartsWith("\n* page shown http://ar.example/pages/promo.html", Printed(output, "scan 3"));
		Assert.Contains("object AugmentationObject/WebView", Printed(output, "scan 3"));
		Assert.StartsWith("\n* page closed http://ar.example/pages/promo.html", Printed(output, "tap 449 30"));
	}

	[Fact]
	public void ButtonCardOpensItsPagesAndCallsTheCallCentre()
	{
		// The call-centre button prints a call rather than a page, unlike the other card buttons.
		string output = Run("Apps-LoadingScene", "scan 4; wait 0.1; tap 240 430; tap 294 755; tap 402 755");
		Assert.Contains("texture header.png 5,5 470x200\n  button \"Specifications\" 122,280 236x60\n  button \"Gallery\" 122,400 236x60\n"
			+ "  button \"Price List\" 122,520 236x60\n  button [dealer] 48,725 60x60\n  button [consult] 156,725 60x60", output);
		Assert.StartsWith("\n* page shown http://ar.example/pages/gallery.html", Printed(output, "tap 240 430"));
		Assert.StartsWith("\n* page shown http://ar.example/pages/test-drive.html", Printed(output, "tap 294 755"));
		Assert.StartsWith("\n* call 0211500000", Printed(output, "tap 402 755"));
	}

	[Fact]
	public void VideoPausesTwoSecondsAfterLostAndPlaysOnFromWhereItWas()
	{
		// Losing the target hides the video without pausing it: wait 1.9 stays silent and the
		// pause comes with the extra 0.2. Found plays on from 2.15, the position the pause kept,
		// and close stops it so the next target's video starts at 0; target 10 shows the error
		// icon.
		string output = Run("Apps-LoadingScene", "scan 5; wait 0.1; lost; wait 1.9; wait 0.2; found; tap 449 30; scan 6; wait 0.1; tap 449 30; scan 10; wait 0.1");
		Assert.StartsWith("\n* video play http://ar.example/files/trailer.mp4 at 0\n[0.15s]\n  button [close] 424,5 50x50\n  object AugmentationObject/VideoAn cover.png",
			Printed(output, "wait 0.1"));
		Assert.DoesNotContain("VideoAn", Printed(output, "lost") + Printed(output, "wait 1.9"));
		Assert.StartsWith("\n* video pause http://ar.example/files/trailer.mp4 at 2.15", Printed(output, "wait 0.2"));
		Assert.StartsWith("\n* video play http://ar.example/files/trailer.mp4 at 2.15", Printed(output, "found"));
		Assert.StartsWith("\n* video stop http://ar.example/files/trailer.mp4", Printed(output, "tap 449 30"));
		Assert.StartsWith("\n* video play http://ar.example/files/second.mp4 at 0", Printed(output, "wait 0.1", 2));
		Assert.Contains("texture icon_error", Printed(output, "wait 0.1", 3));
	}

	[Fact]
	public void AudioPausesWhenLostAndPlaysWhenFound()
	{
		string output = Run("Apps-LoadingScene", "scan 7; wait 0.1; lost; found; tap 449 30");
		Assert.StartsWith("\n* audio play jingle.wav", Printed(output, "wait 0.1"));
		Assert.StartsWith("\n* audio pause jingle.wav", Printed(output, "lost"));
		Assert.StartsWith("\n* audio play jingle.wav", Printed(output, "found"));
		Assert.StartsWith("\n* audio pause jingle.wav", Printed(output, "tap 449 30"));
	}

	[Fact]
	public void ThreeDObjectIsAttachedWhenFoundAndHiddenWhenLost()
	{
		// The bundle is logged on scan but attached only on found and hidden on lost; target 9
		// gives a null object, target 11 a 404 with the spinner gone, and target 1 still works
		// afterwards.
		string output = Run("Apps-LoadingScene", "scan 8; wait 0.1; found; lost; tap 449 30; scan 8; wait 0.1; found; tap 449 30; "
			+ "scan 9; wait 0.1; scan 11; wait 0.1; scan 1; wait 0.1");
		Assert.StartsWith("\n* log Object3D:http://ar.example/files/car.bundle:Car", Printed(output, "wait 0.1"));
		Assert.Contains("  object ContentManager/Car(Clone)", Printed(output, "found"));
		Assert.DoesNotContain("Car(Clone)", Printed(output, "lost"));
		Assert.Contains("  object ContentManager/Car(Clone)", Printed(output, "found", 2));
		Assert.Contains("* error The Object you want to instantiate is null.", Printed(output, "wait 0.1", 3));
		Assert.StartsWith("\n* error WWW download had an error: 404 Not Found\n[", Printed(output, "wait 0.1", 4));
		Assert.DoesNotContain("spinner", Printed(output, "wait 0.1", 4));
		Assert.Contains("picture.png", Printed(output, "wait 0.1", 5));
	}

	[Fact]
	public void UnknownTargetMeansRescanAndCloseClearsTheTarget()
	{
		// A second target while one is shown is ignored; only after close clears it does scan 3
		// open its page. The home tap while that page is open must not leave the scene, yet from a
		// fresh scene it goes to the main menu.
		string output = Run("Apps-LoadingScene", "scan 99; wait 0.1; scan 1; wait 0.1; scan 3; wait 0.1; tap 449 30; wait 0.1; scan 3; tap 30 30");
		Assert.DoesNotContain("object", Printed(output, "scan 99") + Printed(output, "wait 0.1"));
		Assert.Contains("picture.png", Printed(output, "wait 0.1", 2));
		Assert.Empty(Printed(output, "scan 3") + Printed(output, "wait 0.1", 3));
		Assert.Contains("button [home] 5,5 50x50", Printed(output, "wait 0.1", 4));
		Assert.DoesNotContain("picture.png", Printed(output, "wait 0.1", 4));
		Assert.StartsWith("\n* page shown http://ar.example/pages/promo.html", Printed(output, "scan 3", 2));
		Assert.DoesNotContain("scene Apps-MainMenu", output);
		Assert.StartsWith("\n* scene Apps-MainMenu", Printed(Run("Apps-LoadingScene", "tap 30 30"), "tap 30 30"));
	}

	[Fact]
	public void SingleSceneAppGoesThroughItsViews()
	{
		// Walks the one-scene app through its views: pause turns the flash off and resets the
		// toggle, and each Escape steps back one view until the last one quits.
		string output = Run("App", "wait 1.9; wait 0.2; tap 240 540; wait 0.5; tap 240 700; wait 0.5; tap 240 700; tap 240 700; tap 240 300; wait 0.5; "
			+ "pause; tap 240 420; wait 0.5; tap 240 700; tap 240 700; key Escape; key Escape; tap 240 640; wait 0.5; key Escape; key Escape");
		Assert.DoesNotContain("Scan", Printed(output, "wait 1.9"));
		Assert.Contains("button \"Scan\"", Printed(output, "wait 0.2"));
		Assert.Equal("\n[2.25s]\n* camera focus FOCUS_MODE_TRIGGERAUTO", Printed(output, "wait 0.5"));
		Assert.Equal("\n* camera focus FOCUS_MODE_TRIGGERAUTO", Printed(output, "wait 0.5", 2));
		Assert.Contains("toggle \"Flash\" off 40,280 400x60\n  button \"Close\" 40,380 400x80", Printed(output, "tap 240 700", 3));
		Assert.StartsWith("\n* camera flash on", Printed(output, "tap 240 300"));
		Assert.StartsWith("\n* camera flash off\n[", Printed(output, "pause"));
		Assert.Contains("toggle \"Flash\" off", Printed(output, "pause"));
		Assert.Empty(Printed(output, "tap 240 420"));
		// The clock value here depends on the earlier waits, so only its form is checked.
		Assert.Matches(@"^\n\[[0-9.]+s\]\n\* camera focus FOCUS_MODE_TRIGGERAUTO$", Printed(output, "wait 0.5", 4));
		Assert.Contains("Options", Printed(output, "tap 240 700", 5));
		Assert.Matches(@"^\n\[[0-9.]+s\]$", Printed(output, "key Escape"));
		Assert.Contains("button \"Scan\"", Printed(output, "key Escape", 2));
		Assert.Matches(@"^\n\[[0-9.]+s\]$", Printed(output, "wait 0.5", 5));
		Assert.Contains("button \"Scan\"", Printed(output, "key Escape", 3));
		Assert.StartsWith("\n* quit", Printed(output, "key Escape", 4));
	}
}
