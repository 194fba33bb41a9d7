// The host example: does Unity's part for the scripts of src/. It registers the scenes (objects, components,
// inspector values), starts the server stand-in on the port of http_proxy, loads the scene named by its
// argument, then takes commands from standard input, one a line:
//   wait S · tap X Y · swipe X1 Y1 X2 Y2 · key Escape · scan ID · lost · found · pause · resume
// It prints each command, each frame's screen when it differs from the last, and host events behind "* ".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;

/// <summary>
/// Ties the engine to one run: Run points the output at its writer, builds the scenes, loads the
/// first one and then feeds each command line to Command, which sets Input and calls Frame or Step.
/// </summary>
public static class Host
{
	/// <summary>
	/// Everything printed goes here: the echoed commands, the frames' screens, "? unknown command"
	/// and, through the Reported handler, the host events.
	/// </summary>
	static TextWriter sOutput;
	/// <summary>
	/// Starts as null on each Run, so the first frame always prints, since a screen is a string and
	/// never null.
	/// </summary>
	static string sLastScreen;
	/// <summary>
	/// Keeps a second Run in the same process from binding the server's port again.
	/// </summary>
	static bool sServerStarted;

	public static void Main(string[] args)
	{
		// Without an argument the run starts in "Apps-Splash".
		Run(args.Length > 0 ? args[0] : "Apps-Splash", Console.In, Console.Out);
	}

	public static void Run(string scene, TextReader input, TextWriter output)
	{
		sOutput = output;
		sLastScreen = null;
		// The scenes must be registered before LoadScene looks them up, and Reset clears the
		// objects, coroutines and clock of an earlier Run.
		StartServer();
		AddScenes();
		Engine.Reset();
		// Subscribed before the first load so its "scene" report is printed, and removed at the
		// end so a later Run doesn't print each event twice.
		Action<string> print = message => sOutput.WriteLine("* " + message);
		Engine.Reported += print;
		Engine.LoadScene(scene);
		// Draws the first frame, so the screen is shown before any command.
		Step();
		string line;
		// Stops at the end of input, or once Application.Quit has set Engine.Quitting.
		while (!Engine.Quitting && (line = input.ReadLine()) != null)
		{
			// Blank lines are neither echoed nor run.
			if (line.Trim() == "") continue;
			output.WriteLine("> " + line);
			Command(line.Trim().Split(' '));
		}
		Engine.Reported -= print;
	}

	static void StartServer()
	{
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		if (sServerStarted || string.IsNullOrEmpty(proxy)) return;
		ContentServer.Start(new Uri(proxy).Port, Path.Combine(AppContext.BaseDirectory, "data"));
		sServerStarted = true;
	}

	static void Command(string[] words)
	{
		// Each word after the command reads as an invariant-culture float, and a word that isn't a
		// number counts as 0, so "tap a 5" taps at x 0.
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0).ToArray();
		switch (words[0])
		{
			case "wait":
				// With deltaTime 0.05, "wait 1" runs 20 frames; it returns before Frame, so no
				// extra frame follows.
				for (int i = 0; i < Math.Round(n[0] / Time.deltaTime); i++) Step();
				return;
			case "tap":
				Input.mouseUp = true;
				// Commands give y from the screen's top and Input.mousePosition counts from the
				// bottom: on the 800-high screen "tap 100 700" sets y to 100.
				Input.mousePosition = new Vector3(n[0], Screen.height - n[1], 0);
				Input.touches = new[] { new Touch { position = Input.mousePosition, phase = TouchPhase.Ended } };
				break;
			case "swipe":
				// The began touch gets a frame of its own; the ended touch is seen in the frame
				// that Frame runs.
				Input.touches = new[] { new Touch { position = new Vector2(n[0], Screen.height - n[1]), phase = TouchPhase.Began } };
				Step();
				Input.touches = new[] { new Touch { position = new Vector2(n[2], Screen.height - n[3]), phase = TouchPhase.Ended } };
				break;
			case "key":
				// The word is parsed as a KeyCode name, such as Escape, and is set as both pressed
				// and held.
				Input.key = Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
				break;
			case "scan":
				foreach (CloudRecoBehaviour reco in UnityEngine.Object.FindObjectsOfType(typeof(CloudRecoBehaviour))) reco.Recognise(words[1]);
				break;
			case "lost":
			case "found":
				// "found" sends TRACKED and "lost" NOT_FOUND to every TrackableBehaviour in the
				// scene.
				TrackableBehaviour.Status status = words[0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND;
				foreach (TrackableBehaviour target in UnityEngine.Object.FindObjectsOfType(typeof(TrackableBehaviour))) target.OnTrackerUpdate(status);
				break;
			case "pause":
			case "resume":
				// Sends OnApplicationPause with true for "pause" and false for "resume" to every
				// behaviour on an active object.
				Engine.Send("OnApplicationPause", words[0] == "pause");
				break;
			default:
				// Returning here skips Frame, so an unknown command runs no frame.
				sOutput.WriteLine("? unknown command");
				return;
		}
		Frame();
	}

	// One frame of input, then one more for a scene that it loaded or a key still held.
	static void Frame()
	{
		bool loaded = Step();
		// The tap, touches and key press last one frame: cleared here, they aren't seen again by
		// the frame that follows a scene load.
		Input.mouseUp = false;
		Input.keyDown = KeyCode.None;
		Input.touches = new Touch[0];
		if ((loaded || Input.key != KeyCode.None) && !Engine.Quitting) Step();
		// A held key is released only after the second frame.
		Input.key = KeyCode.None;
	}

