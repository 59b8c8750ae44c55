/*
 * Clicking the object plays a random drop clip, spawns the kill particle one unit nearer the
 * camera on z, then destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class PowerUp : MonoBehaviour
{
	public Game game;
	public POWERUPTYPE type;
	
	public void Start(){
	}
	
	public void OnMouseDown(){
		AudioSource.PlayClipAtPoint(game.soundsDrops[Random.Range(0, game.soundsDrops.Length)], Vector3.zero, game.SFX_VOLUME);

		Instantiate(game.killParticle, transform.position - new Vector3(0, 0, 1), Quaternion.EulerAngles(0, 0, 0));

		Destroy(gameObject);
	}
}
