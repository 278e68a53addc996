// The scene the engine would load: the objects the scripts find by name, the game's components on them, their inspector
// fields (blank placeholders, references, and the data files the scene held), and one button per GameControl button method.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Build makes every named object from Objects, sets the fields it knows by hand, and then fills
/// what is left of the game components' fields with placeholders by reflection. It then copies the
/// whole tree into the scene. Button, Bind and Existing connect the copied objects to GameControl
/// methods and to one another.
/// </summary>
public static class Scene
{
	// Object name, then the components on it.
	static readonly string[][] Objects = {
		new[] { "GameSaveLoad", "GameSaveLoad" },
		new[] { "GameControl", "GameControl" },
		new[] { "__AudioManager", "AudioManager", "AudioSource" },
		new[] { "_ShopInputListener", "ShopInput" },
		new[] { "_ItemManager", "ItemManager" },
		new[] { "_I_PlayerManager", "PlayerManager" },
		new[] { "_ObjectivesManager", "ObjectivesManager" },
		new[] { "_StatsManager", "StatsManager" },
		new[] { "ProfileManager", "ProfileManager" },
		new[] { "IABManager", "IABManager" },
		new[] { "PlaytomicManager", "PlaytomicManager" },
		new[] { "LanguageControl", "LanguageControl" },
		new[] { "BadgeManager", "BadgeManager" },
		new[] { "AIDirector", "AIDirector" },
		new[] { "_BattleList", "BattleList" },
		new[] { "LevelEditor", "LevelEditor" },
		new[] { "Tongue", "TongueControl", "Main", "LineRenderer" },
		new[] { "FROG_animation", "FrogAnimation", "Animation" },
		new[] { "FrogOne", "FrogControl", "Collider" },
		new[] { "MessageBox", "MessageBox", "Collider" },
		new[] { "UIManager", "UIManager" },
		new[] { "_CoinsList", "UIScrollList" },
		new[] { "_ClothingList", "UIScrollList" },
		new[] { "_UtilitiesList", "UIScrollList" },
		new[] { "_PlayerLevelManager", "PlayerLevelManager" },
		new[] { "_GCManager", "GCManager" },
		new[] { "_16_UtilitiesMenuBase", "UtilitiesMenuControl" },
		new[] { "_MenuManager", "MenuManager" },
		new[] { "_8_PlayButton", "VIPBadge" },
		new[] { "_00_MainMenuBase" },
		new[] { "FreeCoinsNotice", "FreeCoinsNotice", "exSprite" },
		new[] { "RateMeControl", "RateMeControl" },
		new[] { "MrFrogAdMob", "MrFrogAdMob" },
		new[] { "TapjoyControl", "TapjoyControl" },
		new[] { "ShowOptionsButton", "UIButton" },
		new[] { "_AchievementManager", "AchievementManager" },
		new[] { "ExploderPanel", "ExplodeButton" },
		new[] { "ShopMainMenuTalentBadge", "Renderer" },
		new[] { "_Shields_Display", "ShieldDisplay" },
		new[] { "ShieldDefenseDisplay", "ShieldDefenseDisplay" },
		new[] { "ZZZ_FlyContainer" },
		new[] { "VIPBadge", "VIPBadge" },
		new[] { "_Objectives_Container", "ObjectivesMenuControl" },
		new[] { "_NextRankBoard" },
		new[] { "_ObjectiveBackground_1", "ObjectivesMenuControl" },
		new[] { "_ObjectiveBackground_2", "ObjectivesMenuControl" },
		new[] { "_ObjectiveBackground_3", "ObjectivesMenuControl" },
		new[] { "EZGUI_ObjectivesScrollList" },
		new[] { "NoAdsPromptBase" },
		new[] { "FacebookControl", "FacebookControl" },
		new[] { "TwitterControl", "TwitterControl" },
		new[] { "__GREE", "GreePlatform" },
		new[] { "Main Camera", "Camera" },
	};

