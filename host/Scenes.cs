/*
 * Builds each named level from plain GameObjects and scripts, filling script fields either
 * directly or by reflection, and keeps labelled read-outs of the resulting state. Engine.Load
 * empties the scene and calls Build through the loader the host installs. Build resets the
 * read-outs and hands off to one scene builder, which registers views as closures over the objects
 * it made. Show evaluates the views after each frame and prints a label only when its text differs
 * from the last one printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, with the fields set as the inspector would set them, and
/// keeps what the player would see of each scene, to print a line whenever it changes.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Read-outs in the order they were registered; Show prints changes in this order, so a scene's
	/// labels appear as its builder added them.
	/// </summary>
	static readonly List<(string label, Func<string> value)> views = new List<(string, Func<string>)>();

	/// <summary>
	/// Last text printed for each label; a label missing here reads as null.
	/// </summary>
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	// A scene built at the end of a frame is first seen once its scripts have started.
	static bool started;

	/// <summary>
	/// Clears the previous scene's views and printed values, so a reload prints every label afresh;
	/// an unknown level throws after its name has been printed.
	/// </summary>
	public static void Build(string level) {
		views.Clear();
		shown.Clear();
		started = false;
		Console.WriteLine("level: " + level);
		switch (level) {
			case "StartScreen":
				StartScreenScene();
				break;
			case "Tutorial":
				TutorialScene();
				break;
			case "Nivel1":
				Nivel1Scene();
				break;
			case "DanceOffLevel1":
				DanceOffLevel1Scene();
				break;
			case "Demo":
				DemoScene();
				break;
			default:
				throw new ArgumentException("There is no scene " + level);
		}
	}

	/// <summary>
	/// The first call after Build only sets started, so nothing prints until one more frame has run
	/// the new scripts' Start. A view whose first value is null is never printed for that value,
	/// since the missing entry also reads as null.
	/// </summary>
	public static void Show() {
		if (!started) {
			started = true;
			return;
		}
		foreach ((string label, Func<string> value) in views) {
			string now = value();
			if (shown.GetValueOrDefault(label) != now) {
				shown[label] = now;
				Console.WriteLine(label + ": " + now);
			}
		}
	}

	static void View(string label, Func<string> value) {
		views.Add((label, value));
	}

	static void StartScreenScene() {
		StartScreen start = Add<StartScreen>("StartScreen");
		start.StartScreenGraph = new GameObject("StartScreenGraph");
		start.SplashScreen = new GameObject("SplashScreen");
		View("screen", () => start.SplashScreen.activeSelf ? "splash (any key)" : "start screen");
	}

	static void TutorialScene() {
		TutorialScript tutorial = Add<TutorialScript>("Tutorial");
		RectTransform[] boxes = Many<RectTransform>("Box", 3);
		tutorial.Box1 = boxes[0];
		tutorial.Box2 = boxes[1];
		tutorial.Box3 = boxes[2];
		tutorial.mascara = new GameObject("mascara");
		tutorial.TimeDamp = 0.1f;

		SingleDanceOff duel = Add<SingleDanceOff>("SingleDanceOff", typeof(AudioSource));
		duel.SpiritPrefab = Effect("Spirit");
		duel.SpiritSpawner = new GameObject("SpiritSpawner").transform;
		duel.ShamanAnim = Add<Animator>("Shaman");
		duel.DemonAnim = Add<Animator>("Demon");
		duel.ChangePose = Clip("ChangePose");
		duel.HitDemon = Clip("HitDemon");
		duel.BackgroundMusic = Music("BackgroundMusic");
		duel.Feedbacktext = Add<Text>("Feedbacktext");

		View("tutorial box", () => {
			// The open box is the first one that is both active and scaled to at least 0.5 in x.
			// When none qualifies the index is -1, shown as none; otherwise the number is 1-based,
			// so boxes[0] reads 1.
			int open = Array.FindIndex(boxes, box => box.gameObject.activeSelf && box.localScale.x >= 0.5f);
			return open < 0 ? "none" : (open + 1).ToString();
		});
		View("feedback", () => duel.Feedbacktext.text);
		View("demon pose", () => Pose(duel.DemonAnim, duel.DemonPoseAnimatorNames));
		View("shaman pose", () => Pose(duel.ShamanAnim, duel.DemonPoseAnimatorNames));
	}

	static void Nivel1Scene() {
		DanceOff duel = Add<DanceOff>("DanceOff", typeof(AudioSource));
		Duel(duel);
		duel.FireballPrefab = Effect("Fireball");
		duel.SpiritPrefab = Effect("Spirit");
		duel.FireballEmitter = new GameObject("FireballEmitter").transform;
		duel.SpiritSpawner = new GameObject("SpiritSpawner").transform;
		duel.DeathDemon = Clip("DeathDemon");
		// Each sprite manager gets its own limb images: the tutorial one is handed to the duel,
		// and the duel itself is given to the other as its ShamanPoseArray.
		duel.shamanSpritesManager = Limbs(Add<ShamanSpritesTutorial>("ShamanSpritesTutorial"));
		Limbs(Add<ShamanSprites>("ShamanSprites")).ShamanPoseArray = duel;
		View("shaman pose", () => Pose(duel.ShamanAnim, duel.DemonPoseAnimatorNames));
	}

	static void DanceOffLevel1Scene() {
		DanceOffLevel1 duel = Add<DanceOffLevel1>("DanceOffLevel1", typeof(AudioSource));
		Duel(duel);
		View("shaman pose", () => string.Join(" ", duel.ShamanIntText.Select(text => text.text)));
	}

	/// <summary>
	/// Two models lit by four coloured lights, and a main camera that renders their thickness; a
	/// typed caption of the demo's GUI clicks that control.
	/// </summary>
	static void DemoScene() {
		MeshRenderer[] models = Many<MeshRenderer>("Model", 2);
		MeshRenderer[] lights = Many<MeshRenderer>("Light", 4);
		Color[] colors = { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 1) };
		foreach (MeshRenderer renderer in models.Concat(lights)) {
			renderer.material = new Material(Shader.Find("Standard"));
		}
		for (int i = 0; i < lights.Length; i++) {
			lights[i].material.SetColor("_Color", colors[i]);
			// The lights sit at x = 2i - 3, so indexes 0 to 3 land at -3, -1, 1 and 3, coloured
			// red, green, blue and white in that order.
			lights[i].transform.position = new Vector3(2 * i - 3, 2, -1);
		}

		Demo demo = Add<Demo>("Demo");
		demo.m_RenderObjs = models.Select(model => model.gameObject).ToArray();
		GameObject camera = new GameObject("Main Camera", typeof(ThicknessMap));
		camera.tag = "MainCamera";
		// The thickness list holds the two models plus a Floor object that has no renderer.
		camera.GetComponent<ThicknessMap>().m_ThicknessObjs = demo.m_RenderObjs.Append(new GameObject("Floor")).ToArray();
		demo.m_LightSources = lights.Select(light => light.gameObject).ToArray();

		string[] keywords = { "TSS_POINT_LIGHT_1", "TSS_POINT_LIGHT_2", "TSS_POINT_LIGHT_3", "TSS_POINT_LIGHT_4", "TSS_BUMP" };
		View("shader", () => string.Join(", ", models.Select(model => model.material.shader.name).Distinct()));
		// Lists only the enabled keywords, in the fixed order above, so the line reads the same
		// whatever order they were enabled in.
		View("keywords", () => string.Join(" ", keywords.Where(Shader.IsKeywordEnabled)));
	}

	/// <summary>
	/// Sets the fields that both duels, DanceOff and DanceOffLevel1, read, and shows their feedback,
	/// the demon's pose and both HP bars.
	/// </summary>
	static void Duel(MonoBehaviour duel) {
		// Each key must be the name of a public instance field on the duel's type, and each value
		// must fit that field's type, because Inspect sets them by reflection.
		Dictionary<string, object> fields = new Dictionary<string, object> {
			["ShamanAnim"] = Add<Animator>("Shaman"),
			["DemonAnim"] = Add<Animator>("Demon"),
			["StarterTime"] = 3f,
			["MinimumInterval"] = 1f,
			["MaximumInterval"] = 4f,
			["IntervalReduction"] = 0.25f,
			["IntervalIncrease"] = 0.25f,
			["MaxHP"] = 100f,
			["TimerText"] = Add<Text>("TimerText"),
			["FeedBackText"] = Add<Text>("FeedBackText"),
			["DemonIntText"] = Many<Text>("DemonIntText", 4),
			["ShamanIntText"] = Many<Text>("ShamanIntText", 4),
			["DemonSprites"] = Many<SpriteRenderer>("DemonSprite", 4),
			["ShamanSprites"] = Many<SpriteRenderer>("ShamanSprite", 4),
			["poses"] = Enumerable.Range(0, 3).Select(i => new Sprite { name = "Pose" + i }).ToArray(),
			["DemonHPBar"] = Add<Image>("DemonHPBar"),
			["ShamanHPBar"] = Add<Image>("ShamanHPBar"),
			["timer"] = Add<Image>("timer"),
			["BackgroundMusic"] = Music("BackgroundMusic"),
			["BackgroundMusicDanger"] = Music("BackgroundMusicDanger"),
			["BackgroundMusicGood"] = Music("BackgroundMusicGood"),
			["DemonPose"] = new int[4],
			["ShamanPose"] = new int[4]
		};
		foreach (string clip in new[] { "Fail1", "Fail2", "ChangePose", "HitDemon", "GameOver", "WinLevel" }) {
			fields[clip] = Clip(clip);
		}
		Inspect(duel, fields);

		Text feedback = (Text)fields["FeedBackText"];
		Text[] demonPose = (Text[])fields["DemonIntText"];
		Image shamanHP = (Image)fields["ShamanHPBar"], demonHP = (Image)fields["DemonHPBar"];
		View("feedback", () => feedback.text);
		View("demon pose", () => string.Join(" ", demonPose.Select(text => text.text)));
		View("HP", () => $"shaman {shamanHP.fillAmount * 100:0}, demon {demonHP.fillAmount * 100:0}");
	}

	/// <summary>
	/// Gives a shaman sprite manager three images for each limb.
	/// </summary>
	static T Limbs<T>(T sprites) where T : MonoBehaviour {
		// Each limb field gets three images named after it, for example BrazoIzquierdo0 to
		// BrazoIzquierdo2.
		Inspect(sprites, new[] { "BrazoIzquierdo", "BrazoDerecho", "PiernasIzquierdas", "PiernasDerechas" }
			.ToDictionary(limb => limb, limb => (object)Many<Image>(limb, 3)));
		return sprites;
	}

	static void Inspect(MonoBehaviour script, Dictionary<string, object> fields) {
		foreach (KeyValuePair<string, object> field in fields) {
			// GetField finds only public fields here, and an unknown name gives null, so SetValue
			// then throws a NullReferenceException.
			script.GetType().GetField(field.Key).SetValue(script, field.Value);
		}
	}

	/// <summary>
	/// The components in others are added before T, after the Transform every GameObject starts
	/// with. A UI type whose base requires RectTransform brings one that replaces that Transform.
	/// </summary>
	static T Add<T>(string name, params Type[] others) => new GameObject(name, others.Append(typeof(T)).ToArray()).GetComponent<T>();

	static T[] Many<T>(string name, int count) => Enumerable.Range(0, count).Select(i => Add<T>(name + i)).ToArray();

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static AudioSource Music(string name) {
		AudioSource music = Add<AudioSource>(name);
		music.clip = Clip(name);
		return music;
	}

	static GameObject Effect(string name) {
		// The template leaves the scene, so its DestroySelf never counts down; only instantiated
		// clones run.
		GameObject effect = Engine.Prefab(new GameObject(name, typeof(DestroySelf)));
		effect.GetComponent<DestroySelf>().TimeTillDestroy = 1;
		return effect;
	}

	/// <summary>
	/// Reads one animator integer per name and joins them with spaces; a name never set reads as 0
	/// in this stub.
	/// </summary>
	static string Pose(Animator animator, string[] limbs) => string.Join(" ", limbs.Select(animator.GetInteger));
}
