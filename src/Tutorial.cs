/*
 * Shows step-by-step tutorial hints only on the first play of contract 1 in WOODBRIDGE. Other
 * scripts switch each hint object on and off through the static instance.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	
	public GameObject tapOnToolBox;
	public GameObject selectExplosive;
	public GameObject tapOnScreen;
	public GameObject pressDetonator;
	public GameObject putHere;
	
	public static Tutorial instance;
	void OnEnable () {
		
		// Set before the check, so callers still find an instance even when the tutorial then
		// deactivates itself.
		instance = this;
		// Skips when already shown, when the contract is not 1, or when the town is not
		// WOODBRIDGE.
		if(PlayerPrefs.GetInt("Is_Tutorial_Shown",0)==1 || !(UIController.Instance.CurrentContract==1) || !(UIController.Instance.CurrentTown==Constants.TOWNS.WOODBRIDGE))
		{
			gameObject.SetActive(false);
			return;
		}
		
		// Starting state: only the tap-on-toolbox hint is visible.
		SetTapOnToolboxEnable();
		SetSelectExplosiveDisable();
		
		
		
		SetTapOnScreenDisable();
		SetPressOnDetonatorDisable();
		SetPutHereDisable();
		
		
		// The shown flag is saved as soon as the tutorial starts, so it will not appear again even
		// if left unfinished.
		PlayerPrefs.SetInt("Is_Tutorial_Shown",1);
		PlayerPrefs.Save();
	}
	
	public void SetTapOnToolboxEnable(){
		tapOnToolBox.SetActive(true);
	}
	
	public void SetTapOnToolboxDisable(){
		tapOnToolBox.SetActive(false);
	}
	
	public void SetSelectExplosiveEnable(){
		selectExplosive.SetActive(true);
	}
	
	public void SetSelectExplosiveDisable(){
		selectExplosive.SetActive(false);
	}
	
	
	public void SetTapOnScreenEnable(){
		tapOnScreen.SetActive(true);
	}
	
	public void SetTapOnScreenDisable(){
		tapOnScreen.SetActive(false);
	}
	
	
	public void SetPressOnDetonatorEnable(){
		pressDetonator.SetActive(true);
	}
	
	public void SetPressOnDetonatorDisable(){
		pressDetonator.SetActive(false);
	}
	
	public void SetPutHereEnable(){
		putHere.SetActive(true);
	}
	
	public void SetPutHereDisable(){
		putHere.SetActive(false);
	}
	
	
	
}
