/*
 * Drives one swipeable board piece and, when the object is not tagged "Monster", a tappable
 * power-up pickup. A press reaches OnMouseDown. Depending on game.currentPowerUp, the press either
 * pops the piece, strikes it with the ray, or selects it by setting canMove. While canMove is set,
 * Update measures the drag and launches the piece along the dominant axis through its Rigidbody2D.
 * OnTriggerEnter2D then scores or ends the game when the piece meets an edge collider. Idle and
 * exit animations are iTween chains that call the next step by method name through "oncomplete",
 * so renaming those methods silently breaks the chains.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Monster : MonoBehaviour
{
	/// <summary>
	/// Shared controller. Supplies speed, sounds, particles and the sprite arrays, and holds
	/// power-up, game-over and current-selection state that this class both reads and writes.
	/// </summary>
	public Game game;
	public TYPE type;
	public Vector3 mouseLastPos;
	public Vector3 mousePos;
	public float timeMouseDown;
	
	/// <summary>
	/// Viewport coordinates (0 to 1 on each axis) where the press or touch began; swipe distance
	/// and direction are measured from here.
	/// </summary>
	public Vector3 mouseDownPos;
	public Vector3 drag;
	/// <summary>
	/// Set only by SelectFun; Update reads drags only while it is true, and it is cleared on launch
	/// or release.
	/// </summary>
	public bool canMove;
	/// <summary>
	/// Overwritten in Start from game.monstersSpeed for Monster-tagged objects, so the 10 applies
	/// only to pickups.
	/// </summary>
	public float speed = 10;
	
	/// <summary>
	/// Set at launch and cleared only by MovingFalse; while true, SelectFun ignores presses and PIN
	/// knock-outs are allowed.
	/// </summary>
	public bool moving;
	
	/// <summary>
	/// spr is the outer visual that iTween rotates, scales and moves; spr2 is destroyed when a
	/// pickup is activated.
	/// </summary>
	public GameObject spr;
	public GameObject spr2;
	/// <summary>
	/// Inner renderer whose sprite is swapped per power-up and which is squashed and faded on
	/// launch.
	/// </summary>
	public SpriteRenderer spriteRenderer;
	
	public Animator animator;
	/// <summary>
	/// Captured in Start so that RestoreOriginalFun can undo the offset that GreyFun zeroes.
	/// </summary>
	public Vector3 sproriginalPos;
	
	/// <summary>
	/// initialSize is a fixed uniform scale for spr after select or release; initialSize2 is the
	/// renderer's own starting scale, used as the base for squash and bubble tweens.
	/// </summary>
	public Vector3 initialSize;
	public Vector3 initialSize2;
	
	public int funLvl;
	/// <summary>
	/// Other pieces knocked out by this one under PIN, capped by the PIN upgrade level.
	/// </summary>
	int nKilled;
	int nChainned;
	
	/// <summary>
	/// Whether the launch direction matched this piece's type. It is decided at launch, and a false
	/// value makes a wrong edge end the game.
	/// </summary>
	public bool rightDirection;
	public bool isChain;
	
	public bool onTheBoard;
	
	/// <summary>
	/// The selected scale is initialSize times this, e.g. 0.7569 × 1.3 ≈ 0.984.
	/// </summary>
	public float funMouseDownSizeMultiplier = 1.3f;
	
	public bool shakeOnMouseDown = true;
	public float shakeAmount = 0.3f;
	public float timeShake = 0.2f;
	
	public SpriteText coinValue;

	/// <summary>
	/// Optional overlay; the blink methods toggle it only when it is assigned.
	/// </summary>
	public GameObject eyesClosed;
	
	/// <summary>
	/// Only Monster-tagged objects initialise here; pickups skip the whole body.
	/// </summary>
	public virtual void Start ()
	{
		if (this.gameObject.tag == "Monster"){
			
				initialSize = new Vector3(0.7569286f,0.7569286f,0.7569286f);
				// Read before any tween touches the renderer, so it records the unsquashed scale.
				initialSize2 = spriteRenderer.transform.localScale;
				
				speed = game.monstersSpeed;
				
				if (onTheBoard)
					Invoke ("AnimateFun0", Random.Range(0,0.5f));
				sproriginalPos = spriteRenderer.transform.localPosition;
				
				// Check current power up to show fun gfx
				if (game.currentPowerUp == TYPE.FRENZY)
					GreyFun();
				else if (game.currentPowerUp == TYPE.SLOWMO)
					DesaturatedFun();
				else if (game.currentPowerUp == TYPE.PIN)
					PinFun();
		}	
	}
	
	/// <summary>
	/// Hands the renderer to the Animator with a zero local offset; RestoreOriginalFun disables the
	/// Animator again.
	/// </summary>
	public virtual void GreyFun()
	{
		if (this.gameObject.tag == "Monster"){
			spriteRenderer.transform.localPosition = Vector3.zero;
			animator.enabled = true;
		}
	}
	
	public virtual void DesaturatedFun()
	{
		if (this.gameObject.tag == "Monster"){
			// Sprite arrays are indexed by the enum value minus one, so enum value 1 maps to
			// element 0.
			spriteRenderer.sprite = game.funSpritesDes[(int)type-1];
		}
	}
	
	public virtual void PinFun()
	{
		if (this.gameObject.tag == "Monster"){
			spriteRenderer.sprite = game.funSpritesPin[(int)type-1];
		}
	}
	
	/// <summary>
	/// Both blink methods act only when the "EffectsOn" preference (default 1) is 1.
	/// </summary>
	public virtual void BlinkFunClose()
	{
		if (PlayerPrefs.GetInt("EffectsOn",1)==1 && this.gameObject.tag == "Monster" && eyesClosed)
		{
			eyesClosed.SetActive(true);
		}	
	}
	public virtual void BlinkFunOpen()
	{
		if (PlayerPrefs.GetInt("EffectsOn",1)==1 && this.gameObject.tag == "Monster" && eyesClosed)
		{
			eyesClosed.SetActive(false);
		}	
	}
	
	public virtual void DesaturatedFunGameOver()
	{
		if (this.gameObject.tag == "Monster"){
			spriteRenderer.sprite = game.funSpritesDesGameOver[(int)type-1];
		}
	}
	
	/// <summary>
	/// The Animator is always switched off, but the position and sprite are reset only when the
	/// sprite differs from the normal one.
	/// </summary>
	public virtual void RestoreOriginalFun()
	{
		if (this.gameObject.tag == "Monster"){
			animator.enabled = false;
					if (spriteRenderer.sprite != game.funSprites[(int)type-1]){
						spriteRenderer.transform.localPosition = sproriginalPos;
						spriteRenderer.sprite = game.funSprites[(int)type-1];
					}
		}
	}
	
	/// <summary>
	/// For Monster pieces, dances only while onTheBoard; pickups get the bubble loop instead.
	/// </summary>
	public virtual void AnimateFun()
	{
		if (this.gameObject.tag == "Monster")
		{
			if (onTheBoard)
			{
				int r = Random.Range(0,2);
				if (r == 0) { DanceR(); StretchUp(); }
				else { DanceL(); StretchDown(); }
			}
		}
		else{
			int r = Random.Range(0,2);
			if (r == 0) Bubble1();
			else Bubble2();
		}
	}
	
	/// <summary>
	/// Same as AnimateFun without the onTheBoard check, because Start checks it before invoking
	/// this.
	/// </summary>
	public virtual void AnimateFun0()
	{
		if (this.gameObject.tag == "Monster")
		{
				int r = Random.Range(0,2);
				if (r == 0) { DanceR(); StretchUp(); }
				else { DanceL(); StretchDown(); }
		}
		else{
			int r = Random.Range(0,2);
			if (r == 0) Bubble1();
			else Bubble2();
		}
	}
	
	/// <summary>
	/// Bubble1 and Bubble2 alternate, each starting the other on completion over half of
	/// funRotateTime. E.g. base (1,1,1) goes to (1.05,0.95,1), then (0.95,1.05,1). EffectsOn is
	/// checked at each step, so switching effects off ends the loop at the next step.
	/// </summary>
	public virtual void Bubble1()
	{
		if (PlayerPrefs.GetInt("EffectsOn",1)==1)
		{
			iTween.ScaleTo(spr,new Hashtable(){{"scale",new Vector3(initialSize2.x*1.05f,initialSize2.y*0.95f,initialSize2.z)},{"time",game.funRotateTime/2f},{"easetype","easeInOutQuad"},{"oncompletetarget",this.gameObject},{"oncomplete","Bubble2"}});
		}
	}
	
	public virtual void Bubble2()
	{
		if (PlayerPrefs.GetInt("EffectsOn",1)==1)
		{
			iTween.ScaleTo(spr,new Hashtable(){{"scale",new Vector3(initialSize2.x*0.95f,initialSize2.y*1.05f,initialSize2.z)},{"time",game.funRotateTime/2f},{"easetype","easeInOutQuad"},{"oncompletetarget",this.gameObject},{"oncomplete","Bubble1"}});
		}
	}
	
	public virtual void StretchUp()
	{
		
	}
	
	public virtual void StretchDown()
	{
		
	}
	
	/// <summary>
	/// DanceR and DanceL ping-pong forever until iTween.Stop(spr). The int overload of Random.Range
	/// excludes its maximum, so the angles are 5–14° here and −15 to −6° in DanceL.
	/// </summary>
	public virtual void DanceR()
	{
		iTween.RotateTo(spr,new Hashtable(){{"z",Random.Range(5,15)},{"time",game.funRotateTime},{"easetype","easeInOutQuad"},{"oncompletetarget",this.gameObject},{"oncomplete","DanceL"}});
	}
	
	public virtual void DanceL()
	{
		iTween.RotateTo(spr,new Hashtable(){{"z",Random.Range(-15,-5)},{"time",game.funRotateTime},{"easetype","easeInOutQuad"},{"oncompletetarget",this.gameObject},{"oncomplete","DanceR"}});
	}
	
	/// <summary>
	/// Ignored while a launch is in flight or after game over.
	/// </summary>
	public virtual void SelectFun()
	{
		if (game.gameOver == false && moving == false)
		{
			canMove = true;
			AudioSource.PlayClipAtPoint(game.sounds[Random.Range(0,game.sounds.Length)],Vector3.zero,game.SFX_VOLUME);
			
			// Stops the dance and bubble chains on spr and any fade on the renderer before
			// resetting z rotation and scale; otherwise a pending oncomplete would restart the
			// animation.
			iTween.Stop(spr);
			iTween.Stop(spriteRenderer.gameObject);
			
			spr.transform.localEulerAngles = new Vector3(spr.transform.localEulerAngles.x,spr.transform.localEulerAngles.y,0);
			spr.transform.localScale = initialSize*funMouseDownSizeMultiplier;

			if (shakeOnMouseDown && PlayerPrefs.GetInt("EffectsOn",1)==1)
			{
				iTween.ShakeScale(spr,new Hashtable(){{"amount",Vector3.one*shakeAmount},{"time",timeShake}});
			}
			
			// Set the monster on front of the others
			this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-1.5f);
			
			// Cleared again on launch; other code can read which piece is held.
			game.currentMonster = this;
			
			BlinkFunClose();
			// Eyes close for 0.2 s as press feedback.
			Invoke ("BlinkFunOpen", 0.2f);
		}
		
	}
	
	/// <summary>
	/// Ignored entirely while game.leveledUp is true.
	/// </summary>
	public virtual void OnMouseDown()
	{
		if (game.leveledUp == false){
		
		if(this.gameObject.tag == "Monster")
		{			
			if (game.gameOver == false && game.canTouch)
			{
				// Desktop and touch branches behave identically; on touch devices a press counts
				// only with exactly one finger down.
				if(SystemInfo.deviceType == DeviceType.Desktop)
				{
					if (game.currentPowerUp == TYPE.FRENZY)
					{
						// Under FRENZY a tap removes the piece at once, with no swipe needed.
						PopFun();
					}
					else if (game.currentPowerUp == TYPE.RAY)
					{
						// Do the ray power up
	                    iTween.ShakeRotation(Camera.main.gameObject, new Hashtable(){{"z",30.0f},{"time",0.5f}});
						AudioSource.PlayClipAtPoint(game.raySounds[Random.Range(0,game.raySounds.Length)],Vector3.zero,game.SFX_VOLUME);
						ThunderFun();
						// The camera shake and sound come first, then ThunderFun scores this piece
						// before game.RayPowerUp receives its type and object.
						game.RayPowerUp(type,this.gameObject);	
						
					}
					else
						SelectFun();
				}
				else if (Input.touchCount == 1)
				{
					if (game.currentPowerUp == TYPE.FRENZY)
					{
						PopFun();
					}
					else if (game.currentPowerUp == TYPE.RAY)
					{
						// Do the ray power up
	                    iTween.ShakeRotation(Camera.main.gameObject, new Hashtable(){{"z",30.0f},{"time",0.5f}});
						AudioSource.PlayClipAtPoint(game.raySounds[Random.Range(0,game.raySounds.Length)],Vector3.zero,game.SFX_VOLUME);
						ThunderFun();
						game.RayPowerUp(type,this.gameObject);	
					
					}
					else{
						
						SelectFun();
					}
				}
			}

		}
		else
		{
			// Non-Monster objects are pickups, and a tap activates them.
			if (game.gameOver == false && game.canTouch)
				ActivatePoweUp();	
		}

		}  
	}
	
	/// <summary>
	/// Scores first, then unregisters from the game, then destroys. The particle spawns 1 unit
	/// nearer the camera so it draws in front.
	/// </summary>
	public virtual void PopFun()
	{
		game.AddScore(1,false,type,transform.position);
				
						game.RemoveFun(this.gameObject);
						AudioSource.PlayClipAtPoint(game.soundsDrops[Random.Range(0,game.soundsDrops.Length)],Vector3.zero,game.SFX_VOLUME);
						Instantiate(game.killParticle,transform.position-new Vector3(0,0,1),Quaternion.EulerAngles(0,0,0));
						Destroy(this.gameObject);		
	}
	
	/// <summary>
	/// The collider is disabled first so the fading body triggers and receives clicks no more. It
	/// shows dust, fades from 0.5 s to 1.5 s, then DestroyFun removes it.
	/// </summary>
	public virtual void ThunderFun()
	{
		this.collider2D.enabled = false;
		spriteRenderer.sprite = game.funDustSprite;
		game.AddScore(1,false,type,transform.position);				
						game.RemoveFun(this.gameObject);
						Instantiate(game.rayParticle,transform.position-new Vector3(0,0,2),Quaternion.identity);
						iTween.FadeTo(spriteRenderer.gameObject,new Hashtable(){{"alpha",0f},{"time",1.0f},{"delay",0.5f},{"oncompletetarget",this.gameObject},{"oncomplete","DestroyFun"}});	
	}
	
	public virtual void DestroyFun()
	{
		Destroy(this.gameObject);	
	}
	
	/// <summary>
	/// Disabling the collider first keeps a second tap from activating the pickup twice.
	/// </summary>
	public virtual void  ActivatePoweUp()
	{
		this.collider2D.enabled = false;
		game.ActivatePoweUp(type,transform.position);
		AudioSource.PlayClipAtPoint(game.soundsDrops[Random.Range(0,game.soundsDrops.Length)],Vector3.zero,game.SFX_VOLUME);
		Instantiate(game.popParticle,transform.position-new Vector3(0,0,1),Quaternion.EulerAngles(0,0,0));
		Destroy (spr2);
		
		// A coin shows "+2" when the "doublecoin" preference is 1, otherwise "+1". It pops to 1.2
		// scale in 0.2 s, lifts to z −5, then flies to the shop button from 0.2 s to 0.6 s while
		// Diminui2 shrinks it.
		if (type == TYPE.COIN)
		{
			coinValue.renderer.enabled = true;

			if (PlayerPrefs.GetInt("doublecoin")==1)
				coinValue.text = "+2";
			else
				coinValue.text = "+1";
			
			coinValue.SetColor(coinValue.color);
			
			iTween.ScaleTo(spr,new Hashtable(){{"scale",new Vector3(1.2f,1.2f,1.2f)},{"time",0.2f},{"delay",0.01f},{"easetype","easeOutQuad"},{"oncompletetarget",this.gameObject},{"oncomplete","Diminui2"},{"islocal",true}});
			iTween.MoveTo(spr,new Hashtable(){{"z",-5},{"time",0.15f},{"delay",0.01f},{"easetype","linear"}});
			iTween.MoveTo(spr,new Hashtable(){{"position",game.shopBtn.transform.position},{"time",0.4f},{"delay",0.2f},{"easetype","easeInOutQuad"}});

		}
		else{
			// Other pickups pop to 1.2 scale, then Diminui shrinks them to zero in 0.1 s and
			// destroys them.
			iTween.ScaleTo(spr,new Hashtable(){{"scale",new Vector3(1.2f,1.2f,1.2f)},{"time",0.2f},{"delay",0.01f},{"easetype","easeOutQuad"},{"oncompletetarget",this.gameObject},{"oncomplete","Diminui"},{"islocal",true}});
		}
		// Unregistered immediately, even though the object lives on until its shrink tween
		// finishes.
		game.RemoveFun(this.gameObject);
	}
	
	public virtual void Diminui()
	{
		iTween.ScaleTo(spr,new Hashtable(){{"scale",Vector3.zero},{"time",0.1f},{"easetype","easeInQuad"},{"oncompletetarget",this.gameObject},{"oncomplete","DestroyThis"},{"islocal",true}});	
	}
	/// <summary>
	/// The label fades over 0.3 s while spr shrinks over 0.4 s; DestroyThis runs when the shrink
	/// ends.
	/// </summary>
	public virtual void Diminui2()
	{
		iTween.FadeTo(coinValue.gameObject,new Hashtable(){{"alpha",0.0f},{"time",0.3f}});
		iTween.ScaleTo(spr,new Hashtable(){{"scale",Vector3.zero},{"time",0.4f},{"easetype","easeInQuad"},{"oncompletetarget",this.gameObject},{"oncomplete","DestroyThis"},{"islocal",true}});
	}
	public virtual void DestroyThis()
	{
		Destroy(this.gameObject);	
	}
	
	
	/// <summary>
	/// The mouse and touch branches below duplicate the same swipe logic, so a change to one needs
	/// the same change in the other.
	/// </summary>
	public virtual void Update ()
	{
		
		if(this.gameObject.tag == "Monster")
		{
			
			if(SystemInfo.deviceType == DeviceType.Desktop)
			{
				
				if (game.gameOver == false)
				{
					
				if (canMove)
				{
					// Records where the press started; later frames measure the drag from this
					// point.
					if (Input.GetMouseButtonDown(0))							
						mouseDownPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);

					if (Input.GetMouseButton(0))
					{
						var mouseMovePos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
						
						var distance = Vector3.Distance(mouseDownPos,mouseMovePos);
						
						rightDirection = false;
						
						// The threshold is 4% of the viewport. E.g. down (0.5,0.5) and now
						// (0.56,0.52) gives distance ≈ 0.063 > 0.04; |dx| 0.06 > |dy| 0.02, so the
						// move is horizontal, and since x grew the piece goes right.
						if (distance > 0.04f)
						{
							BlinkFunOpen();
							
							var direction = mouseMovePos - mouseDownPos;
							var box = (BoxCollider2D)collider2D;
							
							// On a tie between |dx| and |dy| the vertical branch is taken.
							if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
							{
								if (PlayerPrefs.GetInt("EffectsOn",1)==1)
								{
									// Squashes the renderer to 70% across the travel axis as a
									// launch effect.
									iTween.ScaleTo(spriteRenderer.gameObject,new Hashtable(){{"y",initialSize2.y*0.7f},{"time",0.1f},{"easetype","easeOutQuad"}});
								}
								if(mouseMovePos.x > mouseDownPos.x)
								{
									// Only the travel-axis component of velocity is replaced; the
									// other component is kept.
									this.rigidbody2D.velocity = new Vector2(speed, this.rigidbody2D.velocity.y);
									if (type == TYPE.RIGHT)
									{
										rightDirection = true;	
										
										// With PIN at upgrade level 5 or more, a correctly aimed
										// piece's collider widens to 2 across its path so it
										// sweeps more neighbours.
										if (game.currentPowerUp == TYPE.PIN && PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN)>=5)
										{
											box.size = new Vector2(box.size.x, 2);
										}
									}
								}
								else
								{
									this.rigidbody2D.velocity = new Vector2(-speed, this.rigidbody2D.velocity.y);
									if (type == TYPE.LEFT)
									{
										rightDirection = true;
										if (game.currentPowerUp == TYPE.PIN && PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN)>=5)
										{
											box.size = new Vector2(box.size.x, 2);
										}
									}
								}
							}
							else 
							{
								if (PlayerPrefs.GetInt("EffectsOn",1)==1)
								{	
									iTween.ScaleTo(spriteRenderer.gameObject,new Hashtable(){{"x",initialSize2.x*0.7f},{"time",0.1f},{"easetype","easeOutQuad"}});
								}
								if(mouseMovePos.y > mouseDownPos.y)
								{
									this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, speed);
									if (type == TYPE.UP)
									{
										rightDirection = true;
										if (game.currentPowerUp == TYPE.PIN && PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN)>=5)
										{
											box.size = new Vector2(2, box.size.y);
										}
									}
								}
								else
								{
									this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, -speed);
									if (type == TYPE.DOWN)
									{
										rightDirection = true;
										if (game.currentPowerUp == TYPE.PIN && PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN)>=5)
										{
											box.size = new Vector2(2, box.size.y);
										}
									}
								}
							}
							
							// The launch is one-shot: canMove off and moving on stop any further
							// drag handling and reselection.
							canMove = false;
							moving = true;
							if (rightDirection)
								AudioSource.PlayClipAtPoint(game.soundsWee[Random.Range(0,game.soundsWee.Length)],Vector3.zero,game.SFX_VOLUME);
							else{
								AudioSource.PlayClipAtPoint(game.soundNo,Vector3.zero,game.SFX_VOLUME);
								// A wrong direction reports the miss at once, but the game over
								// itself happens only when the piece touches an edge in
								// OnTriggerEnter2D.
								game.Miss();
								game.GameOverFeedback(this.gameObject,0.3f);
							}
							
							// Layer 2 is Unity's built-in Ignore Raycast layer, so the launched
							// piece no longer receives mouse events.
							this.gameObject.layer = 2;
							
							game.RemoveFun(this.gameObject);
							game.currentMonster = null;

							if (PlayerPrefs.GetInt("EffectsOn",1)==1)
							{
								iTween.FadeTo(spriteRenderer.gameObject,new Hashtable(){{"alpha",0.4f},{"time",0.1f}});
							}
						}
					}
				}
				
				// A release without a launch returns the piece to rest and restarts its idle
				// animation. canMove is cleared either way, so the next drag needs a fresh press.
				if (Input.GetMouseButtonUp(0))
				{
					if (moving == false && canMove==true)
					{
						
						iTween.Stop(spr);
						spr.transform.localScale = initialSize;
						this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-1.0f);
						
						AnimateFun();
					}
						canMove = false;
					BlinkFunOpen();
				}
				}

			}
			else
			{
				
				if (game.gameOver == false)
				{
					
					// With zero or several touches, no swipe or release is processed.
					if (Input.touchCount == 1)
					{
			
					if (canMove)
					{
						if (Input.GetTouch(0).phase == TouchPhase.Began)							
							mouseDownPos = Camera.main.ScreenToViewportPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0));
	
						// Only a Moved phase can launch the piece; a finger held still never does.
						if (Input.GetTouch(0).phase == TouchPhase.Moved)
						{
							var mouseMovePos = Camera.main.ScreenToViewportPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0));
							
							var distance = Vector3.Distance(mouseDownPos,mouseMovePos);
							
							rightDirection = false;
							
							// game.fingerSensibility replaces the fixed 0.04 viewport threshold
							// used for the mouse.
							if (distance > game.fingerSensibility)
							{
								BlinkFunOpen();
								
								var direction = mouseMovePos - mouseDownPos;
								var box = (BoxCollider2D)collider2D;
								
								if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
								{
									if (PlayerPrefs.GetInt("EffectsOn",1)==1)
									{
										iTween.ScaleTo(spriteRenderer.gameObject,new Hashtable(){{"y",initialSize2.y*0.7f},{"time",0.1f},{"easetype","easeOutQuad"}});
									}
									if(mouseMovePos.x > mouseDownPos.x)
									{
										this.rigidbody2D.velocity = new Vector2(speed, this.rigidbody2D.velocity.y);
										if (type == TYPE.RIGHT)
										{
											rightDirection = true;	
											if (game.currentPowerUp == TYPE.PIN && PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN)>=5)
											{
												box.size = new Vector2(box.size.x, 2);
											}
										}
									}
									else
									{
										this.rigidbody2D.velocity = new Vector2(-speed, this.rigidbody2D.velocity.y);
										if (type == TYPE.LEFT)
										{
											rightDirection = true;
											if (game.currentPowerUp == TYPE.PIN && PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN)>=5)
											{
												box.size = new Vector2(box.size.x, 2);
											}
										}
									}
								}
								else 
								{
									if (PlayerPrefs.GetInt("EffectsOn",1)==1)
									{	
										iTween.ScaleTo(spriteRenderer.gameObject,new Hashtable(){{"x",initialSize2.x*0.7f},{"time",0.1f},{"easetype","easeOutQuad"}});
									}
									if(mouseMovePos.y > mouseDownPos.y)
									{
										this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, speed);
										if (type == TYPE.UP)
										{
											rightDirection = true;
											if (game.currentPowerUp == TYPE.PIN && PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN)>=5)
											{
												box.size = new Vector2(2, box.size.y);
											}
										}
									}
									else
									{
										this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, -speed);
										if (type == TYPE.DOWN)
										{
											rightDirection = true;
											if (game.currentPowerUp == TYPE.PIN && PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN)>=5)
											{
												box.size = new Vector2(2, box.size.y);
											}
										}
									}
								}
								
								canMove = false;
								moving = true;
								if (rightDirection)
									AudioSource.PlayClipAtPoint(game.soundsWee[Random.Range(0,game.soundsWee.Length)],Vector3.zero,game.SFX_VOLUME);
								else{
									AudioSource.PlayClipAtPoint(game.soundNo,Vector3.zero,game.SFX_VOLUME);
									game.Miss();
									game.GameOverFeedback(this.gameObject,0.3f);
								}
								
								this.gameObject.layer = 2;
								
								game.RemoveFun(this.gameObject);
								game.currentMonster = null;
	
								if (PlayerPrefs.GetInt("EffectsOn",1)==1)
								{
									iTween.FadeTo(spriteRenderer.gameObject,new Hashtable(){{"alpha",0.4f},{"time",0.1f}});
								}
							}
						}
					}
			
					// Canceled is treated like Ended so that an interrupted touch still releases
					// the selection.
					if (Input.GetTouch(0).phase == TouchPhase.Ended ||  Input.GetTouch(0).phase == TouchPhase.Canceled)
					{
						if (moving == false && canMove==true)
						{
							
							iTween.Stop(spr);
							spr.transform.localScale = initialSize;
							this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-1.0f);
							
							AnimateFun();
						}
							canMove = false;
						BlinkFunOpen();
					}
					}
				}
			}
		}

	}
	
	/// <summary>
	/// Launches the piece in its own type's direction with rightDirection forced true, so its edge
	/// contact always scores. Unlike a swipe, it leaves the layer unchanged and fades regardless of
	/// EffectsOn.
	/// </summary>
	public virtual void ChainReaction()
	{
		if (type == TYPE.RIGHT)
		{
			this.rigidbody2D.velocity = new Vector2(speed, this.rigidbody2D.velocity.y);
		}
		else if (type == TYPE.LEFT)
		{
			this.rigidbody2D.velocity = new Vector2(-speed, this.rigidbody2D.velocity.y);
		}
		else if (type == TYPE.UP)
		{
			this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, speed);
		}
		else if (type == TYPE.DOWN)
		{
			this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, -speed);
		}
		
		isChain = true;
		canMove = false;
		moving = true;
		rightDirection = true;
		
		AudioSource.PlayClipAtPoint(game.soundsWee[Random.Range(0,game.soundsWee.Length)],Vector3.zero,game.SFX_VOLUME);
		
		game.RemoveFun(this.gameObject);
		game.currentMonster = null;
		iTween.FadeTo(spriteRenderer.gameObject,new Hashtable(){{"alpha",0.4f},{"time",0.1f}});
	}
	
	/// <summary>
	/// Only Monster pieces react. The nested tag checks map each edge (OffRight, OffLeft, OffDown,
	/// OffUp) to its matching type; any other non-Monster tag does nothing.
	/// </summary>
	public virtual void OnTriggerEnter2D(Collider2D col)
	{
		if (this.gameObject.tag == "Monster"){
		if (col.tag == "PowerUp"){
			return;	
		}
		
		if (col.tag != "Monster"){
			if (col.tag != "OffUp"){
				if(col.tag != "OffDown"){
					if(col.tag != "OffLeft"){
						if(col.tag == "OffRight"){
							// A mismatched type ends the game only when rightDirection is false; a
							// mismatch with rightDirection true passes through the edge untouched.
							if (type != TYPE.RIGHT)
							{
								if (rightDirection == false)
								{
									game.ExplodeGameOver((int)type,transform.position);
									GameOver();
									Destroy(this.gameObject);	
								}	
							}
							else{
								
								// A matching exit explodes, scores with the true flag, and
								// destroys the piece.
								game.Explode((int)type,transform.position);
								
								game.AddScore(1,true,type,transform.position);
								
								Destroy(this.gameObject);
							}
						}
					}
					else{
						
						if (type != TYPE.LEFT)
						{
							if (rightDirection == false)
							{
								game.ExplodeGameOver((int)type,transform.position);
								GameOver();
								Destroy(this.gameObject);	
							}		
						}
						else{
							
							game.Explode((int)type,transform.position);
							
							game.AddScore(1,true,type,transform.position);
							
							Destroy(this.gameObject);
						}
					}
				}
				else{
					
					if (type != TYPE.DOWN)
					{
						if (rightDirection == false)
						{
							game.ExplodeGameOver((int)type,transform.position);
							GameOver();
							Destroy(this.gameObject);	
						}		
					}
					else{
						
						game.Explode((int)type,transform.position);
						
						game.AddScore(1,true,type,transform.position);
						
						Destroy(this.gameObject);
					}
				}
			}
			else{
				
				if (type != TYPE.UP)
				{
					if (rightDirection == false)
					{
						game.ExplodeGameOver((int)type,transform.position);
						GameOver();
						Destroy(this.gameObject);	
					}		
				}
				else{
					
					game.Explode((int)type,transform.position);
					
					game.AddScore(1,true,type,transform.position);
					
					Destroy(this.gameObject);
				}
			}
		}
		else{
			
			// Piece-to-piece contact matters only under PIN.
			if (game.currentPowerUp == TYPE.PIN){
				
				// The launched, correctly aimed piece knocks out others up to the PIN upgrade
				// level. E.g. at level 3 the first three it touches are scored and destroyed, and
				// later ones are ignored.
				if (moving && rightDirection && nKilled<PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.PIN) ){
					nKilled ++;
					game.AddScore(1,false,type,transform.position);
					game.RemoveFun(col.gameObject);
					AudioSource.PlayClipAtPoint(game.soundsDrops[Random.Range(0,game.soundsDrops.Length)],Vector3.zero,game.SFX_VOLUME);
					if (PlayerPrefs.GetInt("EffectsOn",1)==1)
						Instantiate(game.killParticle,col.gameObject.transform.position-new Vector3(0,0,1),Quaternion.EulerAngles(0,0,0));
					Destroy(col.gameObject);
				}
			}
		}
		}
	}
	
	public virtual void GameOver()
	{
		
		game.GameOver();
	}
	
	/// <summary>
	/// The only code in this class that clears moving; until it runs, SelectFun refuses to reselect
	/// the piece.
	/// </summary>
	public virtual void MovingFalse()
	{
		moving = false;
	}
	
	/// <summary>
	/// Converts pixels to inches with Screen.dpi and treats a diagonal of 6 inches or more as a
	/// tablet. E.g. 1080×1920 at 400 dpi gives 2.7 × 4.8 in, a diagonal of about 5.5, so false. If
	/// dpi reports 0, the float division yields infinity and the result is true.
	/// </summary>
	public virtual bool IsTablet()
	{
	    if (SystemInfo.deviceType != DeviceType.Desktop)
	    {
						float screenWidth = Screen.width / Screen.dpi;
				        float screenHeight = Screen.height / Screen.dpi;
				        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
			
				        if (diagonalInches >= 6){
							return true;
						}
						else
							return false;
		}
		else
			return false;
	}
	
	/// <summary>
	/// Same reset as a release without a launch, but callable from outside; it leaves the eyes
	/// untouched.
	/// </summary>
	public virtual void UnselectFun()
	{
		if (moving == false && canMove==true)
		{
			
			iTween.Stop(spr);
			spr.transform.localScale = initialSize;
			this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-1.0f);
			
			AnimateFun();
		}
			canMove = false;
	}
}
