/*
 * Builds each scene the game loads, as the inspector would. Register maps each scene name to a
 * builder, and Application.LoadLevel calls that builder after it destroys every object not kept.
 * Builders lay objects out with make, in world units, and set script fields through attach before
 * Awake runs. Click, DragOnto and Steps drive the mouse and the frames, so a press or a release
 * reaches the scripts in the next Step. The Game builder reads UIController.Instance, so that must
 * be set before Game is built.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The scenes that the game loads, built as a Unity scene and its inspector would hold them:
/// the objects, their colliders, tags and names, and the fields set before Awake.
/// Art is a blank placeholder: a Sprite or AudioClip that has only a name.
/// </summary>
public static class Scenes {
	
	public static void Register () {
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["Towns"] = Towns;
		Engine.Scenes["Game"] = Game;
		Engine.Scenes["Options"] = Options;
	}
	
	public static void MainMenu () {
		camera();
		
		// The prefab stays inactive, so SoundManager's Awake and OnEnable never run on it.
		GameObject prefab = new GameObject("SoundManager");
		prefab.SetActive(false);
		prefab.AddComponent<AudioSource>();
		SoundManager sound = prefab.AddComponent<SoundManager>();
		// Every public AudioClip field gets a clip named after the field, with length 1, so a
		// played clip prints that field's name.
		foreach(FieldInfo field in typeof(SoundManager).GetFields()){
			if(field.FieldType == typeof(AudioClip)){
				field.SetValue(sound, new AudioClip{ name = field.Name, length = 1 });
			}
		}
		
		attach<SoundInitializer>(new GameObject("SoundInitializer"), s => s.soundManagerPrefab = prefab);
		new GameObject("UIController").AddComponent<UIController>();
		make("Transition", 0, 0, null).AddComponent<TransitionEffect>();
	}
	
	public static void Towns () {
		camera();
		new GameObject("TownManager").AddComponent<TownManager>();
		
		foreach(Constants.TOWNS town in System.Enum.GetValues(typeof(Constants.TOWNS))){
			// x = 2*town-5 puts WOODBRIDGE (1) at -3, BRICKTOWN at -1, GIRDERVILLE at 1 and
			// METROPOLIS at 3, each with a unit collider.
			GameObject o = make(town.ToString(), (int)town*2-5, 0, null, true);
			o.tag = "Town";
			attach<TownScript>(o, t => t.TownName = town);
		}
	}
	
	public static void Game () {
		camera();
		Transform root = new GameObject("Game").transform;
		Transform panel = make("GamePanel", 0, 0, root).transform;
		// The town's name prefixes the background sprites, giving names like WOODBRIDGE Bg.
		string town = UIController.Instance.CurrentTown.ToString();
		GameObject bg = make(town+" Bg", 0, 0, panel);
		GameObject ground = make(town+" Ground", 0, -4, panel);
		GameObject sky = make(town+" Sky", 0, 4, panel);
		
		// the building, and the lines behind it
		material("Wood 1", -1, MaterialScript.MATERIAL_TYPE.WOOD, panel);
		material("Wood 2", 0, MaterialScript.MATERIAL_TYPE.WOOD, panel);
		// The three blocks stack at x=0 with y at -1, 0 and 1, each kinematic; scale 2 makes each
		// 2 wide and 1 high for clicks.
		material("Brick", 1, MaterialScript.MATERIAL_TYPE.BRICK, panel);
		// HeightLine starts at y=2, above the top block, and GoalLine sits at y=-0.5; only
		// HeightLine gets a Rigidbody.
		GameObject heightLine = line("HeightLine", 2, panel);
		heightLine.AddComponent<Rigidbody>().isKinematic = true;
		heightLine.AddComponent<HeightLineScript>();
		line("GoalLine", -0.5f, panel).tag = "GoalLine";
		
		GameObject cursor = make("Explosive Cursor", 0, 0, panel, true);
		cursor.AddComponent<MovableExplosive>();
		// The prefab has no parent and stays inactive, so its own ExplosiveScript never subscribes
		// to the detonator; only clones subscribe, because Instantiate activates them.
		GameObject explosive = make("Explosive", 0, 0, null, true);
		explosive.SetActive(false);
		explosive.AddComponent<ExplosiveScript>();
		
		GameObject toolBox = make("ToolBox Panel", -1, -4, panel);
		List<GameObject> tools = new List<GameObject>();
		foreach(ExplosiveScript.EXPLOSIVES_TYPE type in System.Enum.GetValues(typeof(ExplosiveScript.EXPLOSIVES_TYPE))){
			// Tools run at x = 1.2*type-5, from DYNAMITE_1STICK at -3.8 to ANTI_MATER_CHARGE at
			// 2.2, all at y=-4.
			GameObject tool = make(type.ToString(), (int)type*1.2f-5, -4, toolBox.transform, true);
			tool.AddComponent<ExplosiveTool>().ExplosiveType = type;
			tools.Add(tool);
		}
		make("Toolbox", -6, -4, panel, true);
		// ToolsManager goes onto an active object, so its Awake and OnEnable run before ToolBox,
		// ToolsList and ExplosiveText are assigned.
		ToolsManager toolsManager = new GameObject("ToolsManager").AddComponent<ToolsManager>();
		toolsManager.transform.parent = panel;
		toolsManager.ToolBox = toolBox;
		toolsManager.ToolsList = tools;
		toolsManager.ExplosiveText = make("Explosive Text", 0, -3, panel).AddComponent<tk2dTextMesh>();
		
		Transform tutorial = make("Tutorial", 0, 0, root).transform;
		// The hints are created inside the callback while Tutorial is inactive, so they stay out
		// of the hierarchy until attach reactivates it.
		attach<Tutorial>(tutorial.gameObject, t => {
			t.tapOnToolBox = make("Tap on the toolbox", -6, -3, tutorial);
			t.selectExplosive = make("Select an explosive", -1, -3, tutorial);
			t.tapOnScreen = make("Tap on the building", 0, 3, tutorial);
			t.pressDetonator = make("Press the detonator", 5, -3, tutorial);
			t.putHere = make("Put it here", 0, 0, tutorial);
		});
		
		// The GameManager object exists before its script so the buttons can target it; the script
		// is attached last, once every object it refers to is built.
		GameObject manager = make("GameManager", 0, 0, root);
		button("Detonator", 5, -4, panel, manager, "PressDetonator");
		button("Shop", 5, 4, panel, manager, "ShowInappPanel");
		
		// InappPanel hangs off root, not GamePanel, so hiding GamePanel leaves it showable;
		// InappManager is added while the panel is inactive, so it wakes only when the panel is
		// shown.
		GameObject inapp = make("InappPanel", 0, 0, root);
		inapp.SetActive(false);
		InappManager inappManager = inapp.AddComponent<InappManager>();
		inappManager.gameBg = make("Inapp Bg", 0, 0, inapp.transform);
		inappManager.gameBgGround = make("Inapp Ground", 0, -4, inapp.transform);
		inappManager.gameBgSky = make("Inapp Sky", 0, 4, inapp.transform);
		button("Buy 10000", -3, 0, inapp.transform, inapp, "Purchase10000");
		button("Buy 25000", 0, 0, inapp.transform, inapp, "Purchase25000");
		button("Buy 50000", 3, 0, inapp.transform, inapp, "Purchase50000");
		button("Back", -5, 4, inapp.transform, inapp, "GoBack");
		
		attach<GameManager>(manager, g => {
			g.tutorial = tutorial.gameObject;
			g.gameBg = bg;
			g.gameBgGround = ground;
			g.gameBgSky = sky;
			g.GamePanel = panel.gameObject;
			g.InappPanel = inapp;
			// The fonts follow TOWNS order, WOODBRIDGE first.
			g.TownFonts = new tk2dFontData[]{ new tk2dFontData{ name = "Woodbridge Font" }, new tk2dFontData{ name = "Bricktown Font" },
				new tk2dFontData{ name = "Girderville Font" }, new tk2dFontData{ name = "Metropolis Font" } };
			g.ExplosiveCursor = cursor;
			g.ExplosivePrefab = explosive;
			// 1000 covers ten DYNAMITE_1STICK at 100 each.
			g.Cash = 1000;
		});
	}
	
	public static void Options () {
		camera();
		GameObject manager = new GameObject("OptionsManager");
		OptionsManager options = manager.AddComponent<OptionsManager>();
		options.BackGround = make("Background", 0, 0, null).GetComponent<SpriteRenderer>();
		options.CreditText = make("Credits Text", 0, 0, null).AddComponent<tk2dTextMesh>();
		options.SoundButton = make("Sound", 0, 0, null, true);
		attach<ToggleButton>(options.SoundButton, t => {
			t.onSprite = new Sprite{ name = "Sound On" };
			t.offSprite = new Sprite{ name = "Sound Off" };
			// The target is looked up by name when Options is built, so only an object that is
			// active then and named exactly SoundManager is found; otherwise Target is null.
			t.Target = GameObject.Find("SoundManager");
			t.methodName = "setSoundPlay";
		});
		button("Credits", 0, -2, null, manager, "ShowCredit");
		button("Back", -5, 4, null, manager, "GoBack");
	}
	
	/// <summary>
	/// The host's mouse: pressed over a point for some frames, then released
	/// </summary>
	public static void Click (Vector3 at, int frames = 1) {
		// When the mouse was up before, the first Step sees GetMouseButtonDown and the Step after
		// release sees GetMouseButtonUp; with frames at 1 that is two frames in all.
		Input.mousePosition = at;
		Input.mouseHeld = true;
		Steps(frames);
		Input.mouseHeld = false;
		Engine.Step();
	}
	
	public static void Click (string name) {
		// The object must be active, or Find returns null and this throws.
		Click(GameObject.Find(name).transform.position);
	}
	
	/// <summary>
	/// Drags the explosive cursor, which stands 1.5 up and right of the mouse, onto a block, and lets go
	/// </summary>
	public static void DragOnto (string name) {
		// For Wood 1 at (0,-1), the mouse goes to (-1.5,-2.5) and is held three frames before the
		// release that GameManager.Update checks.
		Click(GameObject.Find(name).transform.position - new Vector3(1.5f, 1.5f, 0), 3);
	}
	
	public static void Steps (int frames) {
		for(int i=0;i<frames;i++){
			// Each Step adds 0.02 s to Time.time: 55 frames are 1.1 s, and 160 frames (3.2 s)
			// outlast the 3 s wait in GameManager.showResult.
			Engine.Step();
		}
	}
	
	static void camera () {
		GameObject camera = new GameObject("Main Camera");
		// Every builder makes its own camera, since LoadLevel destroys the last one and every
		// raycast goes through Camera.main.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}
	
	static GameObject make (string name, float x, float y, Transform parent, bool clickable = false) {
		GameObject o = new GameObject(name);
		// Position is set before parenting, and the parent setter keeps the world position, so x
		// and y are world coordinates whatever the parent.
		o.transform.position = new Vector3(x, y, 0);
		o.transform.parent = parent;
		o.AddComponent<SpriteRenderer>().sprite = new Sprite{ name = name };
		if(clickable){
			// A unit BoxCollider, scaled by localScale, makes the object a raycast target.
			o.AddComponent<BoxCollider>();
		}
		return o;
	}
	
	// sets a script's fields before its Awake, as the inspector does
	static void attach<T> (GameObject o, System.Action<T> set) where T : Component, new() {
		// Deactivating first stops AddComponent from waking the script; SetActive(true) then runs
		// its Awake and OnEnable with the fields already set, runs OnEnable again on the object's
		// earlier components, and always leaves the object active.
		o.SetActive(false);
		set(o.AddComponent<T>());
		o.SetActive(true);
	}
	
	static void button (string name, float x, float y, Transform parent, GameObject target, string method) {
		// ButtonScript wakes before its fields are set, and buttonSoundEffect stays null.
		ButtonScript b = make(name, x, y, parent, true).AddComponent<ButtonScript>();
		b.Target = target;
		b.methodName = method;
	}
	
	static void material (string name, float y, MaterialScript.MATERIAL_TYPE type, Transform parent) {
		GameObject block = make(name, 0, y, parent, true);
		block.transform.localScale = new Vector3(2, 1, 1);
		block.AddComponent<Rigidbody>().isKinematic = true;
		block.AddComponent<MaterialScript>().MaterialType = type;
	}
	
	// a thin line across the building, behind it so that it takes no clicks
	static GameObject line (string name, float y, Transform parent) {
		GameObject o = make(name, 0, y, parent, true);
		// make placed the line at z=0; this moves it to z=1.
		o.transform.position = new Vector3(0, y, 1);
		o.transform.localScale = new Vector3(6, 0.1f, 1);
		return o;
	}
}