	// The GameControl methods the scene's buttons were bound to.
	static readonly string[] ButtonMethods = { "PlayNormalMode", "PlaySurvivalMode", "PauseGame", "ResumeGame", "ConfirmQuit", "CancelQuit",
		"ResetAllGameData", "ShowOptions", "TurnOnMusic", "TurnOffMusic", "TurnOnSound", "TurnOffSound", "SelectEnglishLanguage",
		"SelectChineseLanguage", "ShowMoreApps", "OpenFacebookPage", "OpenTwitterPage", "ShowTapJoyOffers", "PostScoreToTwitter",
		"PostScoreToFacebook", "OpenRatingsPage", "ShowGreeLeaderboards", "CloseObjectivesMenu", "HideNeedMoreCoinsPrompt",
		"ShowAchievements", "HideAchievements" };

	// ShopInput's row templates: the children (name, component) that ShopInput, ItemManager and IABManager look up by name,
	// and the unequip button ShopItemControl switches.
	static readonly Dictionary<string, string[]> Rows = new Dictionary<string, string[]> {
		{ "listItem", new[] { "BuyButton UIButton", "EquipButton UIButton", "UnequipButton Renderer", "Name TextMesh", "Name exSpriteFont",
			"Description TextMesh", "Description_Chinese TextMesh", "Price exSpriteFont", "Status exSpriteFont", "CoinImage exSprite", "Icon Renderer" } },
		{ "coinListItem_1", new[] { "BuyButton UIButton", "Name exSpriteFont", "Description TextMesh", "RealMoneyPrice exSpriteFont",
			"NumCoins exSpriteFont", "Status exSpriteFont", "SaleImage exSprite", "Icon Renderer" } },
		{ "coinListItem_VIP", new[] { "BuyButton UIButton", "RealMoneyPrice exSpriteFont" } },
	};

	// ShopInput's lists (field, the scene's list, the GameControl menu it shows in).
	static readonly string[][] ShopLists = { new[] { "scrollList", "_ClothingList", "clothingMenu" },
		new[] { "itemsScrollList", "_UtilitiesList", "utilitiesMenu" }, new[] { "coinsScrollList", "_CoinsList", "coinMenu" } };

	// The parts a placeholder of a game component needs beside it (what the component gets from its own object).
	static readonly Dictionary<string, string> Companions = new Dictionary<string, string> {
		{ "WhiteFlash", "exSprite" }, { "DiamondFlash", "exSprite" }, { "FreezeImage", "exSprite" }, { "FreezeClockControl", "exSprite" },
		{ "FrogComboExplosion", "exSprite" }, { "HighScoreDisplay", "exSpriteFont" }, { "ExplodeButton", "UIPanel" },
		{ "ShieldDefenseDisplay", "exSprite" }, { "UIListItem", "ShopItemControl" }, { "SmallCoinText", "exSpriteFont" },
		{ "NumItemsDisplay", "exSpriteFont" },
	};

	// Prefab fields whose copies carry a game component.
	static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string> {
		{ "diamondEffect", "DiamondFlash" }, { "freezeClock", "FreezeClockControl" }, { "flowerPrefab", "Flower" },
		{ "newBugCatchExplosion", "ParticleAnimator" }, { "coinParticles", "ParticleEmitter" }, { "smallCoinText", "SmallCoinText" },
		{ "SFXPrefabs", "SfxBugCatch" },
	};

	/// <summary>
	/// Folder next to the built program that holds level.txt and the JSON tables; both Read and
	/// Build look up files here.
	/// </summary>
	static readonly string Data = Path.Combine(AppContext.BaseDirectory, "data");
	/// <summary>
	/// Used for the main camera and for all three GameControl camera positions, so they all hold
	/// the same point.
	/// </summary>
	static readonly Vector3 CameraPos = new Vector3(0, 0, -10);

