/*
 * Expands or collapses an upgrade list item when it is tapped rather than dragged. The press
 * stores the pointer position, and the release compares against it. On a tap, the item flips its
 * state, resizes its collider, shows or hides the panel, and reports its id and new state to
 * Upgrades.
 */
using UnityEngine;

[System.Serializable]
public class OpenUpgradeItem : MonoBehaviour
{
	public Upgrades upgrades;
	public int id = 0;
	public bool opened = false;
	public GameObject openedPanel;
	public Vector3 mouseDownPos = Vector3.zero;
	public BoxCollider2D col;

	public void Start() {
		if (collider2D)
			col = (BoxCollider2D)collider2D;
	}

	public void OnMouseDown() {
		mouseDownPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
	}

	public void OnMouseUp() {
		float mag = Vector3.Distance (Camera.main.ScreenToViewportPoint (Input.mousePosition), mouseDownPos);

		// Viewport units span 0 to 1, so a pointer that moves more than 2% of the screen is
		// ignored.
		if( mag <= 0.02f ) {
			OpenClose ();

			upgrades.OpenItem(id, opened);
		}
	}

	public void OpenClose(){
		opened = !opened;
		
		if (opened) {
			col.size = new Vector2(col.size.x, 3.743438f);
			col.center = new Vector2(col.center.x, -0.923368f);
		} else {
			col.size = new Vector2(col.size.x, 1.916172f);
			col.center = new Vector2(col.center.x, -0.009744391f);
		}

		openedPanel.SetActive(opened);
	}
}
