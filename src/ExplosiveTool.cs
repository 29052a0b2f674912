/*
 * On a mouse press whose ray hits this tool's own collider, it makes its type the one GameManager
 * places and shows its name.
 */
using UnityEngine;

public class ExplosiveTool : MonoBehaviour {
	
	public ExplosiveScript.EXPLOSIVES_TYPE ExplosiveType;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject)
			{
				GameManager.CurrentExplosiveType = ExplosiveType;
				ToolsManager.Instance.ExplosiveText.text = name;
			}
		}
	}
}