	/// <summary>
	/// The order of steps matters. Fill only sets fields that are still null, empty or dead, so
	/// values set by hand before it are kept. The steps after Fill (noAdsButton, the menus, the
	/// upgrade bars, firstPurchasePanel) read objects that Fill created.
	/// </summary>
	public static GameControl Build()
	{
		// Built inside an out-of-scene root, then loaded as the engine loads a scene: copied in, then every Awake.
		GameObject root = new GameObject("Scene");
		Engine.MakePrefab(root);
		// Holds every component Add creates, in creation order. Existing searches it to reuse a
		// component instead of making a second one. The Fill pass walks it by index.
		List<Component> work = new List<Component>();
		foreach (string[] o in Objects)
		{
			GameObject go = new GameObject(o[0]);
			go.transform.parent = root.transform;
			// TypeOf throws ArgumentException for a name that matches no component type, so a
			// misspelled entry in Objects stops the build.
			for (int i = 1; i < o.Length; i++)
				Add(go, TypeOf(o[i]), work);
		}
		// This tag is how Camera.main finds this camera. Program uses it to turn object positions
		// into screen points.
		Find(root, "Main Camera").tag = "MainCamera";
		Find(root, "Main Camera").transform.position = CameraPos;
		((Camera)Find(root, "Main Camera").GetComponent(typeof(Camera))).orthographicSize = 48f;
		// Fixed placement of the frog, its tongue and its animation. FrogOne has a Collider and no
		// UIButton, so Program's tap touches the screen point of this position.
		GameObject frog = Find(root, "FrogOne");
		frog.layer = 8;
		frog.transform.position = new Vector3(0, -22, 0);
		frog.transform.localScale = new Vector3(8, 8, 1);
		Find(root, "Tongue").transform.position = new Vector3(0, -18, 0);
		Find(root, "FROG_animation").transform.position = new Vector3(0, -22.39f, 12);

		// This is the GameControl in the template tree, not the one in the scene. The fields set
		// on it below are set before the copy is made.
		GameControl gc = (GameControl)Find(root, "GameControl").GetComponent(typeof(GameControl));
		gc.levelFile = new TextAsset(File.ReadAllText(Path.Combine(Data, "level.txt")));
		gc.cameraPosMainMenu = gc.cameraPosHighScores = gc.cameraPosGameOver = CameraPos;
		Get<ProfileManager>(root).isPaidApp = false;
		// Objectives and items go through Serialized after they are read, so fields the JSON
		// leaves out become empty arrays or "" instead of null. Products are used exactly as read.
		Get<ObjectivesManager>(root).Objectives = Array.ConvertAll(Read<Objective[]>("objectives.json"), Serialized);
		Get<ItemManager>(root).items = Array.ConvertAll(Read<Item[]>("items.json"), Serialized);
		Get<IABManager>(root).shopProducts = Read<CProduct[]>("products.json");
		// A separate prefab that is not placed under root; it is only reachable through Resources
		// under the name CreditsContainer.
		GameObject credits = new GameObject("CreditsContainer");
		Engine.MakePrefab(credits);
		Add(credits, typeof(CreditsScroller), work);
		Resources.Add("CreditsContainer", credits);
		// The message box and its Yes, No and Cancel are hit by a ray on layer 10.
		GameObject box = Find(root, "MessageBox");
		box.layer = 10;
		// Parts are placed at x = 2*i - 2: Yes at -2, No at 0, Cancel at 2, Message at 4. Only the
		// first three (i < 3) get colliders.
		string[] parts = { "Yes", "No", "Cancel", "Message" };
		for (int i = 0; i < parts.Length; i++)
		{
			GameObject part = Child(box, parts[i]);
			Add(part, typeof(exSpriteFont), work);
			part.transform.localPosition = new Vector3(2 * i - 2, -2, 0);
			if (i < 3)
				Add(part, typeof(Collider), work).gameObject.layer = 10;
		}
		ShopInput shop = Get<ShopInput>(root);
		// Sets each ShopInput list field by name. A name in ShopLists that ShopInput does not have
		// makes GetField return null, and SetValue then throws.
		foreach (string[] l in ShopLists)
			typeof(ShopInput).GetField(l[0]).SetValue(shop, Find(root, l[1]).GetComponent<UIScrollList>());
		foreach (KeyValuePair<string, string[]> r in Rows)
		{
			// Each row template is a direct child of root named after its ShopInput field. The
			// UIListItem added to it is stored in that field.
			GameObject row = Child(root, r.Key);
			typeof(ShopInput).GetField(r.Key).SetValue(shop, Add(row, typeof(UIListItem), work));
			foreach (string part in r.Value)
				Add(Child(row, part.Split(' ')[0]), TypeOf(part.Split(' ')[1]), work);
			// The ShopItemControl exists only because Companions tells Add to put it beside
			// UIListItem. Find then picks the row's own children by name.
			ShopItemControl control = row.GetComponent<ShopItemControl>();
			control.buyButton = Find(row, "BuyButton");
			control.equipButton = Find(row, "EquipButton");
			control.unequipButton = Find(row, "UnequipButton");
		}
		AudioManager am = Get<AudioManager>(root);
		// The two music arrays share one array. The layer is a plain object, and filling it with
		// root as owner puts its placeholders under root.
		am.layers = am.layersSingle = new[] { new TempoLayer { name = "music" } };
		Fill(am.layers[0], root, root, work, gc);
		// One FX per AudioFX name, in enum order, each with a clip of the same name.
		am.fxArray = Array.ConvertAll(Enum.GetNames(typeof(AudioFX)), n => new FX { name = n, sample = new AudioClip(n, 1f) });
		PlayerManager pm = Get<PlayerManager>(root);
		// One slot per maxPlayers, each passed through Serialized so its arrays and strings start
		// empty.
		pm.players = new Player[pm.maxPlayers];
		for (int i = 0; i < pm.players.Length; i++)
			pm.players[i] = Serialized(new Player());
		List<Statistic> stats = new List<Statistic>();
		// One Statistic per EStat name, in enum order.
		foreach (string s in Enum.GetNames(typeof(EStat)))
			stats.Add(Serialized(new Statistic { name = s }));
		GameObject display = new GameObject("displayObjective");
		Engine.MakePrefab(display);
		Add(Child(display, "Text"), typeof(exSpriteFont), work);
		Add(Child(display, "ChineseText"), typeof(TextMesh), work);
		Get<ObjectivesManager>(root).displayObjective = display;
		// _ObjectiveBackground_1 through _3 each get a Text with a Progress child under it, and a
		// ChineseText.
		for (int i = 1; i <= 3; i++)
		{
			GameObject panel = Find(root, "_ObjectiveBackground_" + i);
			Component text = Add(Child(panel, "Text"), typeof(exSpriteFont), work);
			Add(Child(text.gameObject, "Progress"), typeof(exSpriteFont), work);
			Add(Child(panel, "ChineseText"), typeof(TextMesh), work);
		}
		Get<StatsManager>(root).statistics = stats.ToArray();
		AIDirector ai = Get<AIDirector>(root);
		// Each fly prefab fills both the normal field and the LOWRES field. Fly parses the name as
		// an EFlyType, so these names must be values of that enum.
		ai.normalFly = ai.normalFlyLOWRES = Fly("NormalFly", work);
		ai.normalFlyTwo = ai.normalFlyTwoLOWRES = Fly("NormalFlyTwo", work);
		ai.normalFlyThree = ai.normalFlyThreeLOWRES = Fly("NormalFlyThree", work);
		ai.fastFly = ai.fastFlyLOWRES = Fly("FastFly", work);
		ai.shieldFly = ai.shieldFlyLOWRES = Fly("ShieldFly", work);
		ai.badFly = ai.badFlyLOWRES = Fly("BadFly", work);
		gc.bonusBug = Fly("MultiplierFly", work);

		// Buttons are named after their method and sit directly under root, which is where
		// Program's tap finds them. A second set is made for each public, parameterless, void
		// GameControl method whose name ends in Pressed.
		foreach (string m in ButtonMethods)
			Button(root, m, gc);
		foreach (MethodInfo m in typeof(GameControl).GetMethods())
			if (m.Name.EndsWith("Pressed") && m.GetParameters().Length == 0 && m.ReturnType == typeof(void))
				Button(root, m.Name, gc);

		// Items are plain objects. Passing root as owner puts their object placeholders under the
		// scene root.
		foreach (Item item in Get<ItemManager>(root).items)
			Fill(item, root, root, work, gc);
		// This loop uses an index rather than foreach because Fill appends placeholders to work,
		// and those are filled later in the same pass. A component's owner is its tree's root.
		// Components inside a separate prefab (a fly, the credits) are filled as prefab parts, and
		// those under root as scene parts.
		for (int i = 0; i < work.Count; i++)
			if (IsGame(work[i].GetType()))
				Fill(work[i], work[i].transform.root.gameObject, root, work, gc);
		// noAdsButton is set by the Fill pass above, so this line must come after it.
		gc.noAdsButton.AddComponent<OpenClikControl>();

		// Moves each list under the panel held in GameControl's clothingMenu, utilitiesMenu or
		// coinMenu field. The cast throws if that field holds something other than a UIPanel.
		foreach (string[] l in ShopLists)
			Find(root, l[1]).transform.parent = ((UIPanel)typeof(GameControl).GetField(l[2]).GetValue(gc)).transform;
		// The utilities menu's upgrade bars: one for each upgradeable item, with a segment for each level.
		foreach (Item item in Get<ItemManager>(root).items)
			if (item.subCategory == ESubCategory.HasUpgradeBar)
			{
				// For example, an item with maxAmount 3 gets segments Segment0, Segment1 and
				// Segment2. The bar is added after the Fill pass, so only the fields set here are
				// set.
				GameObject barObject = Child(gc.utilitiesMenu.gameObject, item.type + "Bar");
				barObject.tag = "UpgradeBar";
				UpgradeBar bar = (UpgradeBar)Add(barObject, typeof(UpgradeBar), work);
				bar.itemType = item.type;
				bar.segments = new Renderer[item.maxAmount];
				for (int i = 0; i < item.maxAmount; i++)
					bar.segments[i] = (Renderer)Add(Child(barObject, "Segment" + i), typeof(Renderer), work);
			}
		// The first-purchase panel is active only while brought in; the board on it closes the prompt when touched.
		UIPanel first = gc.firstPurchasePanel;
		first.deactivateAllOnDismiss = true;
		GameObject board = Child(first.gameObject, "FirstPurchaseBoard");
		Add(board, typeof(FirstPurchaseBoard), work);
		Add(board, typeof(Collider), work);
		// z of -1 puts the board nearer the camera (at z -10) than its panel.
		board.transform.localPosition = new Vector3(0, 0, -1);
		// This comes after the board is added, so the board starts inactive together with the
		// panel.
		first.gameObject.SetActiveRecursively(false);
		// The objectives board's Next button is hidden until the board shows earned objectives.
		foreach (ObjectivesMenuControl omc in root.GetComponentsInChildren<ObjectivesMenuControl>())
			omc.DisableNextButton();
		// The exploder panel counts Exploders and has its button ("Explode").
		ExplodeButton eb = Get<ExplodeButton>(root);
		// The count display tracks the same item as the button.
		eb.item = eb.exploderDisplayCount.item = EItem.Exploder;
		eb.exploderDisplayCount.transform.parent = eb.transform;
		// Unlike the other buttons, this one invokes its method on the ExplodeButton, not on
		// GameControl.
		Button(eb.gameObject, "Explode", eb);
		// The built tree stays out of the scene, like the assets the scene's data refers to.
		Object.Instantiate(root);
		// Found by name after the copy, so the result is the scene's GameControl, not the template
		// gc set up above.
		return (GameControl)GameObject.Find("GameControl").GetComponent(typeof(GameControl));
	}

