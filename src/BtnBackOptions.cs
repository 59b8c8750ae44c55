/*
 * A press-and-release button that slides an options panel down out of view by tweening its local y
 * to -14 over 0.5 seconds. On press it shrinks to 90% of its starting scale, and on release or
 * exit it goes back to that scale. On release it can tell the Manager-tagged object to turn its
 * filter off. If isResetData is set it deletes all PlayerPrefs and reloads the current level;
 * otherwise it sends GALogScreen. HidePanel does the same slide with purchaseSound, but changes no
 * scale and sends no messages.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BtnBackOptions : MonoBehaviour
{
    Game game;
    public GameObject optionsPanel;
    public float initialSize;
    public bool isResetData;
    public AudioClip btnSound;
    public bool canRemoveFilter;

    public AudioClip purchaseSound;
    
    public BtnBackOptions()
    {
        // Start replaces this with the object's x scale, and that one value is applied to all
        // three axes.
        initialSize = 1;
    }

    public virtual void Start()
    {
        initialSize = transform.localScale.x;
        // Needs an object tagged "Game" that carries a Game component; the field is read only in
        // the reset branch below.
        game = (Game)(GameObject.FindGameObjectWithTag("Game").GetComponent("Game"));
    }

    public virtual void OnMouseDown()
    {
        // For example, an initialSize of 2 gives a pressed scale of 1.8 on every axis.
        transform.localScale = Vector3.one * initialSize * 0.9f;
    }

    public virtual void OnMouseUpAsButton()
    {

        if (btnSound)
            AudioSource.PlayClipAtPoint(btnSound, Vector3.zero,0.5f);

        transform.localScale = Vector3.one * initialSize;

        iTween.MoveTo(optionsPanel.gameObject, new Hashtable {
			{ "y", -14.0f },
			{ "time", 0.5f },
			{ "easetype", "easeInQuad" },
			{ "islocal", true }
		});

        // The nested ifs send the message only when canRemoveFilter is set and a Manager-tagged
        // object exists.
        if (canRemoveFilter)
        if (GameObject.FindGameObjectWithTag("Manager"))
            GameObject.FindGameObjectWithTag("Manager").SendMessage("FilterOn", false);

        if (isResetData)
        {

            game.manager.GALogEvent("Button Clicked", "Rate Game YES", string.Empty, 0);

            if (GameObject.FindGameObjectWithTag("Manager"))
                GameObject.FindGameObjectWithTag("Manager").audio.Play();


            // Wiping every saved preference and then reloading the same level restarts the scene
            // from its default state.
            PlayerPrefs.DeleteAll();
            Application.LoadLevel(Application.loadedLevel);
        }
        else
            GameObject.FindGameObjectWithTag("Manager").SendMessage("GALogScreen", "Initial Screen");

    }

    public virtual void OnMouseExit()
    {
        transform.localScale = Vector3.one * initialSize;
    }

    public virtual void HidePanel()
    {
        if (purchaseSound)
            AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, 0.5f);

        iTween.MoveTo(optionsPanel.gameObject, new Hashtable {
			{ "y", -14.0f },
			{ "time", 0.5f },
			{ "easetype", "easeInQuad" },
			{ "islocal", true }
		});

    }

}
