using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job through the host example's commands, as README's start command runs them.
public class JobTests
{
	static string Run(string scene, string commands)
	{
		StringWriter output = new StringWriter();
		Host.Run(scene, new StringReader(commands), output);
		return output.ToString();
	}

	// What the run printed after the line that starts with marker.
	static string After(string output, string marker)
	{
		int at = output.IndexOf(marker);
		Assert.True(at >= 0, marker + " is missing from:\n" + output);
		return output.Substring(at + marker.Length);
	}

	[Fact]
	public void SplashLoadsTheMainMenuAfterTwoSeconds()
	{
		string output = Run("Apps-Splash", "wait 1.9\nwait 0.2");
		Assert.DoesNotContain("scene Apps-MainMenu", After(output, "texture splash_screen 0,0 480x800").Split("> wait 0.2")[0]);
		Assert.Contains("button \"Scan\"", After(output, "> wait 0.2\n* scene Apps-MainMenu"));
	}

	[Fact]
	public void MainMenuScansShowsTheRssScreenAndQuits()
	{
		Assert.Contains("* scene Apps-LoadingScene", After(Run("Apps-MainMenu", "tap 240 540"), "> tap"));
		Assert.Contains("* scene Apps-Rss", After(Run("Apps-MainMenu", "tap 240 640"), "> tap"));
		Assert.Contains("* quit", After(Run("Apps-MainMenu", "key Escape"), "> key"));
	}

	[Fact]
	public void RssShowsEachFeedAndGoesHome()
	{
		string output = Run("Apps-Rss", "tap 150 30\nwait 0.1\ntap 350 30\nwait 0.1\ntap 30 30");
		string news = After(output, "> tap 150 30");
		Assert.Contains("label \"New showroom opens in Bandung\"", news.Split("> tap 350 30")[0]);
		Assert.Contains("label \"Pick-up from 160 million\"", After(news, "> tap 350 30"));
		Assert.Contains("* scene Apps-MainMenu", After(output, "> tap 30 30"));
		Assert.Contains("* scene Apps-MainMenu", Run("Apps-Rss", "key Escape"));
	}

	[Fact]
	public void HowToSwipesThroughTheSlidesAndKeepsThem()
	{
		string output = Run("Apps-HowTo", "wait 0.3\nswipe 100 300 400 300\nswipe 400 300 100 300\nswipe 400 300 100 300\n"
			+ "swipe 200 300 250 300\nswipe 240 100 240 500\ntap 240 750\ntap 440 40");
		Assert.Contains("texture spinner", output.Split("> wait")[0]);
		Assert.Contains("texture slide1.png 0,0 480x600\n  label \"Open the scanner from the main menu\"", After(output, "> wait 0.3"));
		Assert.Contains("texture slide2.png", After(output, "> swipe 100 300 400 300").Split("> swipe")[0]);
		Assert.Contains("texture slide1.png", After(output, "> swipe 400 300 100 300").Split("> swipe")[0]);
		string wrapped = After(After(output, "> swipe 400 300 100 300"), "> swipe 400 300 100 300");
		Assert.Contains("texture slide3.png", wrapped);
		Assert.StartsWith("\n> swipe 200 300 250 300\n> swipe 240 100 240 500\n> tap 240 750\n* page shown http://ads.example/pages/tap.html",
			After(wrapped, "button [more] 140,720 200x60"));
		Assert.Contains("* scene Apps-MainMenu", After(output, "> tap 440 40"));
		Assert.Equal("2026-12-01 08:00:00", PlayerPrefs.GetString("adsTimeStamp"));

		string again = Run("Apps-HowTo", "key Escape");
		Assert.DoesNotContain("spinner", again);
		Assert.Contains("texture slide1.png", again.Split("> key")[0]);
		Assert.Contains("* scene Apps-MainMenu", After(again, "> key Escape"));
	}

