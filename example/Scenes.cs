/*
 * Builds each scene's objects and the prefabs in code. Register binds scene names and resource
 * paths to builder functions, and each builder makes objects through small helpers that also fill
 * the managers' inspector fields by name. Popup and Scroll leave their UI inactive, so Find and
 * Tap report it as not showing until the game opens it. The second half resolves slash paths
 * against the scene roots: Tap checks that the target shows and is not covered, then walks up to
 * the nearest object whose behaviour has the method and sends it there. Labels prints paths in the
 * same form Find and Tap accept.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of Unity: builds the scenes and prefabs that Unity's scene and prefab files hold,
/// with their inspector values. A manager's object is named after its class; a popup's UI sits under
/// its "Visible" child, hidden at start.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Copied into SystemMgr._Version in BuildReady.
	/// </summary>
	public const int Version = 1;
	/// <summary>
	/// Handed to NetworkMgr._Key in BuildReady, and TableKey to TableMgr._Key.
	/// </summary>
	public const string NetworkKey = "NetworkMgrKey-2026";
	public const string TableKey = "TableMgrKey-2026";
	// Rows of Tables/Hero and buckets of Tables/Episode that get a prefab.
	public const int HeroCount = 9;
	public const int EpisodeCount = 4;

	public static void Register()
	{
		// These names must match those given to SceneManager.LoadSceneAsync; Program loads Ready.
		SceneManager.Register("Ready", BuildReady);
		SceneManager.Register("Title", BuildTitle);
		SceneManager.Register("Episode", BuildEpisode);

		// The two unit prefabs differ only in the Unit subclass added.
		Resources.RegisterPrefab("Prefabs/UnitBase/UnitBase0", () => Unit<UnitBase0>("UnitBase0"));
		Resources.RegisterPrefab("Prefabs/UnitBase/UnitBase1", () => Unit<UnitBase1>("UnitBase1"));
		for(int i = 0; i < HeroCount; i++)
		{
			// Every path from Hero0 to Hero8 gets the same blank model.
			Resources.RegisterPrefab("Prefabs/Hero/Hero" + i, Hero);
		}
		for(int i = 0; i < EpisodeCount; i++)
		{
			Resources.RegisterPrefab("Prefabs/Episode/Episode" + i, () => new GameObject("Map"));
		}
		// Effect returns the component, so .gameObject gives the prefab's root.
		Resources.RegisterPrefab("Prefabs/Effect/HitEffect0", () => Effect<HitEffect>("HitEffect").gameObject);
		Resources.RegisterPrefab("Prefabs/Effect/SkillEffect0", () => Effect<SkillEffect>("SkillEffect").gameObject);
		Resources.RegisterPrefab("Prefabs/Effect/DamageEffect0", DamageEffect);
	}

	// ---- Ready: the system root kept across scenes, and ReadyMgr ----

	static void BuildReady()
	{
		Manager<ReadyMgr>(null)._Copyright = Label(null, "Copyright");

		// Every manager built below is a child of System, so their paths start there, e.g.
		// System/StoreMgr/Visible.
		GameObject root = new GameObject("System");
		SystemMgr system = Manager<SystemMgr>(root);
		system._LanguageList.Add(SystemLanguage.Korean);
		system._LanguageList.Add(SystemLanguage.English);
		system._Version = Version;
		system._Camera = Add<Camera>(root, "UICamera");
		system._Shader = new Shader[] { Shader.Find("Normal"), Shader.Find("Gray") };
		system._Touch = Array(2, i => Add<ParticleSystem>(root, "Touch" + i));
		system._BGM = Array(2, i => Add<AudioSource>(root, "BGM" + i));
		system._FX = Array(3, i => Add<AudioSource>(root, "FX" + i));

		Manager<ConfigMgr>(root);
		Manager<PrefsMgr>(root);
		Manager<TableMgr>(root)._Key = TableKey;
		Manager<PlayerMgr>(root);
		Manager<NetworkMgr>(root)._Key = NetworkKey;
		Manager<UnityIAPMgr>(root);
		Manager<ADColonyMgr>(root);
		Manager<ResourceMgr>(root);
		Manager<PopupMgr>(root);
		// DebugLabel is a child of System itself, not of DebugMgr.
		Manager<DebugMgr>(root)._Label = Label(root, "DebugLabel");

		LoadingMgr loading = Manager<LoadingMgr>(root);
		// The loading popup has no escape; its label and runner sprite sit under its Visible.
		GameObject visible = Popup(loading, false);
		loading._Label = Label(visible, "Label");
		loading._Sprite = Add<UISprite>(visible, "Runner");
		// The runner's position tween calls loading.TweenEnd when it finishes; Tween leaves it
		// disabled.
		loading._TweenPosition = Tween<TweenPosition>(loading._Sprite.gameObject, 2f, loading.TweenEnd);
		loading._TweenPosition.from = new Vector3(-200f, 0f, 0f);
		loading._TweenPosition.to = new Vector3(200f, 0f, 0f);

		// WaitingMgr gets only its hidden Visible and no fields.
		Popup(Manager<WaitingMgr>(root), false);

		OneButtonMgr one = Manager<OneButtonMgr>(root);
		// Labels are named Label0, Label1, ... under Visible: three for OneButtonMgr, four each
		// for TwoButtonMgr and QuitMgr, two for LVMgr.
		one._Label = Labels(Popup(one, true), 3);
		TwoButtonMgr two = Manager<TwoButtonMgr>(root);
		two._Label = Labels(Popup(two, true), 4);
		QuitMgr quit = Manager<QuitMgr>(root);
		quit._Label = Labels(Popup(quit, true), 4);
		LVMgr lv = Manager<LVMgr>(root);
		lv._Label = Labels(Popup(lv, true), 2);

		BuildGacha(Manager<GachaMgr>(root));
		BuildPublicUI(Manager<PublicUIMgr>(root));

		StoreMgr store = Manager<StoreMgr>(root);
		visible = Popup(store, true);
		store._Label = Labels(visible, 5);
		store._Button = Array(4, i => Add<UIButton>(visible, "Tab" + i));
		store._DynamicScroll = new DynamicScroll[] { Scroll<StoreItem>(store.gameObject, "Scroll", row =>
		{
			row._Label = Labels(row.gameObject, 4);
			row._Texture = Textures(row.gameObject, 2);
			// Cover has no collider, so Tap never counts it as a cover.
			row._Cover = Child(row.gameObject, "Cover");
		}) };

		AchieveMgr achieve = Manager<AchieveMgr>(root);
		visible = Popup(achieve, true);
		achieve._Label = Labels(visible, 4);
		achieve._Button = Array(3, i => Add<UIButton>(visible, "Tab" + i));
		// The badge is a child of the manager, beside Visible, and hidden.
		achieve._New = Badge(achieve.gameObject);
		achieve._DynamicScroll = new DynamicScroll[] { Scroll<AchieveItem>(achieve.gameObject, "Scroll", row =>
		{
			row._Slider = Add<UISlider>(row.gameObject, "Slider");
			row._Label = Labels(row.gameObject, 3);
			row._Button = Add<UIButton>(row.gameObject, "Reward");
			row._Texture = Add<UITexture>(row.gameObject, "Texture");
		}) };

		RankingMgr ranking = Manager<RankingMgr>(root);
		visible = Popup(ranking, true);
		ranking._Label = Labels(visible, 3);
		// Ranking has a single tab.
		ranking._Button = new UIButton[] { Add<UIButton>(visible, "Tab0") };
		ranking._DynamicScroll = new DynamicScroll[] { Scroll<RankingItem>(ranking.gameObject, "Scroll", row => row._Label = Labels(row.gameObject, 4)) };

		MailMgr mail = Manager<MailMgr>(root);
		visible = Popup(mail, true);
		mail._Label = Labels(visible, 1);
		mail._New = Badge(mail.gameObject);
		mail._DynamicScroll = new DynamicScroll[] { Scroll<MailItem>(mail.gameObject, "Scroll", row =>
		{
			row._Label = Labels(row.gameObject, 5);
			row._Texture = Add<UITexture>(row.gameObject, "Texture");
		}) };

		HeroListMgr heroList = Manager<HeroListMgr>(root);
		visible = Popup(heroList, true);
		heroList._Label = Labels(visible, 1);
		heroList._DynamicScroll = new DynamicScroll[] { Scroll<HeroListItem>(heroList.gameObject, "Scroll", row =>
		{
			row._Label = Labels(row.gameObject, 7);
			row._Texture = Textures(row.gameObject, 2);
			row._ObjLV = Child(row.gameObject, "LV");
		}) };
	}

	// Slots for the largest gacha (5 draws); the scale tween's end shows the draws.
	static void BuildGacha(GachaMgr gacha)
	{
		// Gacha and the public UI are the popups in Ready built without escape.
		GameObject visible = Popup(gacha, false);
		// The spinner tween has no callback; only the box's scale tween ends the show.
		gacha._TweenRotation = Tween<TweenRotation>(Child(visible, "Spinner"), 1f, null);
		gacha._TweenRotation.to = new Vector3(0f, 0f, 360f);
		gacha._TweenScale = Tween<TweenScale>(Child(visible, "Box"), 1f, gacha.TweenEnd);
		gacha._TweenScale.from = new Vector3(0.1f, 0.1f, 0.1f);
		gacha._TweenScale.to = Vector3.one;
		gacha._ObjItem = Array(5, i => Child(visible, "Item" + i));
		// Array fills in index order, and _ObjItem is assigned on the line above, so BG i lands
		// under Item i.
		gacha._ObjItemBG = Array(5, i => Child(gacha._ObjItem[i], "BG"));
		gacha._Texture = Array(5, i => Add<UITexture>(gacha._ObjItem[i], "Texture"));
	}

	// Three tabs (quests, heroes, attributes), each a scroll of its rows.
	static void BuildPublicUI(PublicUIMgr ui)
	{
		GameObject visible = Popup(ui, false);
		// Six tab labels, Tab0 to Tab5, under Visible, beside three tab buttons.
		ui._LabelTab = Labels(visible, 6, "Tab");
		ui._ButtonTab = Array(3, i => Child(visible, "TabButton" + i));
		ui._Color = new Color[] { Color.white, new Color(0.6f, 0.8f, 1f), new Color(1f, 0.8f, 0.4f) };
		// Content0 starts active and the other two hidden, so paths into hero or attribute content
		// report not showing until the game switches tabs.
		ui._Obj = Array(3, i => Child(visible, "Content" + i));
		ui._Obj[1].SetActive(false);
		ui._Obj[2].SetActive(false);

		ui._LabelQuest = Labels(ui._Obj[0], 3, "Quest");
		ui._TextureQuest = Textures(ui._Obj[0], 2);
		ui._LabelHero = Labels(ui._Obj[1], 1, "Hero");
		ui._ButtonLV = new UIButton[] { Add<UIButton>(ui._Obj[1], "Lv1"), Add<UIButton>(ui._Obj[1], "Lv10") };
		ui._LabelAttribute = Labels(ui._Obj[2], 5, "Attribute");
		ui._ButtonAttribute = new UIButton[] { Add<UIButton>(ui._Obj[2], "Premium"), Add<UIButton>(ui._Obj[2], "Normal") };

		// Scroll order follows Content order: quests, heroes, attributes.
		ui._DynamicScroll = new DynamicScroll[]
		{
			Scroll<QuestItem>(ui.gameObject, "QuestScroll", row =>
			{
				// Every quest row shares this same color array.
				row._Color = ui._Color;
				row._Label = Labels(row.gameObject, 6);
				row._Texture = Textures(row.gameObject, 2);
				row._Obj = Array(2, i => Child(row.gameObject, "Obj" + i));
				// Buy has its own TouchButton, so a tap on Click_Buy must name the path through
				// Obj0/Buy; Tap rejects that method from a path that does not pass through the
				// button.
				Button(row._Obj[0], "Buy", "Click_Buy");
				row._ProgressBar = Add<UIProgressBar>(row.gameObject, "Progress");
			}),
			Scroll<HeroItem>(ui.gameObject, "HeroScroll", row =>
			{
				row._Label = Labels(row.gameObject, 7);
				row._Texture = Add<UITexture>(row.gameObject, "Texture");
			}),
			Scroll<AttributeItem>(ui.gameObject, "AttributeScroll", row =>
			{
				row._Label = Labels(row.gameObject, 6);
				row._Texture = Add<UITexture>(row.gameObject, "Texture");
			}),
		};
	}

	// ---- Title ----

	static void BuildTitle()
	{
		// Both Title managers are scene roots, so their paths start with TitleMgr or LoginMgr.
		Manager<TitleMgr>(null)._Copyright = Label(null, "Copyright");

		LoginMgr login = Manager<LoginMgr>(null);
		GameObject visible = Popup(login, false);
		// These labels have no TouchButton, so Tap("LoginMgr/Visible/Guest", "Click_Guest") walks
		// up past Guest and Visible to LoginMgr, which has Click_Guest, and sends it once
		// LoginMgr's Visible is active.
		Label(visible, "Google").text = "Google";
		Label(visible, "Facebook").text = "Facebook";
		Label(visible, "Guest").text = "Guest";

		PrologueMgr prologue = Manager<PrologueMgr>(null);
		prologue._Label = Labels(Popup(prologue, true), 2);
	}

	// ---- Episode ----

	static void BuildEpisode()
	{
		EpisodeMgr episode = Manager<EpisodeMgr>(null);
		episode._ZoneRotation = new Vector3[] { new Vector3(30f, 270f, 0f), new Vector3(30f, 90f, 0f), new Vector3(30f, 0f, 0f), new Vector3(30f, 180f, 0f) };

		CameraMgr cameraMgr = Manager<CameraMgr>(null);
		// The camera is a child of Rig, so rotating Rig swings the camera, placed 8 up and 8 back,
		// around Rig's origin.
		cameraMgr._Tween = Tween<TweenRotation>(Child(cameraMgr.gameObject, "Rig"), 1f, null);
		cameraMgr._Camera = Add<Camera>(cameraMgr._Tween.gameObject, "Camera");
		// The MainCamera tag is what Unity's Camera.main looks for.
		cameraMgr._Camera.tag = "MainCamera";
		cameraMgr._Camera.transform.localPosition = new Vector3(0f, 8f, -8f);
		// The viewport's own camera renders sourceCamera inside the rectangle from TopLeft (-2, 2)
		// to BottomRight (2, -2).
		UIViewport viewport = Add<UIViewport>(cameraMgr.gameObject, "Viewport");
		viewport.gameObject.AddComponent<Camera>();
		viewport.sourceCamera = cameraMgr._Camera;
		viewport.topLeft = Child(cameraMgr.gameObject, "TopLeft").transform;
		viewport.bottomRight = Child(cameraMgr.gameObject, "BottomRight").transform;
		viewport.topLeft.localPosition = new Vector3(-2f, 2f, 0f);
		viewport.bottomRight.localPosition = new Vector3(2f, -2f, 0f);

		EpisodeUIMgr ui = Manager<EpisodeUIMgr>(null);
		ui._Label = Labels(ui.gameObject, 9);
		ui._ProgressBarEXP = Add<UIProgressBar>(ui.gameObject, "EXP");
		// Rebirth has its own TouchButton, so Click_Rebirth has to be tapped at
		// EpisodeUIMgr/Rebirth.
		ui._ObjRebirth = Button(ui.gameObject, "Rebirth", "Click_Rebirth");
		Label(ui._ObjRebirth, "Label").text = "Rebirth";
		// StageStart fades in from 0 to 1, and Blind below fades out from 1 to 0; both start
		// disabled.
		ui._StageStart = Tween<TweenAlpha>(Add<UILabel>(ui.gameObject, "StageStart").gameObject, 1f, null);
		ui._StageStart.from = 0f;
		ui._StageStart.to = 1f;
		ui._Blind = Tween<TweenAlpha>(Add<UISprite>(ui.gameObject, "Blind").gameObject, 1f, null);
		ui._Blind.from = 1f;
		ui._Blind.to = 0f;
		// The cool sprite covers the skill button while it shows.
		ui._SpriteCool = Add<UISprite>(Button(ui.gameObject, "Skill", "Click_Skill"), "Cool");
		// Tap treats an active child with a collider as a cover, so tapping EpisodeUIMgr/Skill
		// fails while Cool is active.
		ui._SpriteCool.gameObject.AddComponent<BoxCollider>();
		ui._BtnHero = Array(4, i =>
		{
			BtnHero button = Add<BtnHero>(ui.gameObject, "BtnHero" + i);
			button._Label = Label(button.gameObject, "Label");
			button._Texture = Add<UITexture>(button.gameObject, "Texture");
			button._ProgressBar = Add<UIProgressBar>(button.gameObject, "HP");
			// Each hero's HP bar starts full.
			button._ProgressBar.value = 1f;
			return button;
		});

		Manager<UnitMgr>(null);
		Manager<EffectMgr>(null);

		OptionMgr option = Manager<OptionMgr>(null);
		GameObject visible = Popup(option, true);
		option._Label = Labels(visible, 12);
		option._Slider = Array(3, i => Add<UISlider>(visible, "Slider" + i));
		// Slider0 is BGM, Slider1 FX and Slider2 zoom; Program's set command reaches them by path,
		// e.g. OptionMgr/Visible/Slider1 0.5.
		option._Slider[0].onChange = option.Slider_BGM;
		option._Slider[1].onChange = option.Slider_FX;
		option._Slider[2].onChange = option.Slider_Zoom;
		option._Input = Add<UIInput>(visible, "Coupon");
		// Button objects in the order Google, Facebook, Logout.
		option._Btn = new GameObject[] { Child(visible, "Google"), Child(visible, "Facebook"), Child(visible, "Logout") };

		PlayerInfoMgr info = Manager<PlayerInfoMgr>(null);
		visible = Popup(info, true);
		info._Label = Labels(visible, 10);
		info._Input = Add<UIInput>(visible, "Name");

		RebirthMgr rebirth = Manager<RebirthMgr>(null);
		rebirth._Label = Labels(Popup(rebirth, true), 5);
	}

	// ---- finding what a person sees ----

	// An active object by path: the first name anywhere, the rest below it.
	public static GameObject Find(string path)
	{
		// An object that exists but is hidden gives null here; Tap calls FindAny so it can say
		// why.
		GameObject go = FindAny(path);
		return go != null && go.activeInHierarchy ? go : null;
	}

	// The object at path, showing or not, below an active first name.
	static GameObject FindAny(string path)
	{
		int slash = path.IndexOf('/');
		// Only the first name is searched scene-wide; Unity's GameObject.Find skips inactive
		// objects, and Transform.Find resolves the rest as a path below it, hidden or not.
		GameObject go = GameObject.Find(slash < 0 ? path : path.Substring(0, slash));
		if(go == null || slash < 0)
		{
			return go;
		}
		Transform t = go.transform.Find(path.Substring(slash + 1));
		return t != null ? t.gameObject : null;
	}

	// A touch on the object at path. It reaches only an object that shows and that no cover (an
	// active child of its own with a collider) hides; the method goes to the first object up the
	// path that has it, as a button's onClick reaches its row or manager. A method with a button of
	// its own is touched there; a popup's buttons are under its "Visible", so a popup that is not
	// showing cannot be touched. Returns why not, or null.
	public static string Tap(string path, string method)
	{
		GameObject go = FindAny(path);
		if(go == null)
		{
			return "no object " + path;
		}
		if(!go.activeInHierarchy)
		{
			return path + " is not showing";
		}
		// Only direct children count as covers.
		foreach(Transform child in go.transform)
		{
			if(child.gameObject.activeSelf && child.GetComponent<Collider>() != null)
			{
				return path + " is under its cover";
			}
		}
		// pressed records whether the walk up passed a TouchButton for this method.
		bool pressed = false;
		Transform handler = go.transform;
		// If EpisodeUIMgr handles Click_Rebirth, then from EpisodeUIMgr/Rebirth the walk sets
		// pressed at Rebirth and stops at EpisodeUIMgr; from EpisodeUIMgr itself pressed stays
		// false, and the check below returns "Click_Rebirth is touched at EpisodeUIMgr/Rebirth".
		for(; handler != null && !Handles(handler.gameObject, method); handler = handler.parent)
		{
			TouchButton button = handler.GetComponent<TouchButton>();
			pressed |= button != null && button._Method == method;
		}
		if(handler == null)
		{
			return "no " + method + " up " + path;
		}
		// The true argument takes in inactive buttons too, so a method with a hidden button still
		// has to go through it.
		foreach(TouchButton button in handler.GetComponentsInChildren<TouchButton>(true))
		{
			if(button._Method == method && !pressed)
			{
				return method + " is touched at " + Path(button.transform);
			}
		}
		// This checks the handler's own popup, which catches targets such as scroll rows that sit
		// beside Visible rather than under it; the cast expects _Visible to be a GameObject array.
		foreach(MonoBehaviour behaviour in handler.GetComponents<MonoBehaviour>())
		{
			FieldInfo visible = behaviour.GetType().GetField("_Visible");
			if(visible != null && !((GameObject[])visible.GetValue(behaviour))[0].activeSelf)
			{
				return path + " is not showing";
			}
		}
		Input.PressMouse(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
		handler.gameObject.SendMessage(method);
		return null;
	}

	// Whether SendMessage would reach the method on the object.
	static bool Handles(GameObject go, string method)
	{
		foreach(MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
		{
			if(Engine.FindMethod(behaviour.GetType(), method, 0) != null)
			{
				return true;
			}
		}
		return false;
	}

	// "path: text" of every active, non-empty label under the object (or in the whole scene).
	public static List<string> Labels(GameObject under)
	{
		List<string> lines = new List<string>();
		// A null argument searches every scene root.
		foreach(GameObject root in under == null ? Engine.Roots : new GameObject[] { under })
		{
			foreach(UILabel label in root.GetComponentsInChildren<UILabel>())
			{
				if(!string.IsNullOrEmpty(label.text))
				{
					// Path runs from the root, so a line of show output can be pasted into tap or
					// set.
					lines.Add(Path(label.transform) + ": " + label.text);
				}
			}
		}
		return lines;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	// ---- prefabs ----

	static GameObject Unit<T>(string name) where T : Unit, new()
	{
		GameObject go = new GameObject(name);
		NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
		agent.enabled = false;
		// The agent starts disabled and is handed to the unit's _Agent.
		go.AddComponent<T>()._Agent = agent;
		return go;
	}

	// A blank model whose animation holds the clips the units play.
	static GameObject Hero()
	{
		GameObject go = new GameObject("Model");
		Animation animation = go.AddComponent<Animation>();
		foreach(string clip in new string[] { "Idle", "Win", "Run", "Attack", "Dead" })
		{
			// Each clip is one second long and empty.
			animation.AddClip(new AnimationClip { length = 1f }, clip);
		}
		return go;
	}

	static T Effect<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject(name);
		ParticleSystem particle = go.AddComponent<ParticleSystem>();
		particle.duration = 0.5f;
		T effect = go.AddComponent<T>();
		// T must have a public _ParticleSystem field; otherwise GetField gives null and SetValue
		// throws.
		typeof(T).GetField("_ParticleSystem").SetValue(effect, particle);
		return effect;
	}

	static GameObject DamageEffect()
	{
		GameObject go = new GameObject("DamageEffect");
		DamageEffect effect = go.AddComponent<DamageEffect>();
		effect._Label = Label(go, "Label");
		// The root's tween calls TweenEnd after 0.8 s; the label's tween moves it to (0, 0.5, 0)
		// over the same time.
		effect._TweenPosition = new TweenPosition[] { Tween<TweenPosition>(go, 0.8f, effect.TweenEnd), Tween<TweenPosition>(effect._Label.gameObject, 0.8f, null) };
		effect._TweenPosition[1].to = new Vector3(0f, 0.5f, 0f);
		// The wobble plays by itself; DamageEffect.Set only sets its range.
		effect._TweenRotation = Tween<TweenRotation>(effect._Label.gameObject, 0.4f, null);
		effect._TweenRotation.style = UITweener.Style.PingPong;
		// Unlike every other tween, the wobble is enabled here because Tween disables by default.
		effect._TweenRotation.enabled = true;
		return go;
	}

	// ---- helpers ----

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
		{
			// SetParent with false puts the child at its parent's local origin, not its world
			// position.
			go.transform.SetParent(parent.transform, false);
		}
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Child(parent, name).AddComponent<T>();
	}

	static T Manager<T>(GameObject parent) where T : Component, new()
	{
		// The object takes the class name, e.g. StoreMgr, which is the first name of its paths.
		return Add<T>(parent, typeof(T).Name);
	}

	static T[] Array<T>(int count, Func<int, T> make)
	{
		T[] array = new T[count];
		for(int i = 0; i < count; i++)
		{
			// Items are made in index order, so make can read items made earlier.
			array[i] = make(i);
		}
		return array;
	}

	// A button of its own for a method of its row or manager.
	static GameObject Button(GameObject parent, string name, string method)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<TouchButton>()._Method = method;
		return go;
	}

	static UILabel Label(GameObject parent, string name)
	{
		return Add<UILabel>(parent, name);
	}

	static UILabel[] Labels(GameObject parent, int count, string prefix = "Label")
	{
		return Array(count, i => Label(parent, prefix + i));
	}

	static UITexture[] Textures(GameObject parent, int count)
	{
		return Array(count, i => Add<UITexture>(parent, "Texture" + i));
	}

	// A popup's UI sits under "Visible", hidden until the popup opens.
	static GameObject Popup(MonoBehaviour popup, bool escape)
	{
		GameObject visible = Child(popup.gameObject, "Visible");
		visible.SetActive(false);
		// The popup type must have public _Escape and _Visible fields, or GetField gives null and
		// SetValue throws.
		popup.GetType().GetField("_Escape").SetValue(popup, escape);
		popup.GetType().GetField("_Visible").SetValue(popup, new GameObject[] { visible });
		return visible;
	}

	// A badge object shown over its menu button.
	static GameObject Badge(GameObject parent)
	{
		GameObject badge = Child(parent, "New");
		Label(badge, "Label").text = "New";
		// The badge stays hidden until the game shows it.
		badge.SetActive(false);
		return badge;
	}

	static T Tween<T>(GameObject go, float duration, Action onFinished) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.onFinished = onFinished;
		// Every tween starts disabled.
		tween.enabled = false;
		return tween;
	}

	// A vertical scroll (panel, scroll view, spring) whose grid holds five rows. It sits beside the
	// popup's "Visible", turned off until ScrollPopup.Start turns it on; a closed popup empties it.
	static DynamicScroll Scroll<T>(GameObject parent, string name, Action<T> setRow) where T : DynamicScrollItem, new()
	{
		GameObject go = Child(parent, name);
		// A 600 by 400 region shows four 100-high rows out of the five.
		go.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 600f, 400f);
		go.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
		go.AddComponent<SpringPanel>().enabled = false;
		DynamicScroll scroll = go.AddComponent<DynamicScroll>();
		UIGrid grid = Add<UIGrid>(go, "Grid");
		grid.pivot = UIWidget.Pivot.Center;
		grid.cellWidth = 600f;
		grid.cellHeight = 100f;
		// One cell per line makes a single column.
		grid.maxPerLine = 1;
		for(int i = 0; i < 5; i++)
		{
			// Every row is named Row, so a path ending in Grid/Row reaches only the first one.
			setRow(Add<T>(grid.gameObject, "Row"));
		}
		go.SetActive(false);
		return scroll;
	}
}

// What a button's onClick names: a touch on its method reaches the handler only through it.
public class TouchButton : MonoBehaviour
{
	/// <summary>
	/// The method name a tap must pass through this button to reach; Tap compares it with the
	/// requested method.
	/// </summary>
	public string _Method;
}
