/*
 * Drives the game through the host's scenes with Engine.Step frames and clicks, as a player would.
 * Each feature is checked by its visible results: found objects, PlayerPrefs keys and the sound
 * lines captured by output. The engine's state is static, so the constructor clears prefs and the
 * kept singletons before every test; otherwise one test's managers and prefs would leak into the
 * next. startGame and selectTool wrap the steps of entering a contract and picking an explosive.
 * Each Step adds 0.02 s, which the timing checks below count in.
 */
using UnityEngine;
using Xunit;
using Material = MaterialScript.MATERIAL_TYPE;
using Explosive = ExplosiveScript.EXPLOSIVES_TYPE;

/// <summary>
/// A short test of each thing the game does, through the example's scenes, driven with Engine.Step and clicks as the program is;
/// then the rules that they rest on. The engine's state is static: each test starts from a new main menu.
/// </summary>
public class GameTests {
	
	public GameTests () {
		Scenes.Register();
		// Clears only the in-memory prefs; nothing reaches the file, since Save is never called
		// here.
		PlayerPrefs.DeleteAll();
		// LoadLevel spares kept objects, so these survive from the previous test unless destroyed
		// here; once destroyed, an Instance compares equal to null, so a new Awake can register,
		// as UIController's does.
		foreach(Component kept in new Component[]{ SoundManager.Instance, UIController.Instance, TownManager.Instance }){
			// False for a null Instance, as in the first test, or for one already destroyed.
			if(kept){
				Object.Destroy(kept.gameObject);
			}
		}
		Application.LoadLevel("MainMenu");
		// This first Step runs every Start, among them UIController's, which plays the menu music.
		Engine.Step();
	}
	
	[Fact]
	public void StartUpMakesOneSoundManagerAndReadsTheSavedSound () {
		SoundManager sound = SoundManager.Instance;
		Assert.Equal("SoundManager", sound.name);
		Assert.Equal("mainMenuMusic", sound.GetComponent<AudioSource>().clip.name);
		Application.LoadLevel("MainMenu");
		Assert.Same(sound, SoundManager.Instance);
		
		// Set before the manager is destroyed, so the one built on the next load reads the sound
		// as off.
		PlayerPrefs.SetInt("IsSoundOnForDemolitionCrew", 0);
		Object.Destroy(sound.gameObject);
		Application.LoadLevel("MainMenu");
		Assert.False(SoundManager.Instance.isSoundOn);
	}
	
