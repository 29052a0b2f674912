/*
 * Keeps one town registry across scene loads. Any later copy destroys itself in Awake. Towns
 * starts with four empty slots that TownScript fills by town number.
 */
using UnityEngine;
using System.Collections.Generic;

public class TownManager : MonoBehaviour {

	private static TownManager instance;
	
	public List<GameObject> Towns;
	public SpriteRenderer TitleImage;
	public Sprite[] TitleImagesList;
	

	public static TownManager Instance{
		get{	return instance;}
	}
	
	private void initializeInstance(){
		// Four null slots so TownScript can assign by index without adding.
		Towns = new List<GameObject>(4);
		for(int i=0;i<4;i++){
			Towns.Add(null);
		}
		
	}
	
	void Awake(){
		// A copy from a reloaded scene is removed, keeping the first registry and its list.
		if(instance!=null){
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		
		DontDestroyOnLoad(instance);
		
		initializeInstance();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	
	
	// Update is called once per frame
	void Update () {
	}
	
	

}
