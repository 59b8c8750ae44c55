/*
 * Keeps boardSize world units across a portrait screen's width, so boardSize 1 at 1080x1920 gives
 * size ≈0.889.
 */
using UnityEngine;

[System.Serializable]
public class Ratio : MonoBehaviour
{
	public float boardSize = 1;
	public GameObject menuBar;

	public void Start(){
	}
	
	public void Update(){
		if(Screen.width < Screen.height)
			Camera.main.orthographicSize = boardSize/2 * Screen.height/Screen.width;
	}
}
