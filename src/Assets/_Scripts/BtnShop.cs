/*
 * Opens the shop when released. It turns the manager's filter on, logs the shop screen and slides
 * the shop to local y 0. It then resets the drag area's position and refreshes the shop items.
 */
using UnityEngine;

public class BtnShop : MonoBehaviour {
	
	
	public bool 		isFromUpgrades;
	public Shop 		shop;
	
	public Vector3 		initialSize;
	
	public AudioClip 	btnSound;
	
	// Use this for initialization
	public void Start () 
	{
		if(!isFromUpgrades)
		{
			// For buttons outside upgrades, screens wider than a 0.74 ratio get a fixed smaller
			// resting scale; 1024x768 gives 1.33 and qualifies.
			float aspect = Screen.width*1.0f/Screen.height*1.0f;
			if(aspect > 0.74f)
			{
				transform.localScale = Vector3.one*0.8749138f;
				initialSize = transform.localScale;
			}
			else
				initialSize = transform.localScale;
		}
		else
			initialSize = transform.localScale;
	}
	
	public void OnMouseDown () 
	{
		// This button grows to 1.5 times its size when pressed instead of shrinking.
		transform.localScale = initialSize*1.5f;
	}
	
	public void OnMouseUpAsButton () 
	{
		if(btnSound)
			AudioSource.PlayClipAtPoint(	btnSound, Vector3.zero, 0.5f);
		
			GameObject.FindGameObjectWithTag("Manager").SendMessage("FilterOn", true);
			GameObject.FindGameObjectWithTag("Manager").SendMessage("GALogScreen", "Shop Screen");
			
		transform.localScale = initialSize;
		
		// With no oncomplete target, iTween calls CanDrag on the shop object after the slide.
		iTween.MoveTo(shop.gameObject, iTween.Hash(
		"y", 			0, 
		"time",			0.5f, 
		"easetype", 	"easeOutQuad",
		"islocal",		true,
		"oncomplete",	"CanDrag"
		));
		
		shop.clickAndDrag.gameObject.transform.localPosition = new Vector3(0,-1.98f,-5);
	
		shop.UpdateItens();
	}
	
	public void OnMouseExit () {
		transform.localScale = initialSize;
	}
 
}
