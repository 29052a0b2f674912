/*
 * Drives the in-app purchase panel. On Start and on each enable it copies the current game
 * background sprites onto its own three layers. It also hides the tutorial while shown. Buttons
 * either return to the game panel or pass a fixed product id to GoogleIAB.
 */
using UnityEngine;

public class InappManager : MonoBehaviour {
	public GameObject gameBg;
	public GameObject gameBgGround;
	public GameObject gameBgSky;
	
	// Use this for initialization
	void Start () {
		// Start covers the first showing. OnEnable repeats the copy so the panel matches the
		// current town whenever it is reopened.
		setBgs();
		
	}
	
	void OnEnable(){
		setBgs();
		// Keeps tutorial hints from drawing over the purchase panel.
		GameManager.Instance.tutorial.SetActive(false);
	}
	
	private void setBgs(){
		
		// Only the sprite reference is copied from GameManager's matching object. Positions and
		// other renderer settings stay as set on this panel.
		gameBg.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.gameBg.GetComponent<SpriteRenderer>().sprite;
		
		gameBgGround.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.gameBgGround.GetComponent<SpriteRenderer>().sprite;
		gameBgSky.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.gameBgSky.GetComponent<SpriteRenderer>().sprite;
		
	}
	
	public void GoBack(){
		GameManager.Instance.InappPanel.SetActive(false);
		GameManager.Instance.GamePanel.SetActive(true);
	}
	
	public void Purchase10000(){
		print("10000 Clicked");
		GoogleIAB.purchaseProduct("10000_buy_money");
	}
	
	public void Purchase25000(){
		print("25000 Clicked");
		GoogleIAB.purchaseProduct("25000_buy_money");
	}
	
	public void Purchase50000(){
		print("50000 Clicked");
		GoogleIAB.purchaseProduct("50000_buy_money");
	}
}
