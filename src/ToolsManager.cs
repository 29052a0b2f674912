/*
 * Controls the explosive toolbox. Clicking the "Toolbox" collider toggles it. A click that hits
 * anything other than an ExplosiveTool, or hits nothing, closes it. Opening or closing shows or
 * hides every tool, its collider and the label, and switches tutorial hints. isToolBoxOpened
 * becomes true on the first close after Start. MovableExplosive reads it to show the tap-on-screen
 * hint.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolsManager : MonoBehaviour {

	public static ToolsManager Instance;
	public List<GameObject> ToolsList;
	
	public GameObject ToolBox;
	/// <summary>
	/// When true, MovableExplosive stops moving the placement preview.
	/// </summary>
	public bool IsToolBoxActive;
	public tk2dTextMesh ExplosiveText;
	private int nameHasCode;
	public bool isToolBoxOpened;
	/// <summary>
	/// Stays true only during Start's initial hide, so that hide does not count as the player
	/// closing the box.
	/// </summary>
	bool isFirstTime = true;
	
	#region Mono API
	private void Awake()
	{
		Instance = this;
	}
	
	private void Start()
	{
		// Towns start at 1, so town n uses font index n-1.
		ExplosiveText.font = GameManager.Instance.TownFonts[(int)UIController.Instance.CurrentTown-1];
		IsToolBoxActive = false;
		showToolBox(IsToolBoxActive);
		isFirstTime = false;
		ExplosiveText.text = "";
	}
	
	private void Update()
	{
		
		if (Input.GetMouseButtonDown(0))
		{
			//Get the location of the Mouse
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			//Handle Ray Hit events
			if (Physics.Raycast(ray, out hit))
			{
				
				// Clicks on the Toolbox object toggle it. Clicks on a tool leave it open so a tool
				// can be picked.
				if(hit.collider!=null && hit.collider.name.Equals("Toolbox"))
				{
					toggleToolBoxVisibility();
				}
				else
				{
					if(hit.collider.gameObject.GetComponent<ExplosiveTool>()==null){
						IsToolBoxActive = false;
						showToolBox(IsToolBoxActive);
					}
				}
				
			}
			else{
				IsToolBoxActive = false;
				showToolBox(IsToolBoxActive);
			}
		}
	
	}
	#endregion Mono API
	
	public void toggleToolBoxVisibility(){
		
		IsToolBoxActive = (!IsToolBoxActive);
		showToolBox(IsToolBoxActive);
	}
	
	private void showToolBox(bool visibility){
		if(visibility){
			Tutorial.instance.SetTapOnToolboxDisable();
			Tutorial.instance.SetSelectExplosiveEnable();
		}
		else
		{
			Tutorial.instance.SetSelectExplosiveDisable();
			if(!isFirstTime){
				// Set on every close after Start and never reset here.
				isToolBoxOpened = true;
			}
		}
		foreach(GameObject tool in ToolsList){
			// Colliders are switched with the tools so hidden tools cannot be hit by raycasts.
			tool.collider.enabled = visibility;
			tool.SetActive(visibility);
		}
		
		
		
		ToolBox.SetActive(visibility);
		ExplosiveText.gameObject.SetActive(visibility);
		
	}
	
	
}
