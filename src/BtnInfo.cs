/*
 * An info button that toggles infoPanel through OpenClose when tapped. It grows to 1.5 times its
 * size while pressed. It uses the same 0.02 viewport-distance test as the shop buttons: moving
 * farther than that restores the scale and cancels the press.
 */
using UnityEngine;

[System.Serializable]
public class BtnInfo : MonoBehaviour
{
    public InfoPanel infoPanel;
    public Vector3 initialSize;
    public Vector3 mouseDownPos;
    public bool mouseDown;
    private float dist;
    public AudioClip btnSound;

    public BtnInfo()
    {
        // This stays zero until Start copies in the real scale.
        initialSize = Vector3.zero;
        mouseDownPos = Vector3.zero;
    }

    public virtual void Start()
    {
        initialSize = transform.localScale;
    }
	
	public virtual void OnMouseDown()
	{
		// Unlike the other buttons it enlarges, e.g. a scale of (1, 1, 1) becomes (1.5, 1.5, 1.5).
		transform.localScale = initialSize * 1.5f;
		
		mouseDown = true;
		//Distance
		mouseDownPos = Camera.main.ScreenToViewportPoint (Input.mousePosition);
	}

    public virtual void OnMouseUpAsButton()
    {
        transform.localScale = initialSize;

        dist = Vector3.Distance(Camera.main.ScreenToViewportPoint(Input.mousePosition), mouseDownPos);
        if (dist > 0.02f)
        {
        }
        else
        {
            // The click sound plays only on a real tap, not on every release.
            if (btnSound)
                AudioSource.PlayClipAtPoint(btnSound, Vector3.zero, 0.5f);

            infoPanel.OpenClose();
        }

        // Clearing the flag stops Update from polling the pointer after release.
        mouseDown = false;
	}

    public virtual void Update()
	{
		if (mouseDown)
		{
			dist = Vector3.Distance(Camera.main.ScreenToViewportPoint (Input.mousePosition), mouseDownPos);
			
			if (dist > 0.02f)
			{
				OnMouseExit();
				dist = 0;
			}
		}
	}
	
	public virtual void OnMouseExit()
	{
		transform.localScale = initialSize;
		mouseDown = false;
	}
	
}
