/*
 * Scrolls the main texture vertically every frame, and SpeedTo eases the scroll speed 0.02 lower
 * over the given time.
 */
using UnityEngine;
using System.Collections;

public class animateBG : MonoBehaviour {

	public float scrollSpeed = 0.5f;
	public float offset;

	public void Update() {
		offset += scrollSpeed * Time.deltaTime;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
	}

	public void SpeedTo(float time){
		Hashtable args = new Hashtable();
		args.Add("from", scrollSpeed);
		args.Add("to", scrollSpeed - 0.02f);
		args.Add("time", time);
		// iTween calls UpdateSpeed with each tweened value, and Update then applies it.
		args.Add("onupdate", "UpdateSpeed");
		iTween.ValueTo(gameObject, args);
	}

	public void UpdateSpeed(float f){scrollSpeed = f;}
}