	[Fact]
	public void OptionsToggleTheSoundAndShowTheCredits () {
		Application.LoadLevel("Options");
		Engine.Step();
		ToggleButton toggle = GameObject.Find("Sound").GetComponent<ToggleButton>();
		Assert.Same(toggle.onSprite, toggle.GetComponent<SpriteRenderer>().sprite);
		Scenes.Click("Sound");
		Assert.Same(toggle.offSprite, toggle.GetComponent<SpriteRenderer>().sprite);
		Assert.False(SoundManager.Instance.isSoundOn);
		Assert.Equal(0, PlayerPrefs.GetInt("IsSoundOnForDemolitionCrew"));
		
		Scenes.Click("Credits");
		Assert.True(OptionsManager.Instance.CreditText.gameObject.activeSelf);
		// The first Back only hides the credits; the second leaves Options for the main menu.
		Scenes.Click("Back");
		Assert.False(OptionsManager.Instance.CreditText.gameObject.activeSelf);
		Assert.Equal("Options", Application.loadedLevelName);
		Scenes.Click("Back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
	
	[Fact]
	public void BricktownOpensWhenWoodbridgeIsDoneAndAClickLoadsItsContracts () {
		// Four of Woodbridge's five contracts (TOTAL_CONTRACTS[0]) are done, so Bricktown stays
		// locked and the click leaves Towns loaded.
		for(int i=1;i<=4;i++){
			PlayerPrefs.SetInt("CONTRACT"+i+"OFTOWN1", 1);
		}
		Application.LoadLevel("Towns");
		Engine.Step();
		Scenes.Click("BRICKTOWN");
		Assert.Equal("Towns", Application.loadedLevelName);
		
		PlayerPrefs.SetInt("CONTRACT5OFTOWN1", 1);
		// Towns is loaded anew so its first Step runs with the fifth contract set and stores
		// BRICKTOWNUnlocked.
		Application.LoadLevel("Towns");
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("BRICKTOWNUnlocked"));
		Scenes.Click("BRICKTOWN");
		Assert.Equal(Constants.TOWNS.BRICKTOWN, UIController.Instance.CurrentTown);
		Assert.Equal("Contracts", Application.loadedLevelName);
	}
	
	[Fact]
	public void GamePlaysTheTownsMusicAndShowsTheTutorialOnce () {
		startGame(Constants.TOWNS.WOODBRIDGE, 1);
		Assert.Equal("woodvaleGamePlayMusic", SoundManager.Instance.GetComponent<AudioSource>().clip.name);
		Assert.True(Tutorial.instance.gameObject.activeSelf);
		// Replaying contract 1 hides the tutorial; contract 2 hides it even with every pref
		// cleared.
		startGame(Constants.TOWNS.WOODBRIDGE, 1);
		Assert.False(Tutorial.instance.gameObject.activeSelf);
		PlayerPrefs.DeleteAll();
		startGame(Constants.TOWNS.WOODBRIDGE, 2);
		Assert.False(Tutorial.instance.gameObject.activeSelf);
	}
	
	[Fact]
	public void ToolboxSelectsAnExplosiveAndClosesOnAClickElsewhere () {
		startGame(Constants.TOWNS.WOODBRIDGE, 1);
		selectTool("C4_CHARGE");
		Assert.Equal(Explosive.C4_CHARGE, GameManager.CurrentExplosiveType);
		Assert.Equal("C4_CHARGE", ToolsManager.Instance.ExplosiveText.text);
		Assert.True(ToolsManager.Instance.IsToolBoxActive);
		Scenes.Click(new Vector3(-6, 3, 0));
		Assert.False(ToolsManager.Instance.IsToolBoxActive);
	}
	
	[Fact]
	public void AnExplosiveIsPlacedOnABlockItBreaksWhenTheCashSuffices () {
		startGame(Constants.TOWNS.WOODBRIDGE, 1);
		selectTool("DYNAMITE_1STICK");
		int cash = GameManager.Instance.Cash;
		// One stick can't break brick (canDestroyMaterial is false), so no position is stored.
		Scenes.DragOnto("Brick");
		Assert.Empty(ExplosivePlaceStorage.ExplosivePositions);
		Scenes.DragOnto("Wood 1");
		Assert.Single(ExplosivePlaceStorage.ExplosivePositions);
		Assert.Same(GameObject.Find("Wood 1").transform, GameObject.Find("Explosive(Clone)").transform.parent);
		// DYNAMITE_1STICK is 1, so its price is EXPLOSIVE_COST[1 - 1] = 100.
		Assert.Equal(cash - Constants.EXPLOSIVE_COST[0], GameManager.Instance.Cash);
		
		// With 99 cash against a price of 100, the drag places nothing and one position remains.
		GameManager.Instance.Cash = Constants.EXPLOSIVE_COST[0] - 1;
		Scenes.DragOnto("Wood 2");
		Assert.Single(ExplosivePlaceStorage.ExplosivePositions);
	}
	
	[Fact]
	public void TheDetonatorBlowsTheExplosivesBlockAndLoosensTheRest () {
		startGame(Constants.TOWNS.WOODBRIDGE, 1);
		selectTool("DYNAMITE_5STICK");
		Scenes.DragOnto("Brick");
		// The explosive destroys its parent block and itself, removing both from the scene, so
		// Find returns null; the detonator's earlier event has already loosened the other blocks.
		Assert.Contains("Sound: dynamiteDouble", output(() => Scenes.Click("Detonator")));
		Assert.Null(GameObject.Find("Brick"));
		Assert.Null(GameObject.Find("Explosive(Clone)"));
		Assert.False(GameObject.Find("Wood 1").GetComponent<Rigidbody>().isKinematic);
	}
	
	[Fact]
	public void TheContractIsRecordedOnlyWhenTheHeightLineDropsBelowTheGoal () {
		// After 100 steps (2 s) nothing is recorded yet; after 60 more (3.2 s in all) the win is
		// sounded and saved.
		startGame(Constants.TOWNS.WOODBRIDGE, 3);
		Scenes.Click("Detonator");
		GameObject.Find("HeightLine").SendMessage("OnTriggerEnter", GameObject.Find("GoalLine").GetComponent<Collider>());
		Scenes.Steps(100);
		Assert.False(PlayerPrefs.HasKey("CONTRACT3OFTOWN1"));
		Assert.Contains("Sound: levelCompleteEffect", output(() => Scenes.Steps(60)));
		Assert.Equal(1, PlayerPrefs.GetInt("CONTRACT3OFTOWN1"));
		
		startGame(Constants.TOWNS.WOODBRIDGE, 4);
		Scenes.Click("Detonator");
		GameObject.Find("HeightLine").SendMessage("OnTriggerEnter", GameObject.Find("GoalLine").GetComponent<Collider>());
		// Leaving the trigger puts the height line back above the goal, so after 160 steps (3.2 s)
		// the contract fails and no key is written.
		GameObject.Find("HeightLine").SendMessage("OnTriggerExit", GameObject.Find("GoalLine").GetComponent<Collider>());
		Assert.Contains("Sound: levelFailEffect", output(() => Scenes.Steps(160)));
		Assert.False(PlayerPrefs.HasKey("CONTRACT4OFTOWN1"));
	}
	
	[Fact]
	public void TheShopTakesTheGamesBackgroundsAndPaysNothing () {
		startGame(Constants.TOWNS.WOODBRIDGE, 1);
		int cash = GameManager.Instance.Cash;
		Scenes.Click("Shop");
		InappManager shop = GameManager.Instance.InappPanel.GetComponent<InappManager>();
		Assert.Same(GameManager.Instance.gameBgSky.GetComponent<SpriteRenderer>().sprite, shop.gameBgSky.GetComponent<SpriteRenderer>().sprite);
		Assert.False(GameManager.Instance.tutorial.activeSelf);
		// The purchase is answered unpaid, so cash must stay the same.
		Assert.Contains("50000_buy_money was not purchased", output(() => Scenes.Click("Buy 50000")));
		Assert.Equal(cash, GameManager.Instance.Cash);
		
		Scenes.Click("Back");
		Assert.True(GameManager.Instance.GamePanel.activeSelf);
		Assert.False(GameManager.Instance.InappPanel.activeSelf);
	}
	
	[Fact]
	public void TheTransitionEffectGoesAfterASecond () {
		// Counting the constructor's Step, the effect still shows at 46 frames (0.92 s) and is
		// gone at 56 (1.12 s).
		Scenes.Steps(45);
		Assert.NotNull(GameObject.Find("Transition"));
		Scenes.Steps(10);
		Assert.Null(GameObject.Find("Transition"));
	}
	
	[Fact]
	public void TheCollisionSoundPlaysOnceIn015SecondsWithTheTownsFallingEffect () {
		startGame(Constants.TOWNS.BRICKTOWN, 1);
		GameObject brick = GameObject.Find("Brick");
		string heard = output(() => {
			// Hits come at 0, 0.1 and 0.3 s: the second falls within 0.15 s of the first and stays
			// silent, so two sounds are heard.
			brick.SendMessage("OnCollisionEnter", new Collision());
			Scenes.Steps(5);
			brick.SendMessage("OnCollisionEnter", new Collision());
			Scenes.Steps(10);
			brick.SendMessage("OnCollisionEnter", new Collision());
		});
		Assert.Equal(2, heard.Split("Sound: brickFallingEffect").Length - 1);
		SoundManager.Instance.setSoundPlay(false);
		// Waiting 0.2 s puts the next hit past the 0.15 s window, so only the sound setting can
		// silence it.
		Scenes.Steps(10);
		Assert.DoesNotContain("Sound:", output(() => brick.SendMessage("OnCollisionEnter", new Collision())));
	}
	
	[Fact]
	public void EachExplosiveBreaksTheMaterialsUpToItsStrength () {
		Assert.True(ExplosiveScript.canDestroyMaterial(Material.WOOD, Explosive.DYNAMITE_1STICK));
		Assert.False(ExplosiveScript.canDestroyMaterial(Material.BRICK, Explosive.DYNAMITE_1STICK));
		Assert.True(ExplosiveScript.canDestroyMaterial(Material.BRICK, Explosive.DYNAMITE_5STICK));
		Assert.False(ExplosiveScript.canDestroyMaterial(Material.GIRDER, Explosive.DYNAMITE_5STICK));
		Assert.True(ExplosiveScript.canDestroyMaterial(Material.GIRDER, Explosive.C4_CHARGE));
		Assert.False(ExplosiveScript.canDestroyMaterial(Material.REINFORCED_STEEL, Explosive.C4_CHARGE));
		// Thermite and above return true before any comparison, so steel breaks whatever its
		// number.
		Assert.True(ExplosiveScript.canDestroyMaterial(Material.REINFORCED_STEEL, Explosive.THERMITE_CHARGE));
		Assert.True(ExplosiveScript.canDestroyMaterial(Material.REINFORCED_STEEL, Explosive.ANTI_MATER_CHARGE));
	}
	
	static void startGame (Constants.TOWNS town, int contract) {
		// Set on the kept UIController before the Game level is loaded and built; one Step then
		// runs its Start methods.
		UIController.Instance.CurrentTown = town;
		UIController.Instance.CurrentContract = contract;
		Application.LoadLevel("Game");
		Engine.Step();
	}
	
	static void selectTool (string tool) {
		Scenes.Click("Toolbox");
		Scenes.Click(tool);
	}
	
	// what the game printed and played meanwhile
	static string output (System.Action act) {
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter heard = new System.IO.StringWriter();
		System.Console.SetOut(heard);
		try{
			act();
		}
		finally{
			// Restored in finally so a failure inside act can't leave the console captured for
			// later tests.
			System.Console.SetOut(console);
		}
		return heard.ToString();
	}
}
