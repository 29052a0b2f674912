/*
 * Runs one round of demolition. A mouse release while the explosive cursor hangs on a block places
 * a clone of the explosive prefab there and charges its price. The detonator ends the round once
 * and fires the detonator events. Three seconds later the round records the contract if
 * IsContractComplete was set, and plays the win or the fail sound.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	public static GameManager Instance;
	public static ExplosiveScript.EXPLOSIVES_TYPE CurrentExplosiveType;
	
	public GameObject tutorial;
	public GameObject gameBg;
	public GameObject gameBgGround;
	public GameObject gameBgSky;
	public GameObject InappPanel;
	public GameObject GamePanel;
	public tk2dFontData[] TownFonts;
	
	public GameObject ExplosiveCursor;
	public GameObject ExplosivePrefab;
	public int Cash;
	
	public bool IsMousePressed;
	public bool IsGameOver;
	public bool IsContractComplete;
	
	void Awake(){
		Instance = this;
		// The positions list is static and outlives scenes, so each new round starts empty.
		ExplosivePlaceStorage.ExplosivePositions.Clear();
	}
	
	// Use this for initialization
	void Start () {
		SoundManager.Instance.PlayGameMusic();
		SoundManager.Instance.playFallingEffect();
	}
	
	// Update is called once per frame
	void Update () {
		IsMousePressed = Input.GetMouseButton(0);
		
		if(Input.GetMouseButtonUp(0) && ExplosiveCursor.transform.parent.GetComponent<MaterialScript>()!=null){
			placeExplosive();
		}
	}
	
	void placeExplosive(){
		GameObject explosive = Instantiate(ExplosivePrefab) as GameObject;
		explosive.GetComponent<ExplosiveScript>().ExplosiveType = CurrentExplosiveType;
		explosive.transform.position = ExplosiveCursor.transform.position;
		explosive.transform.parent = ExplosiveCursor.transform.parent;
		
		// The enum starts at 1 and the prices at index 0: DYNAMITE_1STICK costs EXPLOSIVE_COST[0]
		// = 100, so 1000 becomes 900.
		Cash -= Constants.EXPLOSIVE_COST[(int)CurrentExplosiveType-1];
		ExplosivePlaceStorage.ExplosivePositions.Add(explosive.transform.position);
		
		// Detaching the cursor from the block means a later release places nothing until the
		// cursor is on a block again.
		ExplosiveCursor.transform.parent = transform.parent;
	}
	
	public bool isSufficientCash(){
		return Cash >= Constants.EXPLOSIVE_COST[(int)CurrentExplosiveType-1];
	}
	
	public void ShowInappPanel(){
		GamePanel.SetActive(false);
		InappPanel.SetActive(true);
	}
	
	public void PressDetonator(){
		// This guard lets the detonator act only once per round.
		if(IsGameOver){
			return;
		}
		
		IsGameOver = true;
		Delegate.DetonatorPressed();
		StartCoroutine(showResult());
	}
	
	IEnumerator showResult(){
		yield return new WaitForSeconds(3.0f);
		
		if(IsContractComplete){
			// Contract 1 of WOODBRIDGE gives the key CONTRACT1OFTOWN1.
			PlayerPrefs.SetInt("CONTRACT"+UIController.Instance.CurrentContract+"OFTOWN"+(int)UIController.Instance.CurrentTown, 1);
			SoundManager.Instance.PlayLevelCompleteSound();
		}
		else{
			SoundManager.Instance.PlayLevelFailSound();
		}
	}
}
