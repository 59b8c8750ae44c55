/*
 * Closes the shop when tapped. On release it plays the sound, sends GALogScreen to the Manager,
 * and restores the scale. It then disables dragging on the shop and slides the shop to local y -14
 * over 0.5 seconds. The shop's clickAndDrag object is moved to y -1.98 over 0.1 seconds. Finally
 * it turns the Manager's filter off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BtnBackShop : MonoBehaviour
{
    public Shop shop;
    public float initialSize;
    public AudioClip btnSound;
    
    public BtnBackShop()
    {
        initialSize = 1;
    }

    public virtual void Start()
    {
        // The scale is only read from x and reapplied uniformly.
        initialSize = transform.localScale.x;
    }

    public virtual void OnMouseDown()
    {
        transform.localScale = Vector3.one * initialSize * 0.9f;        

    }

    public virtual void OnMouseUpAsButton()
    {
        if (btnSound)
            AudioSource.PlayClipAtPoint(btnSound, Vector3.zero, 0.5f);

        GameObject.FindGameObjectWithTag("Manager").SendMessage("GALogScreen", "Initial Screen");
        transform.localScale = Vector3.one * initialSize;

        // Dragging is disabled before the slide-out tweens start.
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

        if (GameObject.FindGameObjectWithTag("Manager"))
            GameObject.FindGameObjectWithTag("Manager").SendMessage("FilterOn", false);

    }

    public virtual void OnMouseExit()
    {
        transform.localScale = Vector3.one * initialSize;
    }
}
