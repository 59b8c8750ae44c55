/*
 * A vertical drag scroller. While the pointer is held it follows the pointer, and after release it
 * glides on a decaying momentum. A release within 0.2 s of the press starts a flick. Each frame
 * the position is clamped between `initialY` and `maxNegativeY`, and the optional bar is placed
 * proportionally between `minYBar` and `maxYBar`.
 */
using UnityEngine;

public class ClickAndDrag : MonoBehaviour
{
	public bool isShop;

	public Camera cam;

	private bool mouseDown;
	private float offsetY;
	private Vector3 initialPos;

	public float maxNegativeY = -5f;

	private float initialY;

	private Vector3 momentum;
	
	private float timeMouseDown, timeMouseUp;
	public bool canDrag;

	public GameObject bar;
	public float minYBar = 0.71f;
	public float maxYBar = -5.69f;

	public bool touchingScrollBar;

	private Vector3 currentPos, lastPos;

	private static void SetLocalY(Transform target, float y)
	{
		Vector3 pos = target.localPosition;
		pos.y = y;
		target.localPosition = pos;
	}

	void Start()
	{
		if (bar) minYBar = bar.transform.localPosition.y;

		initialY = transform.localPosition.y;
		
		if (cam == null)
			cam = Camera.main;

		// The checks pick scroll limits by screen width over height, e.g. 1080x1920 gives 0.5625
		// and takes the first branch. Aspects of 0.76 or more keep the inspector values.
		float aspect = Screen.width*1f/Screen.height*1f;
		if (isShop)
			return;
		else{
			if (aspect < 0.565f)
			{
				maxYBar = -10.84f;
				maxNegativeY = 2.81f;
			}else if (aspect < 0.63f)
			{
				maxYBar = -9.7f;
				maxNegativeY = 4.07f;
			}else if (aspect < 0.68f)
			{
				maxYBar = -9.07f;
				maxNegativeY = 4.7f;
			}else if (aspect < 0.76f)
			{
				maxYBar = -7.96f;
				maxNegativeY = 5.8f;
			}
		}
	}

	public void Reset ()
	{
		mouseDown = false;
		SetLocalY(transform, initialY);
		if (bar) SetLocalY(bar.transform, minYBar);
	}
	
	public void OnMouseDown()
	{
		if (canDrag)
		{
			Vector3 objectPointInScreen = cam.ScreenToWorldPoint(Input.mousePosition);
			mouseDown = true;
			// This keeps the grabbed point under the pointer while dragging.
			offsetY = transform.localPosition.y - objectPointInScreen.y;
			momentum = Vector3.zero;

			timeMouseDown = Time.time;
			
			initialPos = objectPointInScreen;

			// Presses on the rightmost 5% of the screen act as scroll-bar drags.
			if (Camera.main.ScreenToViewportPoint(Input.mousePosition).x >= 0.95f)
				touchingScrollBar = true;
			else
				touchingScrollBar = false;
		}
	}

	public void Update()
	{
		if (cam != null) // Only if you asigned it or the main camera is tagged
		{
			if (canDrag)
			{
				lastPos = currentPos;
				currentPos = cam.ScreenToWorldPoint(Input.mousePosition);
				float moveDist = lastPos.y - currentPos.y;

				if (mouseDown)
				{
					if (touchingScrollBar)
					{
						// In scroll-bar mode the content moves by each frame's pointer delta,
						// opposite to the pointer.
						SetLocalY(transform, transform.localPosition.y + moveDist);
					}else{
						SetLocalY(transform, currentPos.y + offsetY);
					}
				}else{
					// Momentum loses a tenth each frame: 1 becomes 0.9, then 0.81.
					Vector3 diff = momentum / 10;
					momentum -= diff;
					
					if (touchingScrollBar)
					{
						SetLocalY(transform, transform.localPosition.y + momentum.y);
					}else{
						SetLocalY(transform, transform.localPosition.y - momentum.y);
					}
				}
				
				if (Input.GetMouseButtonUp(0))
				{
					mouseDown = false;
					timeMouseUp = Time.time;
					// A slower release leaves momentum at the zero set on press.
					if (timeMouseUp - timeMouseDown < 0.2f)
					{
						// For example, a press at y 0 and a release at y 2 give momentum.y -0.4,
						// which keeps the content moving upward.
						momentum = (initialPos - cam.ScreenToWorldPoint(Input.mousePosition))*0.2f;
					}
				}

				SetLocalY(transform, Mathf.Clamp(transform.localPosition.y, initialY, maxNegativeY));
			}

			if (bar)
			{
				// The value is 0 at `initialY` and 1 at `maxNegativeY`. For example, initialY 0,
				// maxNegativeY 4 and y 1 give 0.25 of the way from minYBar to maxYBar.
				float barPercent = (transform.localPosition.y - initialY) / (maxNegativeY - initialY);
				
				float barHeight = (maxYBar - minYBar)*barPercent + minYBar;
				SetLocalY(bar.transform, barHeight);
			}
		}
	}

	public void CanDrag()
	{
		canDrag = true;
	}

	/// <summary>
	/// Clearing mouseDown stops a held press from resuming pointer-following when dragging is
	/// re-enabled.
	/// </summary>
	public void CantDrag()
	{
		canDrag = false;
		mouseDown = false;
	}
}
