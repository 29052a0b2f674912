/*
 * Keeps one UIController across scene loads: the first Awake registers and keeps it, and later
 * copies destroy themselves. It carries the chosen town and contract into the next scene.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	
	public static UIController Instance;
	
	public Constants.TOWNS CurrentTown = Constants.TOWNS.WOODBRIDGE;
	public int CurrentContract = 1;
	
	void Awake(){
		if(Instance!=null){
			Destroy(gameObject);
			return;
		}
		
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start () {
		SoundManager.Instance.PlayMainMenuMusic();
	}
	
	public void LoadMainMenuScene(){
		SoundManager.Instance.PlayMainMenuMusic();
		Application.LoadLevel("MainMenu");
	}
	
	public void LoadContractScene(){
		Application.LoadLevel("Contracts");
	}
}
