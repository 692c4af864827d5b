// The host example: it does the engine's part for the scripts in src/. It builds one scene in code, then runs
// the commands read from standard input, one a line (README.md lists them).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Every type in the assembly that holds KuroGame; Run looks a command's type up here by its
	/// simple name, and the first match wins.
	/// </summary>
	static readonly Type[] GameTypes = typeof(KuroGame).Assembly.GetTypes();

	public static void Main(string[] args) {
		// Two arguments set the screen width and height; any other count keeps Screen's initial
		// size. A non-number throws here, before and outside the command loop's try.
		if (args.Length == 2) {
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		BuildScene();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Text after the first '#' is dropped, so a line holding only a comment or blanks is
			// skipped.
			line = line.Split('#')[0].Trim();
			if (line.Length == 0) continue;
			// A failing command prints "error: " and its message, and the loop goes on with the
			// next line.
			try {
				Run(line);
			}
			catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static GameObject Make(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// An object with the script; as in a loaded scene, the script wakes once its inspector fields are set.
	/// </summary>
	static T Add<T>(string name, Transform parent, Action<T> setup = null) where T : MonoBehaviour, new() {
		GameObject go = Make(name, parent);
		// The object starts inactive so that AddComponent does not wake the script; setup fills
		// its fields, and SetActive(true) then runs Awake and OnEnable with those fields already
		// set.
		go.SetActive(false);
		T script = go.AddComponent<T>();
		setup?.Invoke(script);
		go.SetActive(true);
		return script;
	}

	public static void BuildScene() {
		// Must be set before KuroGame is added below, because its Awake sizes the board from
		// GridSize: 4 gives a 4 x 4 board.
		KuroGame.GridSize = 4;
		Material grey = new Material { name = "GrayScale" };

		// Managers is active, so each AddComponent on it runs that script's Awake and OnEnable at
		// once, in the order written here.
		GameObject managers = Make("Managers");
		managers.AddComponent<EventManager>();
		managers.AddComponent<CoreServices>();
		UsageManager usage = managers.AddComponent<UsageManager>();
		// These fields are set after UsageManager's Awake, which does not touch them; by
		// LevelZone, zone 0 is world 1.
		usage.CurrentZone = 0;
		usage.CurrentLevelNumber = 7;
		managers.AddComponent<TranslationManager>();
		managers.AddComponent<AudioSource>();
		managers.AddComponent<MainSoundFX>().Sfx_Click = new AudioClip { name = "click" };
		managers.AddComponent<SoundManagerMulti>().Sfx_PopupShow = new AudioClip { name = "popup-show" };
		managers.AddComponent<ControllerManager>().GameControls = Make("GameControls");
		managers.AddComponent<KuroGame>();
		TransitionManager transitions = managers.AddComponent<TransitionManager>();
		transitions.CatalejoAnimator = Make("Catalejo", managers.transform).AddComponent<TransitionAnimator>();
		transitions.SpaceLoaderAnimator = Make("SpaceLoader", managers.transform).AddComponent<TransitionAnimator>();
		managers.AddComponent<AchievementsManager>();
		managers.AddComponent<RemoteSettingsController>();
		// EventSystem's OnEnable sets EventSystem.current, which ControllerManager.SetSelection
		// selects through.
		managers.AddComponent<EventSystem>();
		managers.AddComponent<AdsManager>();
		managers.AddComponent<FacebookSocial>();
		managers.AddComponent<PlayServices>();
		managers.AddComponent<ShareService>();

		Camera defaultCamera = Make("DefaultCamera").AddComponent<Camera>();
		GameObject tallCamera = Make("TallScreenCamera");
		tallCamera.AddComponent<Camera>();
		// Only the default camera is live at start; show prints this one as inactive.
		tallCamera.SetActive(false);
		Canvas canvas = Make("Canvas").AddComponent<Canvas>();
		Canvas popups = Make("PopupCanvas").AddComponent<Canvas>();
		// Both canvases draw on the default camera, so show prints "canvas on DefaultCamera" for
		// each.
		canvas.worldCamera = popups.worldCamera = defaultCamera;
		Add<CameraAdjustments>("CameraAdjustments", null, c => {
			c.defaultCamera = defaultCamera.transform;
			c.iphoneXCamera = tallCamera.transform;
		});

		Add<AdjustOffsetForIphoneX>("TopBar", canvas.transform, a => {
			a.Offset = new Vector3(0, -60);
			a.Scale = new Vector3(0.9f, 0.9f, 1);
		});
		Add<BigFinale>("BigFinale", canvas.transform, f => f.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "finale-music" });
		Add<ButtonAchievementsCounter>("AchievementsButton", canvas.transform, b => b.CounterText = Make("Counter", b.transform).AddComponent<Text>());
		Add<ButtonLeaderboardCrown>("LeaderboardButton", canvas.transform, b => {
			b.CrownSilver = new Sprite { name = "crown-silver" };
			b.CrownBronze = new Sprite { name = "crown-bronze" };
			b.Offset = Make("CrownOffset", b.transform).transform;
			b.CrownImage = Make("Crown", b.Offset).AddComponent<Image>();
		});
		Add<CallAdButton>("AdButton", canvas.transform, b => {
			b.GrayScaleUIMaterial = grey;
			b.gameObject.AddComponent<Button>();
			b.gameObject.AddComponent<Image>();
			Make("AdIcon", b.transform).AddComponent<Image>();
		});
		Add<GoToStoreAchievements>("AchievementsStoreButton", canvas.transform);
		Add<KuroCelebrationParticlesConfite>("Confetti", canvas.transform, c => c.gameObject.AddComponent<ParticleSystem>());
		Add<UndoLongPress>("UndoButton", canvas.transform);
		Add<WorldProgressBar>("WorldProgressBar", canvas.transform, w => {
			w.Offset = Make("Bar", w.transform).transform;
			w.Number = Make("Number", w.Offset).AddComponent<Text>();
			w.BarBg = Make("Background", w.Offset).AddComponent<Image>();
			w.Fill = Make("Fill", w.Offset).AddComponent<Image>();
			w.FillColors = new[] { new Color(0.2f, 0.6f, 1), new Color(1, 0.5f, 0.2f), new Color(0.4f, 0.8f, 0.3f), new Color(0.7f, 0.3f, 0.9f) };
			w.BgColors = new[] { new Color(0.1f, 0.2f, 0.4f), new Color(0.4f, 0.2f, 0.1f), new Color(0.1f, 0.3f, 0.1f), new Color(0.3f, 0.1f, 0.4f) };
		});

		Add<DailyRewardPopup>("DailyRewardPopup", popups.transform, d => {
			d.gameObject.AddComponent<Animator>();
			d.GrayScaleMaterial = grey;
			d.Content = Make("Content", d.transform).AddComponent<RectTransform>();
			// Each array gets seven slots, index i for day i + 1, and the loop below fills every
			// slot.
			d.DayContainers = new Transform[7];
			d.DayTitleTexts = new Text[7];
			d.DayGemsTexts = new Text[7];
			d.DayClaimButtons = new Button[7];
			d.DayTicks = new Transform[7];
			d.DayClaimedsTexts = new Transform[7];
			for (int i = 0; i < 7; i++) {
				Transform day = d.DayContainers[i] = Make("Day" + (i + 1), d.Content.transform).transform;
				d.DayTitleTexts[i] = Make("Title", day).AddComponent<Text>();
				d.DayGemsTexts[i] = Make("Gems", day).AddComponent<Text>();
				d.DayClaimButtons[i] = Make("Claim", day).AddComponent<Button>();
				d.DayClaimButtons[i].gameObject.AddComponent<Image>();
				d.DayTicks[i] = Make("Tick", day).AddComponent<Image>().transform;
				Text claimed = Make("Claimed", day).AddComponent<Text>();
				claimed.text = "Claimed";
				d.DayClaimedsTexts[i] = claimed.transform;
			}
		});
		Add<GooglePermissionPopup>("PermissionPopup", popups.transform, p => {
			p.gameObject.AddComponent<Animator>();
			p.TextPermissionAsk = Make("AskText", p.transform).AddComponent<Text>();
			p.PermissionAskPhotoShare = Make("Photo", p.transform).AddComponent<Image>();
			p.AllowButton = Make("Allow", p.transform).AddComponent<Button>();
			p.AllowButtonText = Make("AllowText", p.AllowButton.transform).AddComponent<Text>();
		});
		Add<AchievementRowMenu>("AchievementRow", popups.transform, r => {
			r.GemsPrice = 3;
			r.PriceRow = Make("PriceRow", r.transform).AddComponent<PriceAchievementRow>();
			r.PriceRow.Tick = Make("Tick", r.PriceRow.transform).AddComponent<Image>().transform;
			r.PriceRow.ButtonClaim = Make("Claim", r.PriceRow.transform).AddComponent<Button>();
			Text price = Make("Price", r.PriceRow.transform).AddComponent<Text>();
			// The shown price matches GemsPrice, which ClaimPrice adds to the gems.
			price.text = "3";
			r.PriceRow.Price = price.transform;
		});
		Add<VideoLimitedOffer>("VideoOffer", popups.transform, v => {
			v.gameObject.AddComponent<Animator>();
			v.GreenState = new Color(0, 1, 0);
			v.YellowState = new Color(1, 1, 0);
			v.RedState = new Color(1, 0, 0);
			v.mainContent = Make("Main", v.transform).transform;
			v.textOffer = Make("OfferText", v.mainContent).AddComponent<Text>();
			v.timeOfferClock = Make("Clock", v.mainContent).AddComponent<Image>();
			v.loaderContent = Make("Loader", v.transform).transform;
			// The loader starts hidden and the main content shown.
			v.loaderContent.gameObject.SetActive(false);
		});
	}

	/// <summary>The scene's first component of the type, active or not.</summary>
	public static Component Find(Type type) {
		// Searches objects in creation order and each object's components in the order they were
		// added, so the first match wins. Inactive objects are searched too, and a subclass
		// matches its base type. No match throws.
		return Engine.Objects.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType)
			?? throw new InvalidOperationException("no " + type.Name + " in the scene");
	}

	static void Run(string line) {
		// Main only passes non-empty lines, so words[0] always exists.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "wait") {
			// The invariant culture makes '.' the decimal point: "wait 1.5" runs Math.Round(1.5 /
			// 0.1) = 15 frames.
			Engine.RunFrames(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else if (words[0] == "listen") {
			// Each listen adds another printer, so listening twice to one name prints each event
			// twice. The line lists the event's public fields: a plain GameEventArg gives just
			// "event Name", and a KurosPurchaseEvent adds " isLevel=False count=3".
			EventManager.StartListening(words[1], ev => Console.WriteLine("event " + words[1] + Fields(ev, ev.GetType().GetFields())));
		}
		else if (words[0] == "show") {
			// Prints each root object with its tree under it.
			foreach (GameObject go in Engine.Objects.Where(go => go.transform.parent == null)) Show(go.transform, "");
		}
		else {
			// The word splits at its last dot: "KuroGame.UndoAll" gives type KuroGame and member
			// UndoAll. With no dot, the type name is empty, matches no type and throws.
			int dot = words[0].LastIndexOf('.');
			Type type = GameTypes.FirstOrDefault(t => t.Name == words[0].Substring(0, Math.Max(dot, 0)))
				?? throw new InvalidOperationException("no type " + words[0]);
			string member = words[0].Substring(dot + 1);
			// The value words are joined again with single spaces, so a text of several words
			// survives. "X.f =" with nothing after it is treated as a call with the argument "=".
			if (words.Length > 2 && words[1] == "=") Set(type, member, string.Join(" ", words.Skip(2)));
			else Call(type, member, words.Skip(1).ToArray());
		}
	}

	static void Set(Type type, string member, string value) {
		FieldInfo field = type.GetField(member);
		if (field != null) {
			// A static field is set with no target; an instance field is set on the scene's first
			// component of the type.
			field.SetValue(field.IsStatic ? null : Find(type), Parse(value, field.FieldType));
			return;
		}
		PropertyInfo property = type.GetProperty(member) ?? throw new InvalidOperationException("no " + member + " in " + type.Name);
		// The setter tells whether the property is static.
		property.SetValue(property.SetMethod.IsStatic ? null : Find(type), Parse(value, property.PropertyType));
	}

	/// <summary>Calls the method as a button or another script would; missing arguments take their default.</summary>
	static void Call(Type type, string member, string[] args) {
		// Only public methods are found, inherited ones included. The first with this name and at
		// least as many parameters as given arguments is used.
		MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == member && m.GetParameters().Length >= args.Length)
			?? throw new InvalidOperationException("no " + member + " in " + type.Name);
		// Each given argument is parsed to its parameter's type. A missing one takes the declared
		// default, else a zeroed value type, else null. So "MainSoundFX.PlayEffect" alone passes a
		// null clip, volume 1, pitch 1 and delay 0.
		object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType)
			: p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
		// DoNotWrapExceptions lets the method's own exception reach Main, so "error:" shows its
		// message rather than a wrapper's.
		object result = method.Invoke(method.IsStatic ? null : Find(type), BindingFlags.DoNotWrapExceptions, null, values, null);
		if (method.ReturnType != typeof(void)) Console.WriteLine(Value(result));
	}

	static object Parse(string text, Type type) {
		// An enum is parsed by name, ignoring case. Anything else goes through Convert.ChangeType:
		// "3" gives an int and "true" a bool, while a type with no conversion from text, such as
		// AudioClip, throws.
		return type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static string Value(object value) {
		// Collections print in brackets, with each item formatted the same way. Strings are left
		// out since they enumerate their chars. A 4 x 4 int[,] board prints as 16 flat values.
		if (value is IEnumerable items && !(value is string)) return "[" + string.Join(", ", items.Cast<object>().Select(Value)) + "]";
		// A component prints as its object's name.
		return value is Component c ? c.gameObject.name : value == null ? "null" : value.ToString();
	}

	static string Fields(object owner, FieldInfo[] fields) {
		// Leaves out the Instance and name fields and constants.
		return string.Concat(fields.Where(f => f.Name != "Instance" && f.Name != "name" && !f.IsLiteral).Select(f => " " + f.Name + "=" + Value(f.GetValue(owner))));
	}

	static void Show(Transform transform, string indent) {
		GameObject go = transform.gameObject;
		// Position and scale print only when they differ from zero and from (1, 1, 1).
		string line = indent + go.name + (go.activeSelf ? "" : " (inactive)");
		if (transform.position != Vector3.zero) line += " position " + transform.position;
		if (transform.localScale != new Vector3(1, 1, 1)) line += " scale " + transform.localScale;
		// OrderBy is stable and puts false first, so plain components come before scripts with an
		// Instance field. Those scripts' field blocks start new lines, and they follow the
		// one-line descriptions.
		foreach (Component c in go.components.OrderBy(c => c.GetType().GetField("Instance") != null)) line += Describe(c, indent);
		Console.WriteLine(line);
		// Each level of children is indented two more spaces.
		foreach (Transform child in transform.children) Show(child, indent + "  ");
	}

	static string Describe(Component c, string indent) {
		// Only a Graphic (Text or Image) with a material gets this suffix.
		string material = c is Graphic g && g.material != null ? " material " + g.material : "";
		switch (c) {
			case Text text:
				return " text \"" + text.text + "\"" + material;
			case Image image:
				return " image" + (image.sprite != null ? " " + image.sprite : "") + material
					+ (image.color.Equals(new Color(1, 1, 1)) ? "" : " colour " + image.color)
					+ (image.fillAmount == 1 ? "" : " fill " + image.fillAmount);
			case Button button:
				return button.interactable ? " button" : " button (not interactable)";
			case Animator animator:
				return " animator last trigger " + Value(animator.LastTrigger);
			case Camera _:
				return " camera";
			case Canvas canvas:
				return " canvas on " + canvas.worldCamera?.gameObject.name;
			case ParticleSystem particles:
				return " particle gravity " + particles.main.gravityModifier;
			case AudioSource audio:
				// A silent source adds nothing to the line.
				return audio.isPlaying ? " playing " + audio.clip : "";
			case RectTransform rect:
				return " anchored " + rect.anchoredPosition;
		}
		// A type outside the switch prints nothing unless it has a public Instance field. Then it
		// gets its own line with every public instance and static field.
		if (c.GetType().GetField("Instance") == null) return "";
		return "\n" + indent + "  [" + c.GetType().Name + "]" + Fields(c, c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static));
	}
}