	static bool Step()
	{
		if (Engine.Quitting) return false;
		Engine.Frame();
		// Screen text: the frame's GUI calls, then the drawn objects, each on its own line
		// indented by two spaces.
		string screen = string.Join("", Engine.Drawn.Concat(ShownObjects()).Select(line => "\n  " + line));
		// Stamped with the clock, for example "[0.05s]" after the first frame.
		if (screen != sLastScreen) sOutput.WriteLine(FormattableString.Invariant($"[{Time.time:0.00}s]{screen}"));
		sLastScreen = screen;
		// A scene that LoadLevel asked for is built after this screen is printed, so it shows at
		// the next Step.
		return Engine.LoadPending();
	}

	static IEnumerable<string> ShownObjects()
	{
		foreach (GameObject g in Engine.SceneObjects)
		{
			Renderer r = g.renderer;
			// An object is skipped when it or an ancestor is inactive, or it has no renderer, or
			// its renderer is disabled.
			if (!g.activeInHierarchy || !r || !r.enabled) continue;
			TextMesh text = g.GetComponent<TextMesh>();
			// For example: object AugmentationObject/PictureObjectPrefab/Title "text", with the
			// texture's name only when the material has one.
			yield return "object " + PathOf(g) + (r.material.mainTexture ? " " + r.material.mainTexture.name : "") + (text ? " \"" + text.text + "\"" : "");
		}
	}

	static string PathOf(GameObject g)
	{
		// Joins the names from the root down with "/", such as "AugmentationObject/VideoAn".
		return g.transform.parent ? PathOf(g.transform.parent.gameObject) + "/" + g.name : g.name;
	}

	static void AddScenes()
	{
		Engine.AddScene("Apps-Splash", () => Make("SplashManager").AddComponent<SplashManager>());
		Engine.AddScene("Apps-MainMenu", () => Make("MainMenuManager").AddComponent<MainMenuManager>().mAndroidPotrait = Image("main_background", 480, 800));
		Engine.AddScene("Apps-Rss", () =>
		{
			RssManager rss = Make("RssManager").AddComponent<RssManager>();
			rss.mAndroidPotrait = Image("rss_background", 480, 800);
			rss.btnHome = Style("home");
			rss.btnNews = Style("news");
			rss.btnPrice = Style("price");
		});
		Engine.AddScene("Apps-HowTo", () =>
		{
			HowToManager howTo = Make("HowToManager").AddComponent<HowToManager>();
			howTo.btnClose = Style("close");
			howTo.btnMore = Style("more");
			howTo.LoadingSpinner = Image("spinner", 64, 64);
			howTo.LoadingBackground = Image("loading_background", 200, 200);
			howTo.ChannelID = "1";
		});
		Engine.AddScene("Apps-LoadingScene", AddARScene);
		Engine.AddScene("App", () =>
		{
			GameObject app = Make("AppManager");
			AppManager manager = app.AddComponent<AppManager>();
			manager.m_UIEventHandler = app.AddComponent<UIEventHandler>();
			app.AddComponent<AppLauncher>().m_AppManager = manager;
		});
	}

	static void AddARScene()
	{
		Make("ARCamera").AddComponent<Camera>();
		GameObject target = Make("AugmentationObject");
		target.AddComponent<TrackableBehaviour>();
		target.AddComponent<Animation>();
		GameObject picture = Make("PictureObjectPrefab", target);
		// Taps inside 90,150 300x200 hit this collider through Physics.Raycast.
		picture.AddComponent<Collider>().screenArea = new Rect(90, 150, 300, 200);
		Make("Title", picture).AddComponent<TextMesh>();
		Make("SubTitle", picture).AddComponent<TextMesh>();
		// Made without Make, so it has no renderer and never shows in the screen text.
		GameObject information = new GameObject("Information");
		information.tag = "TargetInformation";
		information.transform.parent = picture.transform;
		Make("VideoAn", target);
		Make("WebView", target).AddComponent<Animation>();

		GameObject content = Make("ContentManager");
		ContentManager manager = content.AddComponent<ContentManager>();
		content.AddComponent<AudioSource>();
		content.AddComponent<CloudRecoBehaviour>();
		content.AddComponent<CloudRecoEventHandler>();
		manager.AugmentationObject = target;
		manager.AnimationsManager = Make("AnimationsManager").AddComponent<AnimationsManager>();
		manager.ChannelID = "1";
		manager.LoadingSpinner = Image("spinner", 64, 64);
		manager.LoadingBackground = Image("loading_background", 200, 200);
		manager.btnClose = Style("close");
		manager.btnHome = Style("home");
		manager.btnCallCenter = Style("call_center");
		manager.btnDealer = Style("dealer");
		manager.btnConsult = Style("consult");
		manager.btnTestDrive = Style("test_drive");
	}

	// An object of the scene; those under the augmentation are drawn, so they get a renderer.
	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		// Roots get no renderer and so are never listed among the drawn objects.
		if (parent == null) return g;
		g.transform.parent = parent.transform;
		g.AddComponent<Renderer>();
		return g;
	}

	/// <summary>
	/// These names are what the screen text prints, for example "texture spinner" or "button
	/// [close]".
	/// </summary>
	static Texture2D Image(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }
	static GUIStyle Style(string name) { return new GUIStyle { name = name }; }
}