	[Fact]
	public void PictureOpensItsPageAndAnimatesWhenLostAndFound()
	{
		string output = Run("Apps-LoadingScene", "scan 1\nwait 0.1\ntap 240 250\ntap 449 30\nlost\nfound");
		Assert.Contains("texture spinner", After(output, "> scan 1"));
		Assert.Contains("object AugmentationObject/PictureObjectPrefab picture.png\n"
			+ "  object AugmentationObject/PictureObjectPrefab/Title \"Spring Collection\"\n"
			+ "  object AugmentationObject/PictureObjectPrefab/SubTitle \"Tap the picture for more\"", After(output, "> wait 0.1"));
		Assert.StartsWith("\n* page shown http://ar.example/pages/spring.html", After(output, "> tap 240 250"));
		Assert.StartsWith("\n* page closed http://ar.example/pages/spring.html", After(output, "> tap 449 30"));
		Assert.StartsWith("\n* animation To2D AugmentationObject", After(output, "> lost"));
		Assert.StartsWith("\n* animation To3D AugmentationObject", After(output, "> found"));
	}

	[Fact]
	public void ContactCardSavesOnceAndTakesTapsAgainThreeSecondsAfterTheMessage()
	{
		string output = Run("Apps-LoadingScene", "scan 2\nwait 0.1\ntap 240 250\ntap 240 455\ntap 240 250\nwait 3\ntap 240 250");
		Assert.Contains("object AugmentationObject/PictureObjectPrefab/Title \"Rina Setiawan\"", output);
		string saved = After(output, "> tap 240 250");
		Assert.StartsWith("\n* contact saved Rina Setiawan | 0211234567#0817654321 | rina@example.com | Jl. Sudirman 1#Jakarta#10220 | photo 116 bytes", saved);
		Assert.Contains("label \"Contact successfully saved\"", saved.Split("> tap 240 455")[0]);
		Assert.DoesNotContain("Contact already exist", After(saved, "> tap 240 455").Split("> wait 3")[0]);
		Assert.Contains("label \"Contact already exist\"", After(output, "> wait 3"));
	}

	[Fact]
	public void HtmlOpensOnTheWebViewChild()
	{
		string output = Run("Apps-LoadingScene", "scan 3\ntap 449 30");
		Assert.Contains("* page shown http://ar.example/pages/promo.html", After(output, "> scan 3"));
		Assert.Contains("object AugmentationObject/WebView", output);
		Assert.Contains("* page closed http://ar.example/pages/promo.html", After(output, "> tap 449 30"));
	}

	[Fact]
	public void ButtonCardOpensItsPagesAndCallsTheCallCentre()
	{
		string output = Run("Apps-LoadingScene", "scan 4\nwait 0.1\ntap 240 430\ntap 294 755\ntap 402 755");
		Assert.Contains("texture header.png 5,5 470x200\n  button \"Specifications\" 122,280 236x60\n  button \"Gallery\" 122,400 236x60\n"
			+ "  button \"Price List\" 122,520 236x60\n  button [dealer] 48,725 60x60\n  button [consult] 156,725 60x60", output);
		Assert.StartsWith("\n* page shown http://ar.example/pages/gallery.html", After(output, "> tap 240 430"));
		Assert.StartsWith("\n* page shown http://ar.example/pages/test-drive.html", After(output, "> tap 294 755"));
		Assert.StartsWith("\n* call 0211500000", After(output, "> tap 402 755"));
	}

	[Fact]
	public void VideoPausesTwoSecondsAfterLostAndPlaysOnFromWhereItWas()
	{
		string output = Run("Apps-LoadingScene", "scan 5\nwait 0.1\nlost\nwait 1.9\nwait 0.2\nfound\ntap 449 30\nscan 6\nwait 0.1");
		Assert.Contains("* video play http://ar.example/files/trailer.mp4 at 0\n[0.15s]\n  button [close] 424,5 50x50\n  object AugmentationObject/VideoAn cover.png", output);
		Assert.DoesNotContain("pause", After(output, "> lost").Split("> wait 0.2")[0]);
		Assert.StartsWith("\n* video pause http://ar.example/files/trailer.mp4 at 2.15", After(output, "> wait 0.2"));
		Assert.StartsWith("\n* video play http://ar.example/files/trailer.mp4 at 2.15", After(output, "> found"));
		Assert.StartsWith("\n* video stop http://ar.example/files/trailer.mp4", After(output, "> tap 449 30"));
		Assert.Contains("* video play http://ar.example/files/second.mp4 at 0", After(output, "> scan 6"));
	}

