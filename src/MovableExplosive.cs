/*
 * Runs the explosive placement preview and the tutorial hints tied to placement. Each physics step
 * it also chooses which hint shows, based on whether any explosive positions are stored. While the
 * pointer is held and the toolbox is closed, the preview follows the pointer with an offset. It
 * snaps onto a block the current explosive can destroy, provided cash suffices, and fades or hides
 * otherwise. The colour is built up in explosiveColor during the step and written to the sprite
 * once at the end.
 */
using UnityEngine;

public class MovableExplosive : MonoBehaviour {

	/// <summary>
	/// Working copy of the sprite colour: branches only change its alpha, and it is applied at the
	/// end of FixedUpdate.
	/// </summary>
	Color explosiveColor;
	
	bool isMousePressed;
	Vector3 posOffset;
	
	// Use this for initialization
	void Start () {
		explosiveColor = GetComponent<SpriteRenderer>().color;
		
		// Starts detached and at 0.3 alpha, with its collider off so the placement raycasts cannot
		// hit the preview.
		triggerExit();
		collider.enabled = false;

		isMousePressed = false;
		
		// Shifts the preview 1.5 units up and right of the pointer, so it is not under the finger.
		posOffset = new Vector3(1.5f,1.5f,0);
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		// Once at least one explosive is stored, the hints move on to the detonator. Otherwise the
		// detonator hint is hidden.
		if(ExplosivePlaceStorage.ExplosivePositions.Count>0){
			Tutorial.instance.SetTapOnScreenDisable();
			Tutorial.instance.SetSelectExplosiveDisable();
			Tutorial.instance.SetTapOnToolboxDisable();
			Tutorial.instance.SetPressOnDetonatorEnable();
			
			
			
		}
		else{
			
			Tutorial.instance.SetPressOnDetonatorDisable();
			
			
			// The tap-on-screen hint appears only after the toolbox has been closed at least once
			// after Start.
			if(ToolsManager.Instance.isToolBoxOpened)
			{
				Tutorial.instance.SetTapOnScreenEnable();
				
			}
		}
		
		// With no press, game over, or an open toolbox, the else branch sets alpha 0, which hides
		// the preview.
		if(GameManager.Instance.IsMousePressed && !GameManager.Instance.IsGameOver && !ToolsManager.Instance.IsToolBoxActive){
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos += posOffset;
			pos.z = 0;
			RaycastHit hit;
			
			Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(pos));
			explosiveColor = GetComponent<SpriteRenderer>().color;
			
			// This ray is cast at the unshifted pointer. If the finger itself is over a button,
			// the preview hides even when the offset point lies over a block.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(pos - posOffset)), out hit) &&
			    hit.collider != null && hit.collider.gameObject.GetComponent<ButtonScript>()!=null) {
				
				explosiveColor.a = 0.0f;
			
			}
			else if (Physics.Raycast(ray, out hit)) {
				
				if(hit.collider!=null){
						
					// Snap requires three things: the hit is a block, the current explosive type
					// can destroy its material, and there is enough cash.
					if(hit.collider.gameObject.GetComponent<MaterialScript>()!=null &&
					   ExplosiveScript.canDestroyMaterial(hit.collider.gameObject.GetComponent<MaterialScript>().MaterialType , GameManager.CurrentExplosiveType) && 
					   GameManager.Instance.isSufficientCash()){
	
						
						explosiveColor.a = 0.8f;
						
						
						// Parenting to the block makes the preview move and rotate with it after
						// the blast starts.
						transform.parent = hit.collider.gameObject.transform;
						transform.eulerAngles = hit.collider.transform.eulerAngles;
						
						
						Vector3 materialPos = hit.collider.transform.position;
						
						
										
						
						// dx and dy come from the block centre minus the offset pointer, in world
						// units.
						float dx = materialPos.x- pos.x;
						float dy = materialPos.y - pos.y;
						
						// Example: block at (3,4) and pointer at (0,0) gives length 5.
						float length = Mathf.Sqrt(dx*dx+dy*dy);
						
						// The preview sits on the block's local x axis at length times its own x
						// scale, with local y at 0.
						transform.localPosition = new Vector3(length*transform.localScale.x,0,transform.position.z);
						
						
	
					}
					else if(hit.collider.gameObject.GetComponent<ExplosiveScript>()!=null || hit.collider.gameObject.GetComponent<ButtonScript>()!=null){
						
						
						// Hidden over another explosive or a button, so no preview shows where
						// placement is not offered.
						explosiveColor.a = 0.0f;
					
					}
					else{
						// Any other hit detaches the preview and shows it faint at the shifted
						// pointer position.
						triggerExit();
						transform.localPosition = pos;
							
					}
				}
				else
				{
					triggerExit();
					transform.localPosition = pos;
				
				}
				
				
			}
			else{
				triggerExit();
				transform.localPosition = pos;
				
			}
			
				
			
		}	
		else{
			explosiveColor.a = 0;
		}
		
		GetComponent<SpriteRenderer>().color = explosiveColor;
		// Cancels the parent's x scale so the preview keeps its width. For example, parent x scale
		// 2 gives 0.5 here.
		transform.localScale = new Vector3(1/transform.parent.localScale.x , 1 ,1);
		
	}
	
	/// <summary>
	/// Returns the preview to GameManager's parent, sets alpha 0.3 at once, and clears rotation
	/// left from a snapped block.
	/// </summary>
	void triggerExit(){
		transform.parent = GameManager.Instance.transform.parent;
		explosiveColor.a = 0.3f;
		GetComponent<SpriteRenderer>().color = explosiveColor;
		transform.eulerAngles = new Vector3(0f,0f,0f);
	}
	
	
	
	
	
}
