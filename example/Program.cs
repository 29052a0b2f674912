using System;
using UnityEngine;

// The start: the host loads the first scene and plays one short session with the mouse, building each
// scene that the game loads and doing the physics' part, and prints what happens.
Scenes.Register();
Application.LoadLevel("MainMenu");
Engine.Step();
Console.WriteLine("Made from its prefab: " + SoundManager.Instance.name + "; transition effect shown: " + (GameObject.Find("Transition") != null));
Scenes.Steps(55);
Console.WriteLine("Transition effect after a second: " + (GameObject.Find("Transition") != null ? "shown" : "gone"));

Application.LoadLevel("Towns");
Engine.Step();
foreach(GameObject town in TownManager.Instance.Towns){
	Console.WriteLine(town.name + (town.GetComponent<Collider>().enabled ? ": open" : ": locked"));
}
Scenes.Click("GIRDERVILLE");
Console.WriteLine("After a click on locked Girderville: " + Application.loadedLevelName);
Scenes.Click("WOODBRIDGE");

// the contract screen is not in the game's code: the host picks the first contract
UIController.Instance.CurrentContract = 1;
Application.LoadLevel("Game");
Engine.Step();
showHints();
Scenes.Click("Toolbox");
Console.WriteLine("Toolbox open: " + ToolsManager.Instance.IsToolBoxActive);
showHints();
Scenes.Click("DYNAMITE_1STICK");
Console.WriteLine("Selected: " + ToolsManager.Instance.ExplosiveText.text + "; toolbox open: " + ToolsManager.Instance.IsToolBoxActive);
Scenes.DragOnto("Wood 1");
Engine.Step();
Console.WriteLine("Explosives placed: " + ExplosivePlaceStorage.ExplosivePositions.Count + "; cash left: " + GameManager.Instance.Cash);
showHints();
Scenes.Click("Detonator");
Console.WriteLine("Wood 1: " + (GameObject.Find("Wood 1") != null ? "standing" : "gone") + "; Brick kinematic: " + GameObject.Find("Brick").GetComponent<Rigidbody>().isKinematic);

// the physics' part: the loose blocks fall and hit the ground, the height line drops below the goal line
GameObject brick = GameObject.Find("Brick");
brick.transform.position = new Vector3(0, -1, 0);
brick.SendMessage("OnCollisionEnter", new Collision());
GameObject heightLine = GameObject.Find("HeightLine");
heightLine.transform.position = new Vector3(0, -1, 1);
heightLine.SendMessage("OnTriggerEnter", GameObject.Find("GoalLine").GetComponent<Collider>());
Scenes.Steps(160);
Console.WriteLine("CONTRACT1OFTOWN1 recorded: " + PlayerPrefs.GetInt("CONTRACT1OFTOWN1"));

Scenes.Click("Shop");
Console.WriteLine("In-app panel open: " + GameManager.Instance.InappPanel.activeSelf);
Scenes.Click("Buy 10000");
Console.WriteLine("Cash after the purchase: " + GameManager.Instance.Cash);
Scenes.Click("Back");
Console.WriteLine("Game panel back: " + GameManager.Instance.GamePanel.activeSelf);

Application.LoadLevel("Options");
Engine.Step();
Scenes.Click("Credits");
Console.WriteLine("Credits shown: " + OptionsManager.Instance.CreditText.gameObject.activeSelf);
Scenes.Click("Back");
Console.WriteLine("Credits shown: " + OptionsManager.Instance.CreditText.gameObject.activeSelf);
Scenes.Click("Sound");
Console.WriteLine("Sound on: " + SoundManager.Instance.isSoundOn + "; button shows " + GameObject.Find("Sound").GetComponent<SpriteRenderer>().sprite.name);
Scenes.Click("Back");

// as Unity does when the game quits
PlayerPrefs.Save();

static void showHints () {
	Tutorial t = Tutorial.instance;
	string shown = "";
	foreach(GameObject hint in new GameObject[]{ t.tapOnToolBox, t.selectExplosive, t.tapOnScreen, t.pressDetonator, t.putHere }){
		if(hint.activeInHierarchy){
			shown += " [" + hint.name + "]";
		}
	}
	Console.WriteLine("Tutorial:" + (shown == "" ? " none" : shown));
}
