// Plays the engine's part, as Unity would: lays out the start scene and the "Game" level, runs
// frames, and takes the player's touches and taps as typed lines from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// A two-key curve from (0, 0) to (1, 1). With the linear Evaluate used here it returns its
	/// input between 0 and 1 and clamps outside that range, so Evaluate(0.25) gives 0.25 and every
	/// animation given this curve moves at an even pace per frame.
	/// </summary>
	static readonly AnimationCurve straight = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

	/// <summary>
	/// Lays out both scenes before reading any input, then handles one standard-input line per pass
	/// until input ends. A line that throws only prints its message, and the loop goes on, so a bad
	/// line such as "frames x" doesn't end the session.
	/// </summary>
	public static void Main()
	{
		LayOutStart();
		LayOutGame();
		Console.WriteLine($"Level {Application.loadedLevelName} loaded, aiming at {Application.targetFrameRate} fps");
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine(line + ": " + e.Message);
			}
		}
	}

	/// <summary>The start scene: runs frames until Starting has loaded the level "Game".</summary>
	public static void LayOutStart()
	{
		Make("CrossSceneData", typeof(CrossSceneData));
		Make("Starting", typeof(Starting));
		// The loop has no frame limit, so the start scene's scripts must load "Game" at some point
		// during these frames.
		while (Application.loadedLevelName != "Game")
			Application.RunFrame();
	}

	/// <summary>The "Game" level: each object the scripts look up, ordered so each Awake finds its own.</summary>
	public static void LayOutGame()
	{
		// CurrentChallenge starts invisible. ChallengesTests expects it to be partway faded in
		// after 10 frames and at 1 by frame 40.
		Make("CurrentChallenge", typeof(CanvasGroup)).GetComponent<CanvasGroup>().alpha = 0;
		Make("CurrentChallengeText", typeof(Text));
		Make("ScrollViewChallenges", typeof(CanvasGroup));
		Make("ScrollViewChallenges2", typeof(CanvasGroup));
		// Twenty check and text pairs, plus the 48 game checks below, make the 20 + 48 = 68 slots
		// that ChallengesText counts against, as in "2/68".
		for (int i = 1; i <= 20; i++)
		{
			Make("Check" + i, typeof(Image));
			Make("ChallengeText" + i, typeof(Text));
		}
		for (int i = 1; i <= 48; i++)
			Make("GameCheck" + i, typeof(Image));
		Make("ChallengesText", typeof(Text));
		// The panel's slide uses the straight curve, and its text is parented to it.
		GameObject completed = Make("ChallengeCompleted", typeof(CanvasTransitions));
		completed.GetComponent<CanvasTransitions>().moveCurve = straight;
		Make("ChallengeCompletedText", typeof(Text)).transform.parent = completed.transform;
		Make("Challenges", typeof(Challenges));

		Make("EventSystem", typeof(EventSystem));
		Make("CurrentLevelText", typeof(Text));
		for (int i = 1; i <= 24; i++)
		{
			// Each of the 24 level markers starts invisible. The locked ones also refuse taps,
			// because a CanvasGroup takes taps by default.
			Make("Selected" + i, typeof(CanvasGroup)).GetComponent<CanvasGroup>().alpha = 0;
			CanvasGroup locked = Make("Locked" + i, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
			(locked.alpha, locked.blocksRaycasts) = (0, false);
		}
		Make("CannonBack", typeof(SpriteRenderer));
		Make("CannonTop", typeof(SpriteRenderer));
		Make("BallCountText", typeof(Text));
		// Enumerable.Range(1, 23) yields 1 through 23, so cannonSprites holds 23 blank sprites
		// named skin1 to skin23 at indices 0 to 22.
		Make("Skins", typeof(Skins)).GetComponent<Skins>().cannonSprites = Enumerable.Range(1, 23).Select(i => Blank("skin" + i)).ToList();

		foreach (string button in new[] { "VibrateButton", "SoundButton", "RestorePurchasesButton", "GDPRButton", "SettingsButton" })
		{
			// Only SettingsButton starts visible and tappable. The other four start at alpha 0 and
			// take no taps until the settings row slides out, which SettingsTests checks after
			// Toggle.
			CanvasGroup group = Make(button, typeof(Image), typeof(CanvasGroup)).GetComponent<CanvasGroup>();
			group.alpha = button == "SettingsButton" ? 1 : 0;
			group.blocksRaycasts = button == "SettingsButton";
		}
		Make("TopMenu", typeof(CanvasGroup));
		// BounceSound carries both the AudioSource and Sound, so Sound's calls and a test's
		// isPlaying read the same source.
		Make("BounceSound", typeof(AudioSource), typeof(Sound));
		Make("GameServices", typeof(GameServices));
		SettingsMenu settings = Make("Settings", typeof(SettingsMenu)).GetComponent<SettingsMenu>();
		(settings.vibrateOn, settings.vibrateOff) = (Blank("vibrateOn"), Blank("vibrateOff"));
		(settings.soundOn, settings.soundOff) = (Blank("soundOn"), Blank("soundOff"));

		// Touches gets its collaborators through fields rather than by name.
		Touches touches = Make("Touches", typeof(Touches)).GetComponent<Touches>();
		touches.gameController = Make("GameController", typeof(GameController)).GetComponent<GameController>();
		touches.pointer = Make("Pointer", typeof(Pointer)).GetComponent<Pointer>();
		// The ball is a child of Pointer, and Pointer.Fire sets this body's velocity to power ×
		// (cos angle, sin angle). For example, angle 0 and power 2 give (2, 0).
		GameObject ball = Make("Ball", typeof(Rigidbody2D));
		ball.transform.parent = touches.pointer.transform;
		touches.pointer.ball = ball.GetComponent<Rigidbody2D>();
		touches.startingPointDot = Make("StartDot", typeof(Image));

		// The four dots are wired in order Dot1 to Dot4 and parented under ShotCount, whose
		// CanvasGroup ShotCountText fades through the reference set below.
		ShotCount shotCount = Make("ShotCount", typeof(ShotCount), typeof(CanvasGroup)).GetComponent<ShotCount>();
		Image[] dots = Enumerable.Range(1, 4).Select(i => Make("Dot" + i, typeof(Image)).GetComponent<Image>()).ToArray();
		(shotCount.dot1, shotCount.dot2, shotCount.dot3, shotCount.dot4) = (dots[0], dots[1], dots[2], dots[3]);
		foreach (Image dot in dots)
			dot.transform.parent = shotCount.transform;
		ShotCountText shotCountText = Make("ShotCountText", typeof(CanvasGroup), typeof(ShotCountText)).GetComponent<ShotCountText>();
		(shotCountText.scaleCurve, shotCountText.shotCount) = (straight, shotCount.GetComponent<CanvasGroup>());
		// Combo's particles field points at the ParticleSystem on the same object. PopupTests
		// expects its white top text, and a scale of 0 after 31 frames, with these 30 frames.
		Combo combo = Make("Combo", typeof(CanvasGroup), typeof(ParticleSystem), typeof(Combo)).GetComponent<Combo>();
		(combo.colors, combo.scaleCurve, combo.frames, combo.particles) = (new List<Color> { Color.white }, straight, 30, combo.GetComponent<ParticleSystem>());
		// Both popups get children with the same names, TextTop and TextBottom. Tests reach them
		// through each popup's transform with Find, because a global name lookup can't tell the
		// two apart.
		foreach (Transform popup in new[] { shotCountText.transform, combo.transform })
		{
			Make("TextTop", typeof(Text)).transform.parent = popup;
			Make("TextBottom", typeof(Text)).transform.parent = popup;
		}
		Make("Feedback", typeof(CanvasGroup), typeof(ShowFeedback)).GetComponent<ShowFeedback>().expandCurve = straight;

		// The progress view gets its texts and bar through fields. ProgressTests reads the bar's
		// height from sizeDelta.y.
		StartBallsProgress progress = Make("StartBallsProgress", typeof(StartBallsProgress)).GetComponent<StartBallsProgress>();
		progress.nextBallText = Make("NextBallText", typeof(Text)).GetComponent<Text>();
		progress.startBallsText = Make("StartBallsText", typeof(Text)).GetComponent<Text>();
		progress.StartBallsBarInner = Make("StartBallsBarInner", typeof(RectTransform)).GetComponent<RectTransform>();
		Make("Top", typeof(StartTop));
	}

	/// <summary>Runs one line of the player's input: frames, a touch, a tap or a look at an object.</summary>
	public static void Run(string[] words)
	{
		// A blank line, or one of only spaces, which RemoveEmptyEntries drops, does nothing.
		if (words.Length == 0)
			return;
		// The "or" joins the two patterns, so this reads words[0] is ("tap" or "show"). Only those
		// two commands look up an object by their second word.
		bool named = words.Length > 1 && words[0] is "tap" or "show";
		GameObject target = named ? GameObject.Find(words[1]) : null;
		if (named && target == null)
		{
			Console.WriteLine("No object is named " + words[1]);
		}
		else if (words[0] == "frames")
		{
			// "frames N" runs N frames, and an N of 0 or less runs none. A missing or non-numeric
			// N throws, and Main reports it.
			for (int i = int.Parse(words[1]); i > 0; i--)
				Application.RunFrame();
		}
		else if (words[0] is "press" or "move" or "release")
		{
			// The invariant culture makes "12.5" parse the same under any locale. Press marks only
			// went-down, release marks only went-up, and move marks neither, so the single frame
			// that follows sees at most one edge.
			Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
			(Input.mouseWentDown, Input.mouseWentUp) = (words[0] == "press", words[0] == "release");
			Application.RunFrame();
		}
		else if (words[0] == "tap")
		{
			// Takes the first component, in the order they were added, that has a public method of
			// that name. Type.GetMethod(string) searches public members only.
			MonoBehaviour component = target.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(words[2]) != null);
			MethodInfo method = component?.GetType().GetMethod(words[2]);
			// The words after METHOD fill its parameters in order through Convert.ChangeType, so
			// "tap BounceSound PlayAtVolume 0.5" passes 0.5f. DoNotWrapExceptions lets the
			// method's own exception reach Main's message. A void method returns null, so nothing
			// is printed for it.
			if (method == null)
				Console.WriteLine(words[1] + " has no " + words[2]);
			else if (method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Select((p, i) => Convert.ChangeType(words[3 + i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray(), null) is object result)
				Console.WriteLine(words[2] + " = " + result);
		}
		else if (words[0] == "show")
		{
			Show(target);
		}
		else
		{
			Console.WriteLine("Unknown: " + string.Join(' ', words) + " (frames N, press/move/release X Y, tap OBJECT METHOD [ARG], show OBJECT)");
		}
	}

	/// <summary>
	/// Prints the name and transform, then one line per component. Known types show their key
	/// fields. Transform is skipped because it was already printed. Any other component lists its
	/// public primitive and enum fields, for example GameController's state and its three flags.
	/// </summary>
	static void Show(GameObject target)
	{
		Transform t = target.transform;
		Console.WriteLine($"{target.name}: position {t.position} scale {t.localScale} rotation {t.localEulerAngles}");
		foreach (Component c in target.GetComponents<Component>())
		{
			string shown = c switch
			{
				Text text => $"text \"{text.text}\" colour {text.color}",
				Image image => $"colour {image.color} sprite {image.sprite?.name}",
				SpriteRenderer renderer => $"colour {renderer.color} sprite {renderer.sprite?.name}",
				CanvasGroup group => $"alpha {group.alpha:0.###} takes taps {group.blocksRaycasts}",
				RectTransform rect => $"bar size {rect.sizeDelta}",
				AudioSource audio => $"sound playing {audio.isPlaying} volume {audio.volume}",
				ParticleSystem particles => $"particles playing {particles.isPlaying}",
				Rigidbody2D body => $"velocity {body.velocity}",
				Transform => null,
				_ => string.Join(", ", c.GetType().GetFields().Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum).Select(f => f.Name + " " + f.GetValue(c))),
			};
			// A component with no such public fields gives an empty join and prints no line.
			if (!string.IsNullOrEmpty(shown))
				Console.WriteLine("  " + shown);
		}
	}

	/// <summary>
	/// Calls the generic AddComponent&lt;T&gt; through reflection for each runtime Type, in
	/// argument order. That order is the order in which "tap" later searches the components.
	/// </summary>
	static GameObject Make(string name, params Type[] components)
	{
		GameObject made = new GameObject(name);
		foreach (Type type in components)
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(made, null);
		return made;
	}

	/// <summary>
	/// A sprite with only a name, so Show and the tests can tell sprites apart, for example
	/// vibrateOff against vibrateOn.
	/// </summary>
	static Sprite Blank(string name) => new Sprite { name = name };
}
