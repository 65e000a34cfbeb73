/*
 * Runs an endless-runner character. Each frame, Update steps a three-state machine (Idle,
 * RunAndJump, Dead). While running, the character is always pushed right at a slowly rising speed,
 * and the code applies gravity itself and moves through Controller2D instead of the Rigidbody2D.
 * Jumps, drops and the special power come from the keyboard, from a press-and-swipe on the mouse,
 * or from AceButton events, and each input handler returns unless the state is RunAndJump. Physics
 * callbacks match on collider names to handle pickups, hazards and world switches, and share
 * EnergyBarValue, Specialpower and presentstate with Update; results go out through AceEvents
 * handlers.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

/// <summary>
/// Idle lasts a single Update: that frame fires the Run trigger and moves straight on to
/// RunAndJump.
/// </summary>
public enum playerState2
{
	Idle, RunAndJump, Dead
}

/// <summary>
/// Guarantees a Controller2D on the same object, so the GetComponent call in Start finds one.
/// </summary>
[RequireComponent( typeof (Controller2D) )]
public class Player : MonoBehaviour {
	
	public float maxJumpHeight = 4f;
	public float minJumpHeight = 1f;
	public float timeToJumpApex = .4f;

	public Rigidbody2D rigidbody;

	float accelerationTimeAirborne = .2f;
	float accelerationTimeGrounded = .1f;
	public float moveSpeed = 6;
	public float maxSpeed = 9;
	public float wallSlideSpeedMax = 3; 
	public float wallStickTime = .25f;
	float timeToWallUnstick;

	float gravity;
	float maxJumpVelocity;
	float minJumpVelocity;
	Vector3 velocity;
	float velocityXSmoothing;

	Controller2D controller;

	public bool Specialpower;
	public GameObject powerUp;
	float EnergyBarValue;
	public Transform ThisTrans;
	public ParticleSystem peelParticle;
	public ParticleSystem bananaCounterParticle;
	public GameObject WoodPartical;
	public GameObject playerdeadtexure;
	public GameObject MagnetPower;
	public GameObject MagnetPartical;
	public GameObject barrelPartical;
	public GameObject StandingRockPartical;
	public GameObject IceStandingRockPartical;
	public GameObject ForestRockPartical;
	public GameObject IceRockpartical;
	public GameObject ReSpawnParticle;
	currentWorld CurrentWorld;
	public GameObject[] ForestRocks;
	public GameObject[] IceRocks;

	public bool canFire;

	public Animator playerAnim;
	public playerState2 presentstate;
	const string singleJump = "SingleJump";
	const string doubleJump = "DoubleJump";
	const string run = "Run";
	
	/// <summary>
	/// Compared in Update against shortNameHash of the layer 0 state, so the Animator states must
	/// carry exactly these names for landing and death detection to work.
	/// </summary>
	int singleJumpHash = Animator.StringToHash(singleJump);
	int DoubleJumpHash = Animator.StringToHash(doubleJump);
	int RunJumpHash = Animator.StringToHash(run);

	/// <summary>
	/// Counts jumps since the last landing: 0 allows a single jump, 1 allows the double jump, and 2
	/// blocks further jumps until Update resets it on landing.
	/// </summary>
	int jumpCount = 0;
	/// <summary>
	/// Multiplies the displacement handed to Controller2D: 2 normally and 4 while the special power
	/// runs, so the character then covers twice the distance per frame.
	/// </summary>
	int SpecialPowerSpeed = 2;
	/// <summary>
	/// Time of the last jump or landing animation trigger, used to hold off landing detection for
	/// 0.2 seconds after a jump starts.
	/// </summary>
	float floatingTime = 0;
	
	Vector2 input;
	public float maximumWorldHeight;
	public float MinimumWorldHeight;
	bool callDeadOnce;
	Vector3 firstMosusePos;
	bool SwipeStart;
	/// <summary>
	/// Seconds after a respawn during which both collision callbacks return early.
	/// </summary>
	public int ignoreCollisionTime = 4;
	bool ignoreCollision;
	int bannanaCount;
	float lastRockTime;
	
	/// <summary>
	/// Energy added per banana; at the default 0.01 the bar fills after roughly a hundred bananas.
	/// </summary>
	[Range(0.01f, 1.0f)]
	public float bannaCollectionValue = 0.01f;

	void Start() {
		rigidbody = GetComponent<Rigidbody2D>();
		controller = GetComponent<Controller2D>();

		// Derives gravity and launch speeds from the desired heights and time; with the defaults
		// 4, 1 and 0.4, gravity is -(8)/0.16 = -50, maxJumpVelocity is 50*0.4 = 20 and
		// minJumpVelocity is sqrt(2*50*1) = 10.
		gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex,2);
		maxJumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
		minJumpVelocity = Mathf.Sqrt(2 * Mathf.Abs(gravity) * minJumpHeight);
	}

	void OnEnable()
	{
		AceEvents.OnGameStart += GameStart;
		AceEvents.OnPlayerRespawn += PlayerRespawn;
		AceButton.buttonDown += OnButtonDown;
		ThisTrans = transform;
		// Hands this transform to every AceWorldCreator present when the component is enabled.
		foreach (AceWorldCreator temp in FindObjectsOfType<AceWorldCreator>()) {
			temp.Player = ThisTrans;
		}
	}

	void OnDisable()
	{
		AceEvents.OnGameStart -= GameStart;
		AceButton.buttonDown -= OnButtonDown;
		AceEvents.OnPlayerRespawn -= PlayerRespawn;

	}

	void PlayerRespawn(object obj, System.EventArgs args)
	{
		presentstate = playerState2.Idle;
		// Freezes the body and ignores collisions until the callback below fires
		// ignoreCollisionTime seconds later. Clearing callDeadOnce lets the next death run its
		// one-time setup again, and anything below y = 2 is lifted to 2.
		ignoreCollision = true;
		rigidbody.isKinematic = true;
		rigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
		ReSpawnParticle.SetActive(true);
		callDeadOnce= false;
		if(ThisTrans.position.y < 2.0f) ThisTrans.position = new Vector3 (ThisTrans.position.x, 2.0f, ThisTrans.position.z);										

		StartCoroutine( AceHelper.waitThenCallback(ignoreCollisionTime, ()=>
		                                           {
			ReSpawnParticle.SetActive(false);
			ignoreCollision = false;
		}));
	}
	
	void GameStart(object obj, System.EventArgs args)
	{
		presentstate = playerState2.Idle;
	}

	void Update() {

		
		AnimatorStateInfo animationState = playerAnim.GetCurrentAnimatorStateInfo(0);
		switch (presentstate) 
		{			

		case playerState2.Idle:
			{
				playerAnim.SetTrigger("Run");
				presentstate = playerState2.RunAndJump;
			}		
			break;

		case playerState2.RunAndJump:

			if(Specialpower)
			{
				// Drains energy by a fixed 0.01 per Update rather than per second, so a full bar
				// lasts about 100 frames. At zero the power ends and the speed multiplier drops
				// back to 2.
				EnergyBarValue -= 0.01f;
				
				if(EnergyBarValue <= 0.0f)
				{
					Specialpower = false;
					if(AceEvents.OnSpecialPowerDeActive!=null)
					AceEvents.OnSpecialPowerDeActive(null, null);
					canFire = false;
					EnergyBarValue = 0f;

					if(AceEvents.EnergyDeActivateButton!=null)
					AceEvents.EnergyDeActivateButton(null, null);	

					SpecialPowerSpeed = 2;

				}
				if(AceEvents.Decreasefillbar!=null)
				AceEvents.Decreasefillbar(EnergyBarValue, null);	

				if(AceEvents.OnBananaFillAnimDeActivate!=null)
				AceEvents.OnBananaFillAnimDeActivate(null, null);	
			}
			else
			{
				powerUp.SetActive(false);
				
				if(AceEvents.OnSpecialPowerDeActive!=null)
				AceEvents.OnSpecialPowerDeActive(null, null);
			}
			
			// Horizontal input is fixed at 1, so the character always runs right; only the
			// vertical axis comes from the input manager.
			input = new Vector2(1f , CrossPlatformInputManager.GetAxisRaw ("Vertical"));
			
			int wallDirX = (controller.collisions.left)?-1:1;
			
			float targetVelocityX = input.x * moveSpeed;
			// Eases the horizontal velocity toward moveSpeed, reacting faster on the ground (0.1
			// s) than in the air (0.2 s).
			velocity.x = Mathf.SmoothDamp (velocity.x, targetVelocityX, ref velocityXSmoothing, (controller.collisions.below)?accelerationTimeGrounded:accelerationTimeAirborne);
			
			bool callJump = false;
			// Setting animations			
			if (Time.timeSinceLevelLoad - floatingTime > 0.2f) {
				if(animationState.shortNameHash != RunJumpHash)
				{
					if (animationState.shortNameHash == singleJumpHash || animationState.shortNameHash == DoubleJumpHash) {
						if (controller.collisions.below) {	
							playerAnim.SetTrigger ("Run");
							floatingTime = Time.timeSinceLevelLoad;
							jumpCount = 0;
						}
					}
				}
				
			}
			GetInputs();	
			 // Reports the distance run as x position divided by 1000, e.g. x = 2500 sends 2.5.
			 if(AceEvents.AddDistance !=null) AceEvents.AddDistance( ThisTrans.position.x/1000,null);		

			// Falling below y = -2 means falling off the level; the Dead case takes over on the
			// next Update.
			if(ThisTrans.position.y < -2 )
			{
				if(AceEvents.playSingleshotsounds!=null)
				AceEvents.playSingleshotsounds("FallDown",null);
				presentstate = playerState2.Dead;
			}


			// Releasing W or Space while still rising fast caps the upward speed at
			// minJumpVelocity, cutting the jump short.
			if (Input.GetKeyUp (KeyCode.W) || Input.GetKeyUp (KeyCode.Space)) {
				if (velocity.y > minJumpVelocity) {
					velocity.y = minJumpVelocity;	
				}
			}

			if(ThisTrans.position.y >= maximumWorldHeight)
				ThisTrans.position = new Vector3 (ThisTrans.position.x, maximumWorldHeight, ThisTrans.position.z);				

			// The lower clamp applies only during the special power, keeping the boosted character
			// from dropping below MinimumWorldHeight.
			if(ThisTrans.position.y <= MinimumWorldHeight && Specialpower)
				ThisTrans.position = new Vector3 (ThisTrans.position.x, MinimumWorldHeight, ThisTrans.position.z);			

			// Gravity accumulates into velocity, and then the frame's displacement is scaled by
			// the special power multiplier before Controller2D resolves collisions.
			velocity.y += gravity * Time.deltaTime;
			controller.Move (velocity * Time.deltaTime * SpecialPowerSpeed, input, false);

			// Zeroing vertical speed on contact stops gravity from building up while standing or
			// after hitting a ceiling.
			if (controller.collisions.above || controller.collisions.below) {			
				velocity.y = 0;	
			}
			// Moves moveSpeed a tiny fraction of the way toward maxSpeed each frame (about 0.0067%
			// at 60 fps), so the speed climbs slowly from 6 toward 9.
			moveSpeed = Mathf.Lerp(moveSpeed,maxSpeed,Time.deltaTime * 0.004f);

			break;

		case playerState2.Dead: 
			// The guard makes the death setup run once: the game-end event fires 2 seconds later,
			// the magnet ends, and the Rigidbody2D becomes dynamic and unconstrained so physics
			// moves the body.
			if(!callDeadOnce)
			{
				playerAnim.SetTrigger ("Dead");
				StartCoroutine(AceHelper.waitThenCallback(2, 
				                                          ()=>{if(AceEvents.OnGameEnd!=null)AceEvents.OnGameEnd(null, null);
				} ));
				jumpCount = 0;
				switchOffMagnet();
				rigidbody.isKinematic = false;
				rigidbody.constraints = RigidbodyConstraints2D.None;
				callDeadOnce = true;
				
			}
			// Re-fires Dead while the Animator is still in Run, for frames where the earlier
			// trigger has not taken effect.
			if (animationState.shortNameHash == RunJumpHash) {
				playerAnim.SetTrigger ("Dead");
			}
			
			break;
			
		}
		// Hard floor at y = -10 applied in every state, so a dead body does not fall forever.
		if(ThisTrans.position.y <= -10f)
			ThisTrans.position = new Vector3 (ThisTrans.position.x, -10f, ThisTrans.position.z);

	}
	void OnJump()
	{		
			if (presentstate != playerState2.RunAndJump) {
				return;
			}
				// The first jump launches at minJumpVelocity (10 with defaults) and the second at
				// maxJumpVelocity (20), so the double jump is the stronger one.
				if (jumpCount==1) {
					playerAnim.SetTrigger ("DoubleJump");
						floatingTime = Time.timeSinceLevelLoad;
					velocity.y = maxJumpVelocity;
					jumpCount++;
				} else if (jumpCount == 0) {
					velocity.y = minJumpVelocity;
					jumpCount++;
					playerAnim.SetTrigger ("SingleJump");
					floatingTime = Time.timeSinceLevelLoad;
					
				}

	}
	void OnDown()
	{
		input.y = -1;
		// Pushes down at half the small jump speed (-5 with defaults). The Controller2D IsDown
		// flag is raised for 0.2 seconds only.
		velocity.y = -minJumpVelocity/2;
		controller.collisions.IsDown = true;
		StartCoroutine(AceHelper.waitThenCallback(0.2f, ()=>{controller.collisions.IsDown = false;} ));
	}

	void OnFingerDown()
	{
		if (presentstate != playerState2.RunAndJump) {
			return;
		}
		// Records where the press began, so later frames can measure a swipe from this point.
		firstMosusePos = Input.mousePosition;
	
			OnJump();
			SwipeStart = true;
	}
	void GetInputs()
	{	
		if (presentstate != playerState2.RunAndJump) {
			return;
		}
		//tap
		if ( Input.GetKeyDown(KeyCode.Space) ) {	
			
			OnFingerDown();
		}
		if (SwipeStart) 
		{
			float swipeY = (Input.mousePosition.y - firstMosusePos.y);
			float swipeX = (Input.mousePosition.x - firstMosusePos.x);
			// A swipe must travel a fifth of the screen, using integer division: on a
			// 1080-pixel-high screen, 216 pixels down triggers a drop. A rightward swipe of a
			// fifth of the width starts the power only with a full energy bar.
			if(  swipeY < -Screen.height/5 ) 
			{
				
				SwipeStart = false;	
				OnDown();
				
			}
			else if(swipeX >  Screen.width/5 && EnergyBarValue>0.999f)
			{
				Specialpower = true;
				SpecialPowerSpeed = 4;
				powerUp.SetActive(true);
				if(AceEvents.OnSpecialPowerActive!=null)
				AceEvents.OnSpecialPowerActive(null, null);	
				
				SwipeStart = false;
			}
		}


		// While canFire stays true, the power is re-activated every frame, which also resends
		// OnSpecialPowerActive each time.
		if(Input.GetKeyDown(KeyCode.E) || canFire)
		{
			Specialpower = true;
			SpecialPowerSpeed = 4;
			powerUp.SetActive(true);
			if(AceEvents.OnSpecialPowerActive!=null)
			AceEvents.OnSpecialPowerActive(null, null);
		}

		if (Input.GetKeyUp( KeyCode.Mouse0 ) || Input.GetKeyUp( KeyCode.Space  )) {
			SwipeStart = false;
		}
		if(Input.GetKeyDown(KeyCode.S ) || Input.GetKeyDown(KeyCode.DownArrow ) )
		{
			
			OnJump();

			// Down or S jumps first and then forces the drop 0.01 seconds later.
			StartCoroutine(AceHelper.waitThenCallback(0.01f, ()=>{ OnDown();} ));

		}

	}
	void BarrelPartical()
	{
		barrelPartical.SetActive(false);
	}

	void OnCollisionEnter2D(Collision2D Hit)
	{
		// Collisions are ignored during the respawn grace period and outside RunAndJump, so a dead
		// body does not die twice.
		if(ignoreCollision) return;

		if (presentstate != playerState2.RunAndJump) {
			return;
		}
		
		if(Hit.collider.name.Contains("Enemy") && !Specialpower)
		{
			// Landing on an enemy from above kills it and bounces. Resetting jumpCount to 0 before
			// OnJump makes the bounce a small first jump and leaves the double jump available.
			if(ThisTrans.position.y > Hit.collider.transform.position.y)
			{
				Hit.collider.GetComponent<EnemyContoller>().currentState = EnemyContoller.enemyStates.Dead;
				jumpCount = 0;
				OnJump();
				AceEvents.AceActionCall.Invoke("addBanannas", null);
				Debug.Log("AUTO JUMP:Collide with Enemy "+ThisTrans.position.y +" enemy y is " + Hit.collider.transform.position.y);
			}
			else
			{
				Debug.Log("Collide with Enemy "+ThisTrans.position.y +" enemy y is " + Hit.collider.transform.position.y);
				presentstate = playerState2.Dead;
			}
			
			if(AceEvents.playSingleshotsounds!=null)
			AceEvents.playSingleshotsounds("Enemy",null);
		}
		else if(Hit.collider.name.Contains("Rock") && !Specialpower)
		{
			presentstate = playerState2.Dead;
			if(AceEvents.playSingleshotsounds!=null)
			AceEvents.playSingleshotsounds("Rock",null);

			if(CurrentWorld == currentWorld.forest)
			{
				// Destroy takes effect at the end of the frame, so the rock is still reachable
				// when its AutoMoveAndRotate is disabled below.
				Instantiate(ForestRockPartical, Hit.contacts[0].point, Quaternion.identity);
				Destroy(Hit.gameObject);
			}
			else
			{
				Instantiate(IceRockpartical, Hit.contacts[0].point, Quaternion.identity);
				Destroy(Hit.gameObject);
			}
			Hit.gameObject.GetComponent<AutoMoveAndRotate>().enabled = false;
		}
		else if(Hit.collider.name.Contains("Rock") && Specialpower)
		{
			
			if(AceEvents.playSingleshotsounds!=null)
			AceEvents.playSingleshotsounds("Rock",null);
			
			if(CurrentWorld == currentWorld.forest)
			{
				Instantiate(ForestRockPartical, Hit.contacts[0].point, Quaternion.identity);
				Destroy(Hit.gameObject);
			}
			else
			{
				Instantiate(IceRockpartical, Hit.contacts[0].point, Quaternion.identity);
				Destroy(Hit.gameObject);
			}
			Hit.gameObject.GetComponent<AutoMoveAndRotate>().enabled = false;
		}

	}

	void OnTriggerEnter2D(Collider2D incoming)
	{
		if(ignoreCollision) return;

		if (presentstate != playerState2.RunAndJump) {
			return;
		}
		// Checked separately from the else-if chain below, in which only the first matching name
		// is handled, so branch order decides which case wins.
		if(incoming.name.Contains("startingWorld"))
		{			
			AceEvents.AceActionCall.Invoke("DestroyStartingWorld", null);
		}
		if(incoming.name.Contains("banana"))
		{	
			coinControl temp = incoming.GetComponent<coinControl>();
			temp.Pos = incoming.transform.position;
			temp.playerTaransform = ThisTrans;
			
			EnergyBarValue+=bannaCollectionValue;
			// Once energy passes 0.99 it snaps to exactly 1, which satisfies the 0.999 check
			// required to start the power by swipe.
			if(EnergyBarValue > 0.99f) 
			{
				if(AceEvents.EnergyActivateButton != null) AceEvents.EnergyActivateButton(null, null);	
				
				EnergyBarValue = 1;
				
				if(AceEvents.OnBananaFillAnimActivate!=null)
				AceEvents.OnBananaFillAnimActivate(null, null);						
			}

			if(AceEvents.playSingleshotsounds!=null)
			AceEvents.playSingleshotsounds("Banana",null);
			
			
			if(AceEvents.AddScore!=null)
				AceEvents.AddScore(1,null);
			
			if(AceEvents.Increasefillbar!=null)
				AceEvents.Increasefillbar(EnergyBarValue, null);	

			bannanaCount++;

			peelParticle.Emit(1);	
			bananaCounterParticle.Emit(1);

			peelParticle.startLifetime = 1;
			bananaCounterParticle.startLifetime = 1;

		}
		else if(incoming.name.Contains("Barrel") && !Specialpower)
		{
			incoming.gameObject.SetActive(false);
			GameObject fireBarrelClone = Instantiate (barrelPartical, ThisTrans.position +new Vector3(0,0,0), Quaternion.identity);
			if(AceEvents.playSingleshotsounds!=null)
			AceEvents.playSingleshotsounds("Barrel",null);
			Destroy(fireBarrelClone,1);
			
			// Without the power, a barrel empties the whole energy bar; with the power it is only
			// broken.
			EnergyBarValue = 0;
			
			if(AceEvents.EnergyDeActivateButton!=null)
			AceEvents.EnergyDeActivateButton(null, null);	
			
			if(AceEvents.Decreasefillbar!=null)
			AceEvents.Decreasefillbar(EnergyBarValue, null);	
			
			if(AceEvents.OnBananaFillAnimDeActivate!=null)
			AceEvents.OnBananaFillAnimDeActivate(null, null);		
		}
			else if(incoming.name.Contains("Barrel") && Specialpower)
			{
				incoming.gameObject.SetActive(false);
				GameObject fireBarrelClone = Instantiate (barrelPartical, ThisTrans.position +new Vector3(0,0,0), Quaternion.identity);
				if(AceEvents.playSingleshotsounds!=null)
				AceEvents.playSingleshotsounds("Barrel",null);
				Destroy(fireBarrelClone,1);
			}
		else if(incoming.name.Contains("Magnet"))
		{
			MagnetPower.SetActive(true);
			MagnetPartical.SetActive(true);
			
			if(AceEvents.playSingleshotsounds!=null)
			AceEvents.playSingleshotsounds("Magnet",null);
			
			AceEvents.playloopsounds("MagnetLoop",null);
			incoming.gameObject.SetActive(false);
			int time = 10;
			// Magnet time grows 5 seconds per stored "Magnet" level: level 2 gives 10 + 10 = 20
			// seconds.
			time += (5*PlayerPrefs.GetInt("Magnet", 0));
			// Cancelling first restarts the timer, so picking up another magnet extends rather
			// than stacks the shut-off.
			CancelInvoke("switchOffMagnet");
			Invoke("switchOffMagnet",time);
			AceEvents.OnPlayerMagnetPickUp(time,null);
		}
		else if(incoming.name.Contains("Wood") && !Specialpower)
		{			
			Instantiate (WoodPartical, ThisTrans.position +new Vector3(0,0,0), Quaternion.identity);

			if(AceEvents.playSingleshotsounds!=null)
			AceEvents.playSingleshotsounds("Wood",null);

			// The push up and forward is applied as the state turns to Dead; the Dead case then
			// frees the body for physics.
			rigidbody.AddForce(new Vector2(75,150));
			presentstate = playerState2.Dead;
			
		}
		else if(incoming.name.Contains("StandingRock") && !Specialpower )
		{
			incoming.gameObject.SetActive(false);
			
			if(CurrentWorld == currentWorld.forest)
			{
				Instantiate (StandingRockPartical, ThisTrans.position +new Vector3(0,0,0), Quaternion.identity);
				if(AceEvents.playSingleshotsounds!=null)
				AceEvents.playSingleshotsounds("Rock",null);
			}
			else
			{
				Instantiate (IceStandingRockPartical, ThisTrans.position +new Vector3(0,0,0), Quaternion.identity);
				if(AceEvents.playSingleshotsounds!=null)
				AceEvents.playSingleshotsounds("Rock",null);
			}

			rigidbody.constraints = RigidbodyConstraints2D.FreezePositionX;
			rigidbody.constraints = RigidbodyConstraints2D.None;
			presentstate = playerState2.Dead;
			
		}
		else if(incoming.name.Contains("StandingRock") && Specialpower)
		{
			incoming.gameObject.SetActive(false);
			
			if(AceEvents.playSingleshotsounds!=null)
			AceEvents.playSingleshotsounds("Rock",null);
			
			if(CurrentWorld == currentWorld.forest)
			{
				Instantiate (StandingRockPartical, ThisTrans.position +new Vector3(0,0,0), Quaternion.identity);
				
				Destroy(incoming.gameObject);
			}
			else
			{
				Instantiate (IceStandingRockPartical, ThisTrans.position +new Vector3(0,0,0), Quaternion.identity);
				Destroy(incoming.gameObject);
				
			}
		}
			else if(incoming.name.Contains("RockTrigger") && Time.timeSinceLevelLoad - lastRockTime > 1 )
			{
				GameObject go;
				
				if(CurrentWorld == currentWorld.forest)
				{
					// Spawns at most one random rock per second, 40 units ahead and 1 up, and
					// removes it after 15 seconds.
					go = ForestRocks[Random.Range(0,ForestRocks.Length)];
				}
				else
				{
					go = IceRocks[Random.Range(0,IceRocks.Length)];

				}
				GameObject temp = Instantiate(go, ThisTrans.transform.position + new Vector3(40,1,0), Quaternion.identity);
				Destroy(temp,15.0f);

				lastRockTime = Time.timeSinceLevelLoad;
			}
			else if(incoming.name.Contains("ChangeWorld_ICE"))
			{
				CurrentWorld = currentWorld.ice;
				// Later rock and standing-rock effects choose their forest or ice particle prefab
				// from CurrentWorld.
				Gamecontroller.Static.swithcParticles(CurrentWorld);
				
			}
			else if(incoming.name.Contains("ChangeWorld_Forest"))
			{
				CurrentWorld = currentWorld.forest;
				Gamecontroller.Static.swithcParticles(CurrentWorld);
			}

		}
	void switchOffMagnet()
	{	
		
		MagnetPower.SetActive(false);
		if(AceEvents.stoploopsounds!=null)
		AceEvents.stoploopsounds("MagnetLoop",null);	
		MagnetPartical.SetActive(false);
	}
	void OnButtonDown(object obj, System.EventArgs args)
	{
			// Buttons are told apart by the text of the sender, so any sender whose string
			// contains "Jump" acts as a jump press.
			if(obj.ToString().Contains("EnergyActivateButton"))
			{
				canFire = true;
			}
					
			if(obj.ToString().Contains("Jump"))
			{
				OnFingerDown();
			}
	
	}
	void OnButtonUp(object obj, System.EventArgs args)
	{
		if(obj.ToString().Contains("EnergyActivateButton"))
		{
			canFire = false;
		}
	}
		
}
