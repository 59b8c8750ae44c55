/*
 * A press-and-release button for the upgrades panel: it shrinks to 90% while held and acts on
 * release only if the pointer stayed within 0.02 viewport units of the press point, so dragging
 * the panel doesn't trigger it. Coin and pig buttons select that type on `upgrades` and close the
 * panel, other buttons call `Upgrade` with the type's index and `isPlus`, and the back button
 * notifies the Manager, stops dragging and either shrinks or slides the panel away.
 */
using UnityEngine;

public class BtnUpgrade : MonoBehaviour
{
	public Upgrades upgrades;
	public TYPE funType;
	public bool isPlus = true;

	public bool isBack;

	public float initialSize = 1;
	public Vector3 mouseDownPos = Vector3.zero;
	public bool mouseDown;

	public AudioClip btnSound;

	private float dist;

	void Start()
	{
		if (isBack)
			initialSize = transform.localScale.x;
		else
			initialSize = transform.localScale.x;
	}

	public void OnMouseDown()
	{
		transform.localScale = Vector3.one*initialSize*0.9f;
		mouseDown = true;
		mouseDownPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
	}

	public void OnMouseUpAsButton()
	{
		if(btnSound) AudioSource.PlayClipAtPoint(btnSound, Vector3.zero, 0.5f);

		transform.localScale = Vector3.one*initialSize;
		// Distance is in viewport units (screen fractions), e.g. press at x 0.50 and release at
		// 0.51 gives 0.01, which acts, while 0.53 does not.
		dist = Vector3.Distance(Camera.main.ScreenToViewportPoint(Input.mousePosition), mouseDownPos);
		if (dist <= 0.02f)
		{
			if (!isBack)
			{
				if (funType == TYPE.COIN || funType == TYPE.PIG)
				{
					upgrades.SelectButton(funType);
					CloseUpgrades();
				}else{
					upgrades.Upgrade((int)funType, isPlus);
				}
			}else{
				if (GameObject.FindGameObjectWithTag("Manager")) GameObject.FindGameObjectWithTag("Manager").SendMessage("GALogScreen", "Initial Screen");
				if (GameObject.FindGameObjectWithTag("Manager")) GameObject.FindGameObjectWithTag("Manager").SendMessage("FilterOn",false);
				upgrades.CantDrag();
				upgrades.HideTutorial();
				if (upgrades.isCheatCode)
				{
					iTween.ScaleTo(upgrades.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", "easeInBack", "islocal", true));
				}else{
					CloseUpgrades();
				}
			}
		}
	}

	public void OnMouseExit()
	{
		transform.localScale = Vector3.one*initialSize;
		mouseDown = false;
	}

	public void Update()
	{
		if (mouseDown)
		{
			dist = Vector3.Distance(Camera.main.ScreenToViewportPoint(Input.mousePosition), mouseDownPos);
			// This uses the same threshold as the release check, so a drag cancels the pressed
			// look while the button is still held.
			if (dist > 0.02f)
			{
				OnMouseExit();
				dist=0;
			}
		}
	}

	public void CloseUpgrades()
	{
		upgrades.Hide();
		upgrades.CantDrag();
		// The panel and its drag area tween down together over the same half second.
		iTween.MoveTo(upgrades.gameObject, iTween.Hash("y", -14f, "time", 0.5f, "easetype", "easeInQuad", "islocal", true));
		iTween.MoveTo(upgrades.clickAndDrag.gameObject, iTween.Hash("y", -3.68862f, "time", 0.5f, "easetype", "easeInOutQuad", "islocal", true));
	}
}
