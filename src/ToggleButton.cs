using UnityEngine;

/// <summary>
/// This script is used to create ToggleButton Like Sound button and Music Button
/// It Has 2 state On And Off and when it change its Sprite , it calls the appropriate SendMessage On the Target don
/// This calls the method of its Target with the Corresponding Responses 
/// </summary>
public class ToggleButton : MonoBehaviour {
	
	/// <summary>
	/// Sprite when button is On.
	/// </summary>
	public Sprite onSprite;
	
	/// <summary>
	/// Sprite when button is Off.
	/// </summary>
	public Sprite offSprite;
	
	/// <summary>
	/// Receiver of the message.
	/// </summary>
	public GameObject Target;
	
	/// <summary>
	/// Name of the Callback method.
	/// </summary>
	public string methodName;
	
	/// <summary>
	/// The button sound effect.
	/// </summary>
	public AudioClip buttonSoundEffect;
	
	/// <summary>
	/// State of the toggle button.
	/// </summary>
	public bool State;
	
	
	void Awake () 
	{
		// A missing sprite falls back to the current one; with both missing, toggling shows no
		// visible change.
		if (!offSprite) 
		{
			offSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
		}
		
		if (!onSprite) 
		{
			onSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
		}
		
		if (!Target) 
		{
			// Needs UIController.Instance to be set before this Awake when no target is assigned.
			Target = UIController.Instance.gameObject;
		}
		
		// Awake only shows the state; SetState both shows it and notifies the target.
		if (State)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = onSprite;
		}
		else
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = offSprite;
		}
	}
	
	void Update () 
	{
		// Toggles on press, not on release.
		if (Input.GetMouseButtonDown(0))
		{
			if(isCollider())
			{
				ToggleState();
			}
		}
	
	}
	
	/// <summary>
	/// A hit counts only when the collider has this button's tag and exactly its position, so
	/// buttons sharing a tag are told apart by position.
	/// </summary>
	private bool isCollider(){
		
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		//Check if Any Collider is hit with the ray
		if (Physics.Raycast(ray, out hit)){
			
			//Make sure that it is not null
			if(hit.collider!=null){
				
				//Check if the object has the same tag as the
				//current button. 
				//If it is yes then only accept the touch
				if(hit.collider.transform.tag.Equals(gameObject.tag)){
					if(hit.collider.transform.position.Equals(transform.position)){
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Callback method for outside manipulation of the toggle button
	/// </summary>
	/// <param name='btnState'>
	/// Set of the toggle button
	/// Two states, which means On and Off
	/// </param>
	public void SetState(bool btnState)
	{
		State = btnState;
		
		if (State) 
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = onSprite;
		}
		else 
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = offSprite;
		}
		
		// Passes State as the single argument, and a target without the method is ignored. An
		// empty methodName sends nothing.
		if (Target != null && methodName.Length > 0) 
		{
			Target.SendMessage(methodName, State, SendMessageOptions.DontRequireReceiver);
		}
	}
	

	private void ToggleState()
	{
		SetState(!State);
		SoundManager.Instance.PlayButtonEffect(buttonSoundEffect);
	}
}
