/*
 * Moves the object so its x or y sits on a screen edge or centre, plus an offset in world units.
 * Start schedules Align 0.01 seconds later. Align picks a pixel coordinate from pos and converts
 * it to world space through cam if one is assigned, otherwise through Camera.main. isLocal only
 * matters for the vertical modes, where it writes localPosition instead of position.
 */
using UnityEngine;

[System.Serializable]
public class AlignObject : MonoBehaviour
{
	public Camera cam;
	public float offset;
	public POS pos;
	public bool isLocal;

	/// <summary>
	/// Every mode gets this default offset of 0.5.
	/// </summary>
	public AlignObject()
	{
		offset = 0.5f;
	}

	public virtual void Start()
	{
		Invoke("Align", 0.01f);
	}

	public virtual void Align()
	{
		int x = 0;
		int y = 0;

		// Horizontal modes set only x and vertical modes only y, so the other stays 0; for
		// example, CENTER_X on a 1080-pixel-wide screen gives x = 540.
		if (pos == POS.LEFT)
				x = 0;
		else if (pos == POS.RIGHT)
				x = Screen.width;
		else if (pos == POS.CENTER_X)
				x = (int)(Screen.width / 2.0f);
		else if (pos == POS.TOP)
				y = Screen.height;
		else if (pos == POS.BOTTOM)
				y = 0;
		else if (pos == POS.CENTER_Y)
				y = (int)(Screen.height / 2.0f);


		switch (pos) {
		case POS.LEFT:
		case POS.RIGHT:
		case POS.CENTER_X:
			if (cam)
			{
				Vector3 pos = transform.position;
				pos.x = cam.ScreenToWorldPoint(new Vector2(x,0)).x + offset;
				transform.position = pos;
				break;
			}

			Vector3 position = transform.position;
			position.x = Camera.main.ScreenToWorldPoint(new Vector2(x,0)).x + offset;
			transform.position = position;

			break;
		case POS.TOP:
		case POS.BOTTOM:
		case POS.CENTER_Y:
			// The first else pairs with if (isLocal), and the second with if (cam).
			if (cam)
			if (isLocal) {
				float y1 = cam.ScreenToWorldPoint(new Vector2(0,y)).y + offset;
				Vector3 pos = transform.localPosition;
				pos.y = y1;
				transform.localPosition = pos;

			} 
				else {
				float y1 = cam.ScreenToWorldPoint(new Vector2(0,y)).y + offset;
				Vector3 pos = transform.position;
				pos.y = y1;
				transform.position = pos;

			}
			else
				if (isLocal) {
				float y1 = Camera.main.ScreenToWorldPoint(new Vector2(0,y)).y + offset;
				Vector3 pos = transform.localPosition;
				pos.y = y1;
				transform.localPosition = pos;

			} 
				else {
				float y1 = Camera.main.ScreenToWorldPoint(new Vector2(0,y)).y + offset;
				Vector3 pos = transform.position;
				pos.y = y1;
				transform.position = pos;

			}
			break;
		}

	}
}
