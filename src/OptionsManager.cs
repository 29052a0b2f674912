/*
 * Runs the options screen. On Start it fills and hides the credits text and syncs the sound toggle
 * with SoundManager. ShowCredit shows the credits and moves the background to z -3. GoBack first
 * closes open credits and restores z 0; only when credits are closed does it load the main menu.
 */
using UnityEngine;

public class OptionsManager : MonoBehaviour {
	
	public SpriteRenderer BackGround;
	public GameObject SoundButton;
	public tk2dTextMesh CreditText;
	
	/// <summary>
	/// Set in Awake, so the most recently awoken options screen is the one exposed.
	/// </summary>
	private static OptionsManager instance;
	public static OptionsManager Instance{
		get{ return instance;}
	}
	
	void Awake(){
		instance = this;
	}
	
	
	
	// Use this for initialization
	void Start () {
	
		// Fixed credits text, kept hidden until ShowCredit.
		CreditText.text="Produced by – Example Games Inc\n\nVP of Product Development\nAlex Sample\n\nChief Marketing Officer\nJordan Example\n\nChief Operating Officer\nCasey Placeholder\n\nLead Artist\nMorgan Demo\n\nDeveloped by:\nSample Dev Studio";
		
		CreditText.gameObject.SetActive(false);
		
		// SetState also sends the toggle's message to its target, if it has a target and method
		// name.
		SoundButton.GetComponent<ToggleButton>().SetState(SoundManager.Instance.isSoundOn);
	
	}
	
	public void ShowCredit(){
		
		CreditText.gameObject.SetActive(true);
		
		Vector3 pos = BackGround.gameObject.transform.position;
		pos.z = -3;
		BackGround.gameObject.transform.position = pos;
	}
	
	
	public void GoBack(){
		// A first Back press only closes the credits; a second leaves the screen.
		if(CreditText.gameObject.activeSelf){
			CreditText.gameObject.SetActive(false);
			Vector3 pos = BackGround.gameObject.transform.position;
			pos.z = 0;
			BackGround.gameObject.transform.position = pos;
		}
		else{
			UIController.Instance.LoadMainMenuScene();
		}
	}
	
	
}
