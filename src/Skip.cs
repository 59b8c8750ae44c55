/*
 * Loads scene index 1 as soon as this object starts.
 */
using UnityEngine;

[System.Serializable]
public class Skip : MonoBehaviour
{
	public void Start(){
		Application.LoadLevel(1);
	}
	
	public void Update(){
		
	}
}
