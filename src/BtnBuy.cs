/*
 * A shop item button that tells a tap apart from a drag. The press stores the pointer's viewport
 * position, and both Update and release compare the current position against a 0.02 threshold. On
 * a tap, it hands id, the icon's main texture and text to shop.SelectButton, then closes the shop
 * and upgrades panels. It does this at once, or after 1.5 seconds when id is "free".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BtnBuy : MonoBehaviour
{
    public Shop shop;
    public AudioClip btnSound;
    public string id;
	public Vector3 initialSize;
	public Vector3 mouseDownPos;
	public bool mouseDown;
	private float dist;
	public GameObject icon;
    public string text;

	public BtnBuy()
	{
		id = string.Empty;
		mouseDownPos = Vector3.zero;
	}

	public virtual void Start()
	{
		// Keeping the full Vector3 preserves a non-uniform scale.
		initialSize = transform.localScale;
	}


	public virtual void OnMouseDown()
	{
		transform.localScale = initialSize * 0.9f;

		mouseDown = true;
		//Distance
		mouseDownPos = Camera.main.ScreenToViewportPoint (Input.mousePosition);
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (btnSound)
			AudioSource.PlayClipAtPoint(btnSound, Vector3.zero,0.5f);

		transform.localScale = initialSize;

		dist = Vector3.Distance(Camera.main.ScreenToViewportPoint (Input.mousePosition), mouseDownPos);
		// Example: press at (0.50, 0.50) and release at (0.51, 0.50) gives 0.01, a tap; release at
		// (0.53, 0.50) gives 0.03, which does nothing.
		if (dist > 0.02f)
		{
		}
		else
		{
			shop.SelectButton(id, icon.renderer.material.mainTexture, text);
		
			if (id != "free")
			{
				CloseShop();
				CloseUpgrades();
			}
			else
			{
				// Invoke looks methods up by name string, so renaming CloseShop or CloseUpgrades
				// silently stops these delayed calls.
				Invoke("CloseShop",1.5f);
				Invoke("CloseUpgrades",1.5f);
			}

		}
    }
	
	public virtual void OnMouseExit()
	{
		transform.localScale = initialSize;
		mouseDown = false;
	}

	public virtual void Update()
	{
		if (mouseDown)
		{
			dist = Vector3.Distance(Camera.main.ScreenToViewportPoint (Input.mousePosition), mouseDownPos);

			if (dist > 0.02f)
			{
				// OnMouseExit clears mouseDown, so each press cancels at most once.
				OnMouseExit();
				dist = 0;
			}
		}
	}
	
	public virtual void CloseShop()
	{
		shop.CantDrag();
		
		iTween.MoveTo(shop.gameObject, new Hashtable {
			{ "y", -14.0f },
			{ "time", 0.5f },
			{ "easetype", "easeInQuad" },
			{ "islocal", true }
		});
		
		
		iTween.MoveTo(shop.clickAndDrag.gameObject, new Hashtable {
			{ "y", -1.98f },
			{ "time", 0.1f },
			{ "easetype", "easeOutQuad" },
			{ "islocal", true }
		});
	}
	
	public virtual void CloseUpgrades()
	{
		shop.upgrades.CantDrag();
		
		iTween.MoveTo(shop.upgrades.gameObject, new Hashtable {
			{ "y", -14.0f },
			{ "time", 0.5f },
			{ "easetype", "easeInQuad" },
			{ "islocal", true }
		});
		
		// The upgrades handle returns to its own resting y, with a slower tween than the shop's
		// handle.
		iTween.MoveTo(shop.upgrades.clickAndDrag.gameObject, new Hashtable {
			{ "y", -3.68862f },
			{ "time", 0.5f },
			{ "easetype", "easeInOutQuad" },
			{ "islocal", true }
		});
	}

}