	/// <summary>
	/// Scans the game's assembly by simple name; the first component type with a matching name is
	/// returned.
	/// </summary>
	static Type TypeOf(string name)
	{
		foreach (Type t in typeof(GameControl).Assembly.GetTypes())
			if (t.Name == name && typeof(Component).IsAssignableFrom(t))
				return t;
		throw new ArgumentException(name);
	}

	/// <summary>
	/// Checks root and all its descendants and returns the first object with that name, or null if
	/// there is none.
	/// </summary>
	static GameObject Find(GameObject root, string name)
	{
		foreach (Transform t in root.GetComponentsInChildren<Transform>())
			if (t.gameObject.name == name)
				return t.gameObject;
		return null;
	}

	/// <summary>
	/// Returns the first component of type T on root or any of its children.
	/// </summary>
	static T Get<T>(GameObject root) where T : Component
	{
		return root.GetComponentInChildren<T>();
	}

	/// <summary>
	/// Reads public fields and accepts enums written as their names. A missing file or malformed
	/// JSON throws.
	/// </summary>
	static T Read<T>(string file)
	{
		JsonSerializerOptions o = new JsonSerializerOptions { IncludeFields = true };
		o.Converters.Add(new JsonStringEnumConverter());
		return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(Data, file)), o);
	}

	/// <summary>
	/// Enum.Parse throws if the name is not an EFlyType value.
	/// </summary>
	static GameObject Fly(string name, List<Component> work)
	{
		GameObject fly = new GameObject(name);
		Engine.MakePrefab(fly);
		Add(fly, typeof(AudioSource), work);
		FlyControl fc = (FlyControl)Add(fly, typeof(FlyControl), work);
		fc.flyType = (EFlyType)Enum.Parse(typeof(EFlyType), name);
		return fly;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// As the engine loads serialized data: an unset array is empty, an unset string is "".
	static T Serialized<T>(T o)
	{
		// Looks only at public fields that are null, so values from the JSON or from initializers
		// are kept. It does not go into nested objects.
		foreach (FieldInfo f in o.GetType().GetFields())
			if (f.GetValue(o) == null && f.FieldType.IsArray)
				f.SetValue(o, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			else if (f.GetValue(o) == null && f.FieldType == typeof(string))
				f.SetValue(o, "");
		return o;
	}

	/// <summary>
	/// Prefabs maps a field name to the component its copies carry. Each copy also gets a Particles
	/// child with a ParticleEmitter, and each call makes a new prefab.
	/// </summary>
	static GameObject Prefab(string name, List<Component> work)
	{
		GameObject go = new GameObject(name);
		Engine.MakePrefab(go);
		Add(go, TypeOf(Prefabs[name]), work);
		Add(Child(go, "Particles"), typeof(ParticleEmitter), work);
		return go;
	}

	/// <summary>
	/// The button is not added to work, so Fill never changes it.
	/// </summary>
	static void Button(GameObject root, string method, MonoBehaviour gc)
	{
		GameObject go = new GameObject(method);
		go.transform.parent = root.transform;
		go.tag = "EZGUIButton";
		UIButton b = go.AddComponent<UIButton>();
		b.scriptWithMethodToInvoke = gc;
		b.methodToInvoke = method;
	}

	// The game's own components (not the engine's or a plug-in's) have their inspector fields filled.
	static bool IsGame(Type t)
	{
		return t.Namespace == null && !typeof(UIButton).IsAssignableFrom(t) && !typeof(UIPanelBase).IsAssignableFrom(t)
			&& t != typeof(UIScrollList) && t != typeof(UIManager) && t != typeof(exSprite) && t != typeof(exSpriteFont);
	}

	/// <summary>
	/// Walks public instance fields declared on the type and each base, stopping at MonoBehaviour
	/// or object. The checks run in this order: an engine-object array that is null or empty gets 8
	/// entries; a null plain array or string becomes empty; a null serializable class with a
	/// parameterless constructor is created; a missing engine-object reference gets a prefab, an
	/// existing game component or a blank. Anything else is left alone.
	/// </summary>
	static void Fill(object c, GameObject owner, GameObject root, List<Component> work, GameControl gc)
	{
		// When true, the component belongs to a separate prefab tree, so its placeholders go under
		// that tree's root instead of the scene root.
		bool inPrefab = owner != root;
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(c);
				if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()) && !IsGame(ft.GetElementType())
					&& (v == null || ((Array)v).Length == 0))
				{
					// Always 8 entries. For example, a Renderer[] field named icons becomes blanks
					// icons0 through icons7. A field listed in Prefabs instead gets 8 separate
					// prefabs.
					Array a = Array.CreateInstance(ft.GetElementType(), 8);
					for (int i = 0; i < a.Length; i++)
						a.SetValue(Prefabs.ContainsKey(f.Name) ? Prefab(f.Name, work) : Blank(ft.GetElementType(), f.Name + i, inPrefab ? owner : root, work), i);
					f.SetValue(c, a);
				}
				else if (v == null && ((ft.IsArray && !typeof(Object).IsAssignableFrom(ft.GetElementType())) || ft == typeof(string)))
					f.SetValue(c, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : "");
				else if (v == null && ft.IsClass && ft.GetCustomAttribute<SerializableAttribute>() != null && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(ft));
				else if (typeof(Object).IsAssignableFrom(ft) && !(v as Object))
				{
					Object o;
					if (Prefabs.ContainsKey(f.Name))
						o = Prefab(f.Name, work);
					else if (typeof(Component).IsAssignableFrom(ft) && IsGame(ft))
						// A prefab cannot refer to the scene's objects: it finds them itself when copied in.
						o = inPrefab && root.GetComponentInChildren(ft) != null ? null : Existing(ft, f.Name, inPrefab ? owner : root, work);
					else
						o = Blank(ft, f.Name, inPrefab ? owner : root, work);
					f.SetValue(c, o);
					// Adds a BackButtonFix to the object of any field ending in BackButton. The
					// check stops a second one from being added.
					if (f.Name.EndsWith("BackButton") && o is Component panel && panel.GetComponent<BackButtonFix>() == null)
						Add(panel.gameObject, typeof(BackButtonFix), work);
					// Buttons that already have a target are left as they are.
					if (o is UIButton b && b.scriptWithMethodToInvoke == null)
						Bind(b, f.Name, gc);
				}
			}
	}

	// A game component field: the object in the scene (or in the same prefab) that has it; a template (tBlock...) is a prefab.
	static Object Existing(Type t, string field, GameObject parent, List<Component> work)
	{
		// For example, a field tBlock of type BattleBlock looks for a prefab root named
		// tBattleBlock anywhere in work. The first template field of a type creates that prefab,
		// and later ones reuse it.
		bool template = field.Length > 1 && field[0] == 't' && char.IsUpper(field[1]);
		if (template)
			parent = null;
		// Otherwise it takes the first component of that type, in creation order, whose tree root
		// is the given parent.
		foreach (Component c in work)
			if (t.IsInstanceOfType(c) && (template ? c.gameObject.transform.root.gameObject.name == "t" + t.Name : c.transform.root.gameObject == parent))
				return c;
		// If none is found, a new object is made under parent, named after the field, or a root
		// prefab named t plus the type name.
		GameObject go = new GameObject(template ? "t" + t.Name : field);
		if (template)
			Engine.MakePrefab(go);
		else
			go.transform.parent = parent.transform;
		return Add(go, t, work);
	}

	// A placeholder object is something seen: it has a Renderer, and the parts its component needs.
	static Component Add(GameObject go, Type t, List<Component> work)
	{
		// Every object gets a Renderer unless the added type is itself a Renderer. The companion
		// is added before t and is listed in work ahead of it.
		if (go.GetComponent<Renderer>() == null && t != typeof(Renderer) && !typeof(Renderer).IsAssignableFrom(t))
			go.AddComponent<Renderer>();
		string extra;
		if (Companions.TryGetValue(t.Name, out extra))
			work.Add(go.AddComponent(TypeOf(extra)));
		Component c = go.AddComponent(t);
		if (c is TextMesh tm)
			tm.font = new Font { material = new Material() };
		if (c is AudioSource a)
			a.clip = new AudioClip(go.name, 1f);
		Renderer r = go.GetComponent<Renderer>();
		// A material is set only when the renderer has none.
		if (r != null && r.sharedMaterial == null)
			r.sharedMaterial = new Material();
		work.Add(c);
		return c;
	}

	// A blank placeholder: an object, a component on a new object, or an asset.
	static Object Blank(Type t, string name, GameObject parent, List<Component> work)
	{
		// A GameObject or Transform field gets a bare object with only a Renderer, which is not
		// added to work. Other component types go through Add.
		if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			if (t == typeof(GameObject) || t == typeof(Transform))
			{
				go.AddComponent<Renderer>();
				return t == typeof(GameObject) ? go : go.transform;
			}
			return Add(go, t, work);
		}
		// For assets, picks the constructor with the fewest parameters and passes default values
		// for value types and null for references. For example, a constructor taking (string,
		// float) gets (null, 0). A type with no public constructor throws here.
		ConstructorInfo k = t.GetConstructors()[0];
		foreach (ConstructorInfo ci in t.GetConstructors())
			if (ci.GetParameters().Length < k.GetParameters().Length)
				k = ci;
		List<object> args = new List<object>();
		foreach (ParameterInfo pi in k.GetParameters())
			args.Add(pi.ParameterType.IsValueType ? Activator.CreateInstance(pi.ParameterType) : null);
		Object asset = (Object)k.Invoke(args.ToArray());
		asset.name = name;
		return asset;
	}

	// A button field bound to the GameControl method named after it (encoreButton -> EncoreButtonPressed).
	static void Bind(UIButton b, string field, GameControl gc)
	{
		// nextButton is the one exception and goes to CloseObjectivesMenu. If no public
		// parameterless method has the built name, the button stays unbound.
		string method = field == "nextButton" ? "CloseObjectivesMenu" : char.ToUpper(field[0]) + field.Substring(1) + "Pressed";
		MethodInfo m = typeof(GameControl).GetMethod(method, Type.EmptyTypes);
		if (m == null)
			return;
		b.scriptWithMethodToInvoke = gc;
		b.methodToInvoke = method;
	}
}
