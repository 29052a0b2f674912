using UnityEngine;
using System.Collections;

/// <summary>
/// SoundManager will be Initilized by SoundInitializer Class and will not be destroyed when moving to other scenes
/// This Manager is used to Play Sound and Music according to scenes In the whole Application
/// </summary>
public class SoundManager : MonoBehaviour {
	
	/// <summary>
	/// AudioClip for the MainMenu
	/// </summary>
	public AudioClip mainMenuMusic;
	/// <summary>
	/// AudioClip for the brickTown GamePlay 
	/// </summary>
	public AudioClip brickTownGamePlayMusic;
	/// <summary>
	/// AudioClip for the woodvale GamePlay 
	/// </summary>
	public AudioClip woodvaleGamePlayMusic;
	/// <summary>
	/// AudioClip for the girderVille GamePlay 
	/// </summary>
	public AudioClip girderVilleGamePlayMusic;
	/// <summary>
	/// AudioClip for the metropolisTown GamePlay 
	/// </summary>
	public AudioClip metropolisTownGamePlayMusic;
	
	/// <summary>
	/// AudioClip for the level complete.
	/// </summary>
	public AudioClip levelCompleteEffect;
	/// <summary>
	/// AudioClip for the level fail.
	/// </summary>
	public AudioClip levelFailEffect;
	
	/// <summary>
	/// AudioClip for the buttonEffect.
	/// </summary>
	public AudioClip buttonEffect;
	
	/// <summary>
	/// AudioClip for the explosiveTool - DynamiteSingle
	/// </summary>
	public AudioClip dynamiteSingle;
	/// <summary>
	/// AudioClip for the explosiveTool - DynamiteDouble
	/// </summary>
	public AudioClip  dynamiteDouble;
	/// <summary>
	/// AudioClip for the explosiveTool - C4
	/// </summary>
	public AudioClip  c4;
	/// <summary>
	/// AudioClip for the explosiveTool - thermite
	/// </summary>
	public AudioClip  thermite;
	/// <summary>
	/// AudioClip for the explosiveTool - moab
	/// </summary>
	public AudioClip  moab;
	/// <summary>
	/// AudioClip for the explosiveTool - antimatter
	/// </summary>
	public AudioClip  antimatter;
	
	/// <summary>
	/// AudioClip for the bollect falling effect On brick Town level
	/// </summary>
	public AudioClip brickFallingEffect;
	/// <summary>
	/// AudioClip for the bollect falling effect On wood vale level
	/// </summary>
	public AudioClip woodFallingEffect;
	/// <summary>
	/// AudioClip for the bollect falling effect On girder ville level
	/// </summary>
	public AudioClip girderFallingEffect;
	/// <summary>
	/// AudioClip for the bollect falling effect On steel wants level
	/// </summary>
	public AudioClip steelFallingEffect;
	/// <summary>
	/// Bool For Setting Sound Or not
	/// </summary>
	public bool isSoundOn;
	/// <summary>
	/// An Object Of the Sound Manager Class
	/// References And Functions Are Used By This Object
	/// </summary>
	public static SoundManager Instance;
	

	/// <summary>
	/// The collision clip; playFallingEffect sets it and it stays null until then.
	/// </summary>
	AudioClip effect;
	float timeCheck = 0;
	void Awake () {
		Instance = this;

		// Sound defaults to on at first launch and is stored as 1 or 0 under the same key that
		// setSoundPlay writes.
		if(!PlayerPrefs.HasKey("IsSoundOnForDemolitionCrew")){
			PlayerPrefs.SetInt("IsSoundOnForDemolitionCrew", 1);
			
		}
		isSoundOn = PlayerPrefs.GetInt("IsSoundOnForDemolitionCrew") == 1;

		
		// Needs a main camera in the scene where this first wakes.
		transform.position = Camera.main.transform.position;		
		// Survives scene loads; SoundInitializer keeps it from being created twice.
		DontDestroyOnLoad (gameObject);
	}
	
	public void PlayMainMenuMusic(){
		playMusic (mainMenuMusic);
	}
	
	/// <summary>
	/// A town matching none of the branches leaves the current music unchanged.
	/// </summary>
	public void PlayGameMusic(){
		if(UIController.Instance.CurrentTown == Constants.TOWNS.WOODBRIDGE){
			playMusic(woodvaleGamePlayMusic);
			
			
		}
		
		else if(UIController.Instance.CurrentTown == Constants.TOWNS.BRICKTOWN){
			playMusic(brickTownGamePlayMusic);
			
		}
		
		else if(UIController.Instance.CurrentTown == Constants.TOWNS.GIRDERVILLE){
			playMusic(girderVilleGamePlayMusic);
		}
		
		else if(UIController.Instance.CurrentTown == Constants.TOWNS.METROPOLIS){
			playMusic(metropolisTownGamePlayMusic);

		}
		
		
	}
	

	public void stopBackGroundMusic() {
		if (isSoundOn){	
			gameObject.GetComponent<AudioSource> ().Stop ();
		}
	}

