/*
 * Registers a town object in TownManager and sizes its contract list. It also decides whether
 * Bricktown, Girderville or Metropolis is unlocked. A town counts as unlocked if its PlayerPrefs
 * flag is already set or the previous town's contracts are all complete. Otherwise it is drawn at
 * half alpha with its collider off. Update enlarges the town under the pointer, and releasing the
 * mouse over it opens its contract scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class TownScript : MonoBehaviour {
	
	public Constants.TOWNS TownName;
	public List<GameObject> Contracts;
	
	
	void Awake () {
		// Needs TownManager's Awake to have run first, since it writes through the instance into
		// slot TownName-1.
		TownManager.Instance.Towns[(int)TownName-1] = gameObject;
		Contracts = new List<GameObject>();
		// One null slot per contract; the count comes from TOTAL_CONTRACTS at the same town index.
		for(int i=0;i<(Constants.TOTAL_CONTRACTS[(int)TownName-1]);i++){
			Contracts.Add(null);
		}
		
		
		
		
		// Each of the three blocks acts only for its own town. Other towns are never dimmed or
		// locked here.
		if(PlayerPrefs.GetInt(TownName.ToString()+"Unlocked") != 1)
		{
			if(TownName==Constants.TOWNS.BRICKTOWN)
			{	
				// Unlocking is saved once, so later loads skip the contract check.
				if(IsLevel1AllContractCompleted()){
					GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1.0f);
					PlayerPrefs.SetInt(TownName.ToString()+"Unlocked", 1);
				}
				else
				{
					
					GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.5f);
					// With the collider off, raycasts miss the town, so isTouched never reports it
					// and it cannot be chosen.
					collider.enabled = false;
				}
			}
		}
		
		if(PlayerPrefs.GetInt(TownName.ToString()+"Unlocked") != 1)
		{
			if(TownName==Constants.TOWNS.GIRDERVILLE)
			{	
				if(IsLevel2AllContractCompleted()){
					GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1.0f);
					PlayerPrefs.SetInt(TownName.ToString()+"Unlocked", 1);
				}
				else
				{
					GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.5f);
					
					collider.enabled = false;
				}
			}
		}
		
		if(PlayerPrefs.GetInt(TownName.ToString()+"Unlocked") != 1)
		{
			if(TownName==Constants.TOWNS.METROPOLIS)
			{	
				if(IsLevel3AllContractCompleted()){
					GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1.0f);
					PlayerPrefs.SetInt(TownName.ToString()+"Unlocked", 1);
				}
				else
				{
					GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.5f);
					
					collider.enabled = false;
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Keys run CONTRACT1OFTOWN1 to CONTRACT5OFTOWN1. A missing key reads 0, which counts as not
	/// done.
	/// </summary>
	private bool IsLevel1AllContractCompleted(){
		for(int i=1;i<=5;i++){
			if(PlayerPrefs.GetInt("CONTRACT"+i+"OFTOWN1",0) != 1){
				return false;
			}
		}
		return true;
	}
	
	private bool IsLevel2AllContractCompleted(){
		
		// Towns 2 and 3 are checked over ten contracts each.
		for(int i=1;i<=10;i++){
			if(PlayerPrefs.GetInt("CONTRACT"+i+"OFTOWN2",0) != 1){
				return false;
			}
		}
		return true;
	}
	
	private bool IsLevel3AllContractCompleted(){
		
		for(int i=1;i<=10;i++){
			if(PlayerPrefs.GetInt("CONTRACT"+i+"OFTOWN3" ,0) != 1){
				return false;
			}
		}
		return true;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Hovering or holding scales the town to 1.15. Releasing over it sets the current town and
		// plays the default button sound. It then loads the contract scene.
		if(isTouched()){
			
			transform.localScale = new Vector3(1.15f,1.15f,1.0f);
			if(Input.GetMouseButtonUp(0)){
				UIController.Instance.CurrentTown = TownName;
				SoundManager.Instance.PlayButtonEffect(null);
				UIController.Instance.LoadContractScene();
			}
			
		}
		else{
			transform.localScale = new Vector3(1f,1f,1.0f);
		}
	}
	
	bool isTouched(){
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		
		if (Physics.Raycast(ray, out hit)){
			if(hit.collider!=null){
				// The hit must match this object's tag and exact position, so another town with
				// the same tag does not count.
				if(hit.collider.transform.tag.Equals(gameObject.tag)){
					if(hit.collider.transform.position.Equals(transform.position)){
						return true;
					}
				}
			}
		}
		return false;
	}
}
