using UnityEngine;

/// <summary>
/// When the mouse is released over its collider, the button plays its sound and calls methodName on its Target
/// </summary>
public class ButtonScript : MonoBehaviour {
	
	public GameObject Target;
	public string methodName;
	public AudioClip buttonSoundEffect;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject)
			{
				SoundManager.Instance.PlayButtonEffect(buttonSoundEffect);
				Target.SendMessage(methodName);
			}
		}
	}
}