	/// <summary>
	/// Does nothing while sound is off.
	/// </summary>
	private void playMusic(AudioClip musicClip) {
		
		if (isSoundOn){
			
			
			
			// If the same clip is already playing it keeps running, so re-entering a scene does
			// not restart the track.
			if((gameObject.GetComponent<AudioSource> ().clip==musicClip) && (gameObject.GetComponent<AudioSource> ().isPlaying ) ){
				return;
			}
			else{
				stopBackGroundMusic();
				gameObject.GetComponent<AudioSource>().clip = musicClip;
				gameObject.GetComponent<AudioSource>().loop =true;
				gameObject.GetComponent<AudioSource>().Play();
			}
			
		}
		
		
	}
	
	///<summary>
	/// Option Fo Enable Or disable sound
	/// Parameter Value can be True Or False
	/// isSoundOn is set to the param Value
	///</summary>

	public void setSoundPlay (bool value) {
		isSoundOn = value;
		if (!isSoundOn) {

			gameObject.GetComponent<AudioSource> ().Stop ();
		} else {
			// Turning sound on always starts the main menu music, whatever the scene.
			PlayMainMenuMusic ();
		}

		PlayerPrefs.SetInt("IsSoundOnForDemolitionCrew", isSoundOn ? 1 : 0);

		}
	
	
	public void PlayLevelCompleteSound(){
		if (isSoundOn){
			// Music is stopped first so that only the result effect is heard.
			gameObject.GetComponent<AudioSource>().Stop();
		}
		
		if (isSoundOn){
			gameObject.GetComponent<AudioSource> ().PlayOneShot (levelCompleteEffect);
			gameObject.GetComponent<AudioSource>().loop =false;
		}

	}
	
	public void PlayLevelFailSound(){
		
		if (isSoundOn){
			gameObject.GetComponent<AudioSource> ().Stop();
		}
		
		if (isSoundOn){
			gameObject.GetComponent<AudioSource> ().PlayOneShot (levelFailEffect);
			gameObject.GetComponent<AudioSource>().loop =false;
		}
	}

	public void PlayButtonEffect(AudioClip effect){
		if(isSoundOn){
			// A null clip, as TownScript passes, falls back to the default button effect.
			if(!effect){
				effect = buttonEffect;
			}
			
			gameObject.GetComponent<AudioSource>().PlayOneShot(effect);
		}
	}

	/// <summary>
	/// Explosive types not listed here play nothing.
	/// </summary>
	public void PlayExplosionSoundEffectFor(ExplosiveScript.EXPLOSIVES_TYPE explosiveType){
		if(isSoundOn){	
			if(explosiveType == ExplosiveScript.EXPLOSIVES_TYPE.DYNAMITE_1STICK){
				gameObject.GetComponent<AudioSource>().PlayOneShot(dynamiteSingle);				
			}
			else if(explosiveType == ExplosiveScript.EXPLOSIVES_TYPE.DYNAMITE_5STICK){
				gameObject.GetComponent<AudioSource>().PlayOneShot(dynamiteDouble);				
			}
			else if(explosiveType == ExplosiveScript.EXPLOSIVES_TYPE.C4_CHARGE){
				gameObject.GetComponent<AudioSource>().PlayOneShot(c4);				
			}
			else if(explosiveType == ExplosiveScript.EXPLOSIVES_TYPE.MOAB){
				gameObject.GetComponent<AudioSource>().PlayOneShot(moab);				
			}
			else if(explosiveType == ExplosiveScript.EXPLOSIVES_TYPE.THERMITE_CHARGE){
				gameObject.GetComponent<AudioSource>().PlayOneShot(thermite);				
			}
			else if(explosiveType == ExplosiveScript.EXPLOSIVES_TYPE.ANTI_MATER_CHARGE){
				gameObject.GetComponent<AudioSource>().PlayOneShot(antimatter);				
			}
			
		}
	}
	
	/// <summary>
	/// Only chooses the collision clip for the current town, defaulting to wood, and plays nothing
	/// itself; while sound is off the clip is left as it was.
	/// </summary>
	public void playFallingEffect(){
		if(isSoundOn){	
			effect = woodFallingEffect;
			
			if(UIController.Instance.CurrentTown == Constants.TOWNS.WOODBRIDGE){
				effect = woodFallingEffect;	
			}
			
			else if(UIController.Instance.CurrentTown == Constants.TOWNS.BRICKTOWN){
				effect = brickFallingEffect;		
			}
			
			else if(UIController.Instance.CurrentTown == Constants.TOWNS.GIRDERVILLE){
				effect = girderFallingEffect;	
			}
			
			else if(UIController.Instance.CurrentTown == Constants.TOWNS.METROPOLIS){
				effect = steelFallingEffect;
			}
			
			
			
		}

		
	}
	
	
	public void PlayCollisionSound(){
		// Plays only when more than 0.15 s has passed since the last call, and timeCheck updates
		// even on skipped calls. For example, calls at 1.0, 1.1 and 1.2 play only at 1.0, because
		// each later gap is 0.1.
		if(isSoundOn && Time.time - timeCheck > 0.15f){
			
			
			gameObject.GetComponent<AudioSource>().PlayOneShot(effect);
		}
		
		timeCheck = Time.time;
	}
	
	 
	/// <summary>
	/// Waits one clip length and then starts itself again, so it never ends on its own; it plays no
	/// sound.
	/// </summary>
	IEnumerator playShot(AudioClip effect){
		yield return new WaitForSeconds(effect.length);
		
		StartCoroutine(playShot(effect));
	}

}