	[Fact]
	public void AudioPausesWhenLostAndPlaysWhenFound()
	{
		string output = Run("Apps-LoadingScene", "scan 7\nwait 0.1\nlost\nfound\ntap 449 30");
		Assert.Contains("* audio play jingle.wav", After(output, "> scan 7"));
		Assert.StartsWith("\n* audio pause jingle.wav\n> found\n* audio play jingle.wav\n> tap 449 30\n* audio pause jingle.wav", After(output, "> lost"));
	}

	[Fact]
	public void ThreeDObjectIsAttachedWhenFoundAndHiddenWhenLost()
	{
		string output = Run("Apps-LoadingScene", "scan 8\nwait 0.1\nfound\nlost\ntap 449 30\nscan 9\nwait 0.1\nscan 1\nwait 0.1");
		Assert.Contains("* log Object3D:http://ar.example/files/car.bundle:Car", output);
		Assert.Contains("  object ContentManager/Car(Clone)", After(output, "> found").Split("> lost")[0]);
		Assert.DoesNotContain("Car(Clone)", After(output, "> lost"));
		Assert.Contains("* error The Object you want to instantiate is null.", After(output, "> scan 9"));
		Assert.Contains("picture.png", After(output, "> scan 1"));
	}

	[Fact]
	public void UnknownTargetMeansRescanAndCloseClearsTheTarget()
	{
		string output = Run("Apps-LoadingScene", "scan 99\nwait 0.1\nscan 1\nwait 0.1\nscan 3\nwait 0.1\ntap 449 30\nwait 0.1\nscan 3\ntap 30 30");
		Assert.DoesNotContain("object", After(output, "> scan 99").Split("> scan 1")[0]);
		Assert.Contains("picture.png", After(output, "> scan 1"));
		Assert.DoesNotContain("promo", After(output, "> scan 3").Split("> tap 449 30")[0]);
		Assert.Contains("  button [home] 5,5 50x50", After(output, "> tap 449 30").Split("> scan 3")[0]);
		Assert.Contains("* page shown http://ar.example/pages/promo.html", After(After(output, "> tap 449 30"), "> scan 3"));
		Assert.DoesNotContain("scene Apps-MainMenu", output);
		Assert.Contains("* scene Apps-MainMenu", Run("Apps-LoadingScene", "tap 30 30"));
	}

	[Fact]
	public void SingleSceneAppGoesThroughItsViews()
	{
		string output = Run("App", "wait 1.9\nwait 0.2\ntap 240 540\nwait 0.5\ntap 240 700\nwait 0.5\ntap 240 700\ntap 240 700\n"
			+ "tap 240 300\nwait 0.5\npause\nkey Escape\nkey Escape\ntap 240 640\nwait 0.5\nkey Escape\nkey Escape");
		Assert.DoesNotContain("Scan", After(output, "texture splash_screen").Split("> wait 0.2")[0]);
		string menu = After(output, "> wait 0.2");
		Assert.Contains("button \"Scan\"", menu.Split("> tap")[0]);
		string camera = After(menu, "> tap 240 540\n> wait 0.5\n[2.25s]\n* camera focus FOCUS_MODE_TRIGGERAUTO");
		Assert.StartsWith("\n> tap 240 700\n> wait 0.5\n* camera focus FOCUS_MODE_TRIGGERAUTO\n> tap 240 700\n> tap 240 700\n[3.35s]\n"
			+ "  label \"Options\" 40,200 400x60\n  toggle \"Flash\" off 40,280 400x60\n  button \"Close\" 40,380 400x80\n> tap 240 300\n* camera flash on", camera);
		Assert.StartsWith("\n* camera flash off\n[3.95s]\n  label \"Options\" 40,200 400x60\n  toggle \"Flash\" off", After(camera, "> pause"));
		Assert.StartsWith("\n[4.00s]\n> key Escape\n[4.05s]\n  texture main_background", After(camera, "> key Escape"));
		Assert.StartsWith("\n> wait 0.5\n[4.15s]\n> key Escape\n[4.65s]\n  texture main_background", After(camera, "> tap 240 640"));
		Assert.EndsWith("[4.65s]\n  texture main_background 0,0 480x800\n  button \"Scan\" 90,500 300x80\n"
			+ "  button \"How To\" 90,600 300x80\n> key Escape\n* quit\n", output);
	}
}
