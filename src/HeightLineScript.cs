/*
 * Drives a marker that drops on the detonator event and judges the level by its contact with the
 * goal line. On detonation the body becomes dynamic and gets a downward push. Entering a
 * "GoalLine" trigger marks the contract complete and hides the sprite. Leaving it upward revokes
 * completion and shows the sprite again.
 */
using UnityEngine;

public class HeightLineScript : MonoBehaviour {
	
	void OnEnable(){
		// Subscribe and unsubscribe are paired so a disabled marker gets no detonator calls.
		Delegate.onDetonatorPressed += onDetonatorPressed;
	}
	
	void OnDisable(){
		Delegate.onDetonatorPressed -= onDetonatorPressed;
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	
	void onDetonatorPressed(){
		// Only a non-kinematic body is moved by physics, so this must come before AddForce.
		rigidbody.isKinematic = false;
		rigidbody.AddForce (Vector3.down*50);
		
	}
	
	
	
	void OnTriggerEnter(Collider coll){
		
		if(coll.tag.Equals("GoalLine")){
			print("Level Complete");
			GameManager.Instance.IsContractComplete = true;
			GetComponent<SpriteRenderer>().color = new Color(255,255,255,0);
		}
	}
	
	void OnTriggerExit(Collider coll){
		
		
		if(coll.tag.Equals("GoalLine")){
			// Completion is revoked only when the marker ends up above the line, so leaving
			// downward keeps it.
			if(this.transform.position.y > coll.transform.position.y)
			{
				print("Level Fail");
				GameManager.Instance.IsContractComplete = false;
				GetComponent<SpriteRenderer>().color = new Color(255,255,255,1);
			}
		}
	}
	
	
	
	
	

}
