using UnityEngine;

[System.Serializable]
public class RotateIcon : MonoBehaviour
{

	public float vel = 100.0f;


	public virtual void Start() {}
	
	public virtual void Update()
	{
		// Rotates about local Z by vel degrees per second, independent of frame rate.
		transform.Rotate(Vector3.forward * Time.deltaTime * vel);

	}

	public virtual void Main() {}
}
