using UnityEngine;

public class FPS : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	public bool tooSlow = false; // Too slow, turn off effects
	
	void Start()
	{
		timeleft = updateInterval;
	}
	
	public void Update() 
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 ) 
		{
			timeleft = updateInterval;
			
			if ((accum/frames < 25f) && !tooSlow)
			{
				tooSlow = true;
				GameObject.FindGameObjectWithTag("BtnEffects").SendMessage("TurnOffEffects");
			}
			
			accum = 0;
			frames = 0;
		}
	}
}
