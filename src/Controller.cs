using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using BehaviorDesigner.Runtime;
using UnityStandardAssets.CrossPlatformInput;

public class Controller : Animal
{

	//base move speed
	public int speed;
	//base attack power
	public int damge;
	//base health at full
	public int Health;
	//Death switch
	public bool IsDeath;
	//flag for if player or enemy
	public bool IsEnemy;
	//Flag for if player is hit
	public bool IsHit;
	
	//Pounce attack speed 
	public float RunSpeed;
	//Run effect infront of player
	public GameObject SpeedEffect;
	//reference to effect when pee
	public GameObject PeeEffect;
	//reference to effect when mate
	public GameObject MateEffect;
	//reference to effect shown while resting
	public GameObject FlyEffect;

	//FlagForJump
	public bool m_Jumping;
	//FlagForGrounded
	public bool m_IsGrounded;
	//Reference to camera system with smooth follow component
	public SmoothFollow CameraSmoothFollow;
	public AudioClip RoarSound;
	
	//idle time before switching to rest state
	private float runtime;
	//jump force for rigidbody
	public float JumpForce = 5f;

	//reset base speed for eact jump
	private float StoreRunSpeed;
	//Flag for when player is idle sleeped after awake 
	public bool isSleeping;
	//Flag for when player is awake
	public bool isWakeUp;
	//Flag for when player's peeing
	public bool isPee;
	//Flag for when player's roaring
	public bool isRoar;
	//Flag for when player's mating
	public bool isMate;
	//Flag for when player's resting
	public bool isResting;
	//Flag for detecting distance of object in electric attack
	private float ElectricObjDistance;
	//Flag for electric attack sequance started
	public bool isElectricAttack;
	//Flag for when player's grabbed prey
	public bool isGrabed;
	//Reference for electricly attacked animal
	public GameObject LockedObject;
	//Flag for locked selected animal on electric attack
	private bool measureDistance;
	//Flag for storing first time move is activated
	private bool FirstTimeMove;
	//Flag for checking if eating
	public bool eating;
	//Flag for checking if drinking
	private bool drinking;
	//Flag for storing current progress
	public float CurrentEatUnits;
	//Flag for storing max eat or drinking limit
	public float maxEatUnits;
	//Variable for storing move value
	private Vector2 _Move;
	//Variable for storing rigidbody of unit
	private Rigidbody PlayerRigidbody;
	//Variable for storing CapsuleCollider of unit
	private CapsuleCollider m_Capsule;
	//Variable for storing position 
	private Vector3 PlayerPosition;
	//Flag for active player unit
	public bool isActive;
	//Flag for active AI
	public bool isAIActive;
	//Flag for stamina usage on sprint 
	private bool staminaRecord;
	//Flag for electric attack activation on click button
	public bool activeElectricAttack;
	//Flag for attacking status
	private bool isAttacking;
	//Variable for storing groundContactNormal
	private Vector3 m_GroundContactNormal;
	
	//Effect prefab shows at unit back top when running
	private GameObject RunEffect;
	//Foot effect child reference
	private GameObject FootEffect;

	private ParticleSystem surfaceWaterEffect;
	
	private ParticleSystem waterEffectTop;
	private float delay;
	private float currentTime;
	//starting time of stamina cosumption
	private float startTime;
	private bool down;
	
	private LevelManager levelManager;
	private PlayerHealthSystem PlayerHealth;
	private PlayerStatsSystem PlayerStats;
	private PlayerCollisionSystem _collisionSystem;
	private PlayerController _PlayerController;
	public BehaviorTree PartnerAI;

	public BehaviorTree EnemeyAI;
	
	protected CharacterController controller;
	protected Transform playerTransform;
    private Vector3 moveDirection = Vector3.zero;
	public float WalkSpeed = 3f;
	public float SprintSpeed = 130f;
	public float stickToGroundHelperDistance = .5f; // stops the character
	public float groundCheckDistance = 0.01f;
	//to enable or disable walk mode
	public bool canRun = true; 
	public string DataKey;
	public string Data;
	public string Name;
	private string Gender;
	private Vector3 StartPosition;
	private string TintColor;
	//Reference for grabbed object on whale
	public Transform GrabPoint;
	//Reference for attacked object show on unit top
	public Transform AttackPoint; 
	//Reference for male shark
	public Material Male;
	//Reference for female shark
	public Material Female;
	//offset between unit rotation and foot effect rotation
	private float offset;
	//distance to the electric attack target when locked
	private float StarDistance;
	//claw splash number shown after special attack
	private int ClawNumber;
	//starting time of eating or drinking
	private float eatStartTime;
	//elapsed time of eating or drinking
	private float eatCurrentTime;

	public void Start()
	{
		// Enemy units skip all setup, and FixedUpdate also returns at once for them. None of the
		// cached references below are set on an enemy.
		if (IsEnemy)
		{
			return;
		}
		
		_collisionSystem = GetComponent<PlayerCollisionSystem>();
		//initialization of PlayerStatsSystem
		PlayerStats = GetComponent<PlayerStatsSystem>();
		//initialization of PlayerController
		_PlayerController = GetComponent<PlayerController>();
		//Find reference of level manager with tag
		levelManager = GameObject.FindWithTag ("LevelManager").GetComponent<LevelManager>();
		//Calling method to set pride on save data
	    levelManager.gameObject.GetComponent<PlyerSaveData>().SetPride();
		//Create run effect prefab and store at bottom of back of unit
		RunEffect = (GameObject)Instantiate(Resources.Load("Effects/RunEffect"),transform.position,new Quaternion(180f,0,0,1));
		//Assigning Controller of CharacterController type with CharacterController component
		controller = GetComponent<CharacterController>();
		//Storing reference of unit transform
		playerTransform = transform;
		//storing reference of surfaceWaterEffect particle of child unit by name
		surfaceWaterEffect = playerTransform.FindChild("SurfaceWaterEffect").GetComponent<ParticleSystem>();
		//storing reference of waterEffectTop particle of child unit by name
		waterEffectTop = playerTransform.FindChild("WaterEffectTop").GetComponent<ParticleSystem>();
		//assigning parent transform to runEffect
		RunEffect.transform.parent=gameObject.transform;
		//Disbling RunEffect gameObject
		RunEffect.SetActive(false);
		//assiging FootEffect if foot is exist
		if(gameObject.transform.FindChild("foot")){
			FootEffect = gameObject.transform.FindChild("foot").gameObject;
		}
		//Storing reference of animator component
		CharactorAnimator = GetComponent<Animator>();
		//Storing reference of character controller
		m_Capsule = GetComponents<CapsuleCollider>()[0];
		//Storing reference of rigidbody
		PlayerRigidbody = GetComponent<Rigidbody>();
		//importing reference of smooth follower
		CameraSmoothFollow = Camera.main.GetComponent<SmoothFollow> ();
		//Calling method to store speed for sprint
		setSpeed (speed);
		//Calling method to set health 
		setHealth (Health);
		//Calling method to add damage
		setDamageAmount (Constants.PlayerMakeDamage + (UserPrefs.dexterity - 4));
		//Stroing runn speed of pounce
		RunSpeed = Constants.PlayerRunSpeed + (UserPrefs.Agility-4);
		//storing unit position
		PlayerPosition = transform.position;
		//storing basic speed for player
		StoreRunSpeed = WalkSpeed;
		//Running time given by idle time after unit arrive cave
		runtime = 2f;
		//Delay for reducing stam.
		delay = Constants.StaminaDescreaseLevel[UserPrefs.CurrentLevel];
		//initial falsh flag for sleeps are set by default to not
		isSleeping = false;
		//initial falsh flag for mate are set by default to not
		isMate = false;
		//initial falsh flag for pee are set by default to not
		isPee = false;
		//awaken trigger
		isWakeUp = true;
		//Initial flag for player hit are not hit
		IsHit = false;
		//Falg for checking if unit on ground 
		m_IsGrounded = true;
		//Looking for partner AI if any
		if(!isActive){
			PartnerAI.SetVariableValue("Self", gameObject);
			PartnerAI.SetVariableValue("MainPlayer", GameObject.FindWithTag("Player"));
		}
		//Calling stat system to reset all stats on gameobject
		PlayerStats.setActivePlayerAtTop();
		//Calling method to set all health data
		Invoke("setHelathForAll",.1f);
	}

	//create a data key and set all data
	public void SetData()
	{
		// Data holds at least five '|'-separated fields in this order: key, name, gender,
		// position, tint. With fewer fields the indexing throws before anything is applied.
		string[] split =  Data.Split('|');
		DataKey = split[0];
		Name = split[1];
		Gender = split[2];
		// The position field must be in the "(x, y, z)" form that getVector3 parses.
		StartPosition = getVector3(split[3]);
		TintColor = split[4];
		
		name = Name;

		// The "F" check runs second, so a value containing both letters ends up female. A value
		// with neither letter leaves isFemale as it was.
		if(Gender.Contains("M"))
		{ 
			this.isFemale = false;
		}
		if(Gender.Contains("F"))
		{
			this.isFemale = true;
		}

		gameObject.transform.position = StartPosition;

		Color c;
		// An unparsable tint leaves the mesh colour unchanged. Position and name are still
		// applied.
		if( Color.TryParseHexString(TintColor, out c))
		{
			gameObject.transform.FindChild("Shark").GetComponentInChildren<SkinnedMeshRenderer>().material.color = c ;
		}

	}

	public void SetTexture(bool isMale)
	{
		if (isMale) {
			gameObject.transform.FindChild("Shark").GetComponentInChildren<SkinnedMeshRenderer>().material = Male ;
		}
		if (!isMale) {
			gameObject.transform.FindChild("Shark").GetComponentInChildren<SkinnedMeshRenderer>().material = Female ;
		}
	}

	//Save the unit and data
	public void SaveData()
	{
		// A unit with no key (serialised as "") gets one built from its name plus a random
		// integer from 1 to 14, since the int upper bound is exclusive. For example, "Rex" becomes
		// "Rex7". Two units with the same name can get the same key.
		if(string.IsNullOrEmpty(DataKey))
		{
			DataKey = name+Random.Range(1,15);
		}

		if(isFemale)
		{
			Gender ="F";
		}else{
			Gender ="M";
		}

		// The colour is written as RGB hex only, so alpha is not saved. SetData reads it back
		// through TryParseHexString.
		GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>().SaveUnit(DataKey, Name, Gender, transform.position, gameObject.transform.FindChild("Shark").GetComponentInChildren<SkinnedMeshRenderer>().material.color.ToHexStringRGB() );

	}

	//Invoke methodto convert string to vector3
	Vector3 getVector3(string rString){
		// This drops the first and last character and splits the rest on commas. For example,
		// "(1.5, 2, -3)" becomes 1.5, 2 and -3. It needs exactly that wrapping and at least three
		// parts. float.Parse uses the current culture, so a comma decimal separator breaks the
		// split.
		string[] parts = rString.Substring(1,rString.Length-2).Split(',');
		float x = float.Parse(parts[0]);
		float y = float.Parse(parts[1]);
		float z = float.Parse(parts[2]);
		return new Vector3(x,y,z);
	}
	public void StartCallWhenPlayerChange(){
		//for pack
		foreach (var unit in FindObjectsOfType<Controller>()) {
			if(unit.PartnerAI.enabled){
				//set variable value to player and target for leader follow
			  unit.PartnerAI.SetVariableValue("Self", unit.gameObject);
			  unit.PartnerAI.SetVariableValue("MainPlayer", GameObject.FindWithTag("Player"));
			  unit.PlayerRigidbody = unit.GetComponent<Rigidbody>();
			  unit._collisionSystem = unit.GetComponent<PlayerCollisionSystem>();
			}
		}

		//for enemy
		foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			// Every object tagged "Enemy" must carry a BehaviorTree, or this throws.
			enemy.GetComponent<BehaviorTree>().SetVariableValue("PlayerTarget", GameObject.FindWithTag("Player"));
		}
		
	}
	//Method to set health of unit in game scene
private void setHelathForAll()
	{
		// The stats handler is read here rather than in Start, after setActivePlayerAtTop has run.
		PlayerHealth = PlayerStats.PlayerStatsHandler;
		PlayerHealth.setHealth(getHealth(),Health);
	}

	//Non render loop 
	void FixedUpdate()
	{
		//Checking for disble attack mechnism
		if (IsEnemy)
		    return;

		//Checking for lead status only active cat
		if (!isActive)
		    return;

		//Checking when on surface and attched surface showing jump button
		if (GetComponent<RotatePlayerUpDown>().isOnSurface && m_IsGrounded) {
			// The jump button shows only while on the surface and grounded. Any other state hides
			// it each fixed step.
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Jump");
		} else {
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Jump");
		}
		//if jump true and is not grounded. hide jump and lerp up to 20
		if (m_Jumping && !m_IsGrounded) {
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Jump");
			// The lerp target is always 20 above the current height, so each step rises about
			// deltaTime × 20. At a 0.02 s step that is 0.4 units. It keeps rising until
			// setJumpDown clears m_Jumping.
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (transform.localPosition.x, transform.localPosition.y + 20, transform.localPosition.z), Time.deltaTime * 1f);
		}

		//if jump false and is not grounded. unit push down to 10
		if (!m_Jumping && !m_IsGrounded) {
			// After the jump flag clears, the unit sinks about deltaTime × 10 per step (0.2 units
			// at 0.02 s) until RevertJump sets it grounded again.
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (transform.localPosition.x, transform.localPosition.y - 10, transform.localPosition.z), Time.deltaTime * 1f);
		}
		// if electrix attack and new target 
		if (isElectricAttack && measureDistance) {
			ElectricObjDistance = Vector3.Distance (transform.position, LockedObject.transform.position);
			//lerp position to taget and aim to target object
			transform.position = Vector3.Lerp (transform.position, LockedObject.transform.position, Time.deltaTime * 2f);
			transform.LookAt (LockedObject.transform.position);
			//trigged electric effect
			if (StarDistance > 80 && ElectricObjDistance < 25) {
				measureDistance = false;
				ElectricJumpEffect ();
			}
			
			if (StarDistance <= 80 && StarDistance > 30 && ElectricObjDistance < 18) {
				measureDistance = false;
				ElectricJumpEffect ();
			}
			
			// Any step where this last band does not fire ends here. While homing, the ground
			// check, input, stamina and rest timers are all skipped.
			if (StarDistance <= 30 && ElectricObjDistance < 9) {
				measureDistance = false;
				ElectricJumpEffect ();
			} else {
				return;
			}
		}

		GroundCheck ();

		// Eating and drinking input is only read while not jumping.
		if (!m_Jumping) {
			//Calling method for check status of eating
			EatingProgress ();
			//Calling method for check status of drinking
			DrinkingProgress ();
			
			//reset all animation and moveMent
			if (!isWakeUp || isSleeping || isPee || isMate || drinking || eating || _collisionSystem.ishitRagdoll) {
			    return;
			}

			//Checking for attacking
			if (isAttacking) {
				return;
			
			}

			//Decrease stamina while sprinting forward
			if (staminaRecord && _Move.y > 0f) {
				DescreasePlayerStamina ();
			}

			//Revert back walk speed to base and trigger flag for deativated sprint button
			if (PlayerStats.getCurrentStamina () <= 0) {
				ResetStamina ();
			}
			//attack button press
			if (Input.GetKey (KeyCode.Space)) {
				AttackButtonPress ();

			}
			//Controll of movement speed of by joystick axis
			if (!isResting) {
				// Steering input is ignored while resting, but forward input is still read so it
				// can wake the unit below.
				_Move.x = CrossPlatformInputManager.GetAxis ("Horizontal");
			}
			_Move.y = CrossPlatformInputManager.GetAxis ("Vertical");
			if (isActive && !(IsDeath || isResting)) {
				//Player movement as per direction
				PlayerMovement (_Move);
			}

			//Smooth transition for run effect
			smoothTransition ();

		}
		
		//Reset resting with all rest trigger flag set to false 
		if (isPee || _collisionSystem.isSwim || isMate || IsDeath || eating || isAttacking || (_collisionSystem.TargetObject != null) || isGrabed) {
			// Any busy or threatened state cancels the pending rest timer. The IsInvoking guard
			// keeps ResetResting from being queued again every step.
			CancelInvoke ("GoToRestMode");
			if (isResting) {
				if (!IsInvoking ("ResetResting")) { 
					Invoke ("ResetResting", .1f); 
				}
			}
		}
		//Update stamania on sprint
		if ((_collisionSystem.isSprint && _Move.y == 0) || !_collisionSystem.isSprint) {
			IncreasePlayerStamina ();
		}

		if (_Move.y == 0) {
			if (!isResting || !isPee || !_collisionSystem.isSwim || !isMate || !IsDeath || !eating || !isAttacking || (_collisionSystem.TargetObject == null) || !isGrabed) {
				//Go to rest mode if idle for 10 seconds
				if (!IsInvoking ("GoToRestMode")) { 
					Invoke ("GoToRestMode", 10f); 
				}
			}
			
		} else {
			// Any forward or back input cancels the idle timer and ends resting 0.1 s later.
			CancelInvoke ("GoToRestMode");
			if (isResting) {
				if (!IsInvoking ("ResetResting")) { 
					Invoke ("ResetResting", .1f); 
				}
			}
		}

	}
	//Revert to normal speed and normal camera position
	public void ResetStamina(){
		// These four fields together define "not sprinting". Setting only some of them leaves the
		// drain or the camera zoom running.
		_collisionSystem.isSprint = false;
		staminaRecord = false;
		WalkSpeed = StoreRunSpeed;
		down = false;

		SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Sprint","sprint-up");

	}
	//Smooth change in camera from nomal position 
	private void smoothTransition(){
		
		// While sprinting, the field of view widens at 20 degrees per second until just past 80.
		// Otherwise it narrows back toward 70. A full swing of 10 degrees takes about 0.5 s. The
		// sky and ground cameras must exist by these names.
		if (down && Camera.main.fieldOfView <= 80 ) {
			
			Camera.main.fieldOfView = Camera.main.fieldOfView + (Time.deltaTime * 20);
			GameObject.Find ("skyCam").GetComponent<Camera> ().fieldOfView = Camera.main.fieldOfView + (Time.deltaTime * 20);
			GameObject.Find ("GroundCam").GetComponent<Camera> ().fieldOfView = Camera.main.fieldOfView + (Time.deltaTime * 20);
		}
	
		if (!down && Camera.main.fieldOfView > 70 ) {
			
			Camera.main.fieldOfView = Camera.main.fieldOfView - (Time.deltaTime * 20 );
			GameObject.Find ("skyCam").GetComponent<Camera> ().fieldOfView = Camera.main.fieldOfView - (Time.deltaTime * 20);
			GameObject.Find ("GroundCam").GetComponent<Camera> ().fieldOfView = Camera.main.fieldOfView - (Time.deltaTime * 20);
		}
		
	}

	//Move unit forward smoothly
	private void JumpForword(){
		
		Vector3 target = this.transform.position;
		
		target.z= target.z +   40;
		
		
		this.transform.position = Vector3.Lerp(this.transform.position, target, 3*Time.deltaTime);
		
	}
	//Reseting rotation of camera to zero when player move.
	private void ResetCameraRotationOnMove(){

		
		// The camera yaw eases back toward zero at 25 degrees per second from either side.
		if (CameraSmoothFollow.RotationY > 0) {
			CameraSmoothFollow.RotationY = CameraSmoothFollow.RotationY - (25 * Time.deltaTime);
		}else if(CameraSmoothFollow.RotationY < 0){
			CameraSmoothFollow.RotationY = CameraSmoothFollow.RotationY  + (25 * Time.deltaTime);
		}else if(CameraSmoothFollow.RotationY <1 && CameraSmoothFollow.RotationY >-1){
			CameraSmoothFollow.RotationY = 0; 
		}	
	}

	//Player goes to rest if idle for 10 Secs after first touch
	void GoToRestMode(){
		// Resting begins only if, after 10 s, the unit is still not moving, attacking or flagged
		// as hit.
		if (_Move.y == 0 && !isAttacking && !IsHit ) {
			//Resting has high priority to all other wait mode or ideal mode 
			isResting = true;
			if(FlyEffect){
				FlyEffect.SetActive(true);	
			}
			
			PlayAnimation ("Rest");
		}
	}
	//Hiding blood splash after being attacked
	void ResetHit(){
		IsHit = false;
		SingletonForScripts<UIReferenceManager>.Instance.HideButton("BloodSplash");
	}
	//Reset attack trigger
	void ResetAttack(){
		isAttacking = false;
	}
	//On time travel TimeTravel is Sleep Button
	void StartTimeTravel()
	{
		// disable owned other player
		foreach (GameObject PlayerPartner in GameObject.FindGameObjectsWithTag("PlayerPartner")) {
			
			// Partners are put to sleep for the time-travel sequence and woken again in
			// ResetWakeup.
			PlayerPartner.GetComponent<Controller>().SleepPlayerPartner(true);
       	}
		
		SingletonForScripts<GameManager>.Instance.Start_TimeTravel();
		// The wake-up follows 6 s after time travel starts, and the HUD returns 1 s after that.
		Invoke("EndTimeTravel",6.0f);
	}
	//Once time travel complete call EndTimeTravel resets and player awaken
	void EndTimeTravel()
	{
		levelManager.IncreaseInXp (Constants.XpSleep);
		Invoke("ResetWakeup",1.0f);
		PlayAnimation("Wakeup");
	}
	//Resetting awaken mode Enabling associated hud and assinging idle mode to ther player unit
	void ResetWakeup()
	{
		isWakeUp = true;
		SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
		SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sleep");
		// enable owned other player
		foreach (GameObject PlayerPartner in GameObject.FindGameObjectsWithTag("PlayerPartner")) {
			
			PlayerPartner.GetComponent<Controller>().SleepPlayerPartner(false);
			
		}


	}
	//Setting false to eating trail
	void ResetEating()
	{
		eating = false;
	}
	//Rethering back from drinking
	void ResetDrinking()
	{
		
		// Drinking while below half thirst gives 25 XP, otherwise 2. For example, with MaxThirst
		// 100, a current thirst of 49 earns 25.
		if(PlayerStats.CurrentThirst < PlayerStats.MaxThirst*2/4){
			levelManager.IncreaseInXp (25);
			
		}else{
			levelManager.IncreaseInXp (2);
		}
		PlayerStats.IncreaseInThirst (9);
		SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("Water");
		drinking = false;
	}
	
	//Enable pee particle
	void Startpee ()
	{ 
		PeeEffect.SetActive (true);
	}
	//Resetting roar pose
	void ResetRoar ()
	{ 
		// Roar reuses isPee to freeze movement, so clearing both here ends the roar.
		isPee = false;
		isRoar = false;
	}
	//Resetting pee pose 
	void ResetPee ()
	{ 
		levelManager.IncreaseInXp (Constants.XpMarkArea);
		SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
	    SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sleep");
		PeeEffect.SetActive (false);
		isPee = false;
	}
	//Resetting mate pose
	void ResetMate ()
	{ 
		// The mate reset only runs when a MateEffect is assigned. Without one, isMate stays set
		// and movement stays frozen.
		if (MateEffect) {
			isMate = false;
			if (_collisionSystem.MateObject) {
				// This restores the partner's AI, collider and physics, which MateScene switched
				// off.
				_collisionSystem.MateObject.GetComponent <Controller> ().PartnerAI.enabled = true;
				_collisionSystem.MateObject.GetComponent <CapsuleCollider> ().enabled = true;
				_collisionSystem.MateObject.GetComponent <Rigidbody> ().isKinematic = false;
			}
			
			MateEffect.SetActive (false);
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
			Camera.main.GetComponent<SmoothFollow> ().RotationY = 0f;
			Camera.main.GetComponent<SmoothFollow> ().distance = 8f;
			_collisionSystem.MateObject = null;

		}
	}
	//Reseting rest pose
	void ResetResting ()
	{ 
		if (FlyEffect) {
			FlyEffect.SetActive (false);
		}
		isResting = false;
	}
	//Calling methond of player movement based Joystick direction
	void PlayerMovement (Vector2 Direction)
	{
		//assigning Character Controller transfroms to variable PlayerPosition
		PlayerPosition = transform.position;
		// PlayerPosition is kept 10 units below the unit.
		PlayerPosition.y = PlayerPosition.y - 10f;
		//Condition for player forword 
		if (Direction.y <= 0) {
			//Checking if unit is on suface and landed then enable sound
			if (GetComponent<RotatePlayerUpDown>().isOnSurface) {
				SingletonForScripts<SoundManager>.Instance.runSoundToggle = true;
				RenderSettings.fog = false; 
			} else {
				RenderSettings.fog = true;
				SingletonForScripts<SoundManager>.Instance.runSoundToggle = false;
			}
		}
		//Condition for player forword 


		if (Direction.y > 0) {
			//Checking if unit is on suface and landed then enable run sound and trigger flag for rendundent fog
			if (GetComponent<RotatePlayerUpDown>().isOnSurface) {
				RenderSettings.fog = false;
				SingletonForScripts<SoundManager>.Instance.playAnimalSound("Run");
				
			} else {
				RenderSettings.fog = true;
				SingletonForScripts<SoundManager>.Instance.playAnimalSound("RunFast");
			}

			// Touch camera control is turned off while moving forward and given back when stopped.
			Camera.main.GetComponent<TouchCamera> ().enabled = false;
			//calling method for camera correction
			ResetCameraRotationOnMove ();

			//Tutorial event for Tutorial Analytics

			if (!FirstTimeMove) {
				// The tutorial analytics event fires only once per Controller instance.
				FirstTimeMove = true;
				SingletonForScripts<GAManager>.Instance.LogDesignEvent ("Tutorial:JoystickMove");
			}
		} else {
			//Enable camera control on player stop
			Camera.main.GetComponent<TouchCamera> ().enabled = true;
			//stop run sound of animal
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Stop");
			//stop the water effect
			surfaceWaterEffect.Stop ();
			waterEffectTop.Stop ();

		}

		//Condition to move forword while half joystich forword press
		if (Direction.y > 0  && Direction.y <0.5f) {
			
			//restricting transform.position.y to minimum -2 and max is 240
			playerTransform.position = new Vector3 (playerTransform.position.x, Mathf.Clamp (playerTransform.position.y, -2, 240), playerTransform.position.z);
			surfaceWaterEffect.Stop ();
			waterEffectTop.Stop ();

			//move direction is set
			moveDirection = new Vector3 (0, 0, 1.5f);
			moveDirection = transform.TransformDirection (moveDirection);
			//Multiplied by speed of player
			moveDirection *= WalkSpeed;
			
			//Unit movementbased on move direction
			controller.Move (moveDirection * Time.deltaTime);

		} else if (Direction.y >= 0.5f) {//Condition to move forword while full joystich axis forwordpress

			//restricting transform.position.y to minimum -2 and max is 240
			playerTransform.position = new Vector3 (playerTransform.position.x, Mathf.Clamp (playerTransform.position.y, -2, 240), playerTransform.position.z);
			//Enable water effect for top
			if (GetComponent<RotatePlayerUpDown>().isOnSurface) {
				waterEffectTop.Play ();
			}
			surfaceWaterEffect.Play ();

			moveDirection = new Vector3 (0, 0, 1.5f);
			moveDirection = transform.TransformDirection (moveDirection);
			
			moveDirection *= WalkSpeed;
			
			controller.Move (moveDirection * Time.deltaTime);
		}
		
		//Calling for player swing
		PlayerRotation ();
		//Calling for Animation walk
		PlayAnimationWalk (Direction.y);
		//calling method for push down player to great positon
		StickToGroundHelper ();
	}
	//Showing run effect below unit
	void ShowRunEffect (float value)
	{ 
		if (RunEffect == null) {
			return;
		}

		//calculating offset
		if (FootEffect) {
			// The offset is the difference in degrees between the unit's yaw and the foot
			// particles' start rotation, which is stored in radians.
			offset = transform.eulerAngles.y - FootEffect.GetComponent<ParticleSystem> ().startRotation * Mathf.Rad2Deg;
		}
		//After unit run foot effect is false by default
		if (FootEffect) {
			if (value > 0) {
				FootEffect.SetActive (true);
				// Particle start rotation is in radians, hence the Deg2Rad conversion.
				FootEffect.GetComponent<ParticleSystem> ().startRotation = transform.eulerAngles.y * Mathf.Deg2Rad;
				FootEffect.transform.GetChild (0).GetComponent<ParticleSystem> ().startRotation = transform.eulerAngles.y * Mathf.Deg2Rad;
			} else {
				FootEffect.SetActive (false);
			}
		}
		//after unit run show run effect  is true by default
		if (value > 0.5f && !isGrabed) {
			RunEffect.SetActive (true);
		} else {
			RunEffect.SetActive (false);
		}
	}
	//Trigger of jump
	void PlayerJump ()
	{
		PlayerRigidbody.drag = 0;
		//Taking reference of constan added time to jump
		PlayerRigidbody.velocity = new Vector3 (PlayerRigidbody.velocity.x, 0, PlayerRigidbody.velocity.z);
		PlayerRigidbody.AddForce (new Vector3 (0, JumpForce, 0), ForceMode.Impulse);
	}
	//Pushing down player transform values to restrict y position is maintain
	void StickToGroundHelper ()
	{
		RaycastHit hitInfo;
		// Anything within 1 unit below forces a downward velocity of 5, keeping the unit pressed
		// to the ground.
		if (Physics.Linecast (transform.position, new Vector3 (transform.position.x, transform.position.y - 1.0f, transform.position.z), out hitInfo)) {
			PlayerRigidbody.velocity = new Vector3 (PlayerRigidbody.velocity.x, -5f, PlayerRigidbody.velocity.z);
		}
	}
	//Ground check keeps unit stuck to ground
	void GroundCheck ()
	{
		StickToGroundHelper ();
	}

	//Player rotation based on Horizontal axis{-1,1} of joystick
	void PlayerRotation ()
	{
		// Full horizontal stick turns the unit 70 degrees per second.
		transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y + 70 * Time.deltaTime * CrossPlatformInputManager.GetAxis ("Horizontal"), transform.rotation.eulerAngles.z);
	}
	//Method to play walk and run animation of player

	public void PlayAnimationWalk (float value)
	{
		// A unit carrying prey that is stopped or backing plays the sneak-carry blend and skips
		// the water effect.
		if (isGrabed && value <= 0) {
			CharactorAnimator.SetFloat ("Walk", value);
			CharactorAnimator.SetFloat ("Sneak", 1);
			return;
		} else {
			if (_collisionSystem.isSprint) {
				CharactorAnimator.SetFloat ("Walk", value);
			} else if (!_collisionSystem.isSprint) {
				// Without sprint, the Walk blend is capped at 0.5, so the full run animation
				// appears only while sprinting.
				if (value > 0.5f) {
					CharactorAnimator.SetFloat ("Walk", 0.5f);
				} else {
					CharactorAnimator.SetFloat ("Walk", value);
				}
			}

		// Check for snek or water recuoirtes few conditions based on player 
			if (_collisionSystem.isSneak) {
				if (value > 0) {
					CharactorAnimator.SetFloat ("Sneak", 0.5f);
				} else if (value < 0) {
					CharactorAnimator.SetFloat ("Sneak", -0.5f);
				} else if (value == 0) {
					CharactorAnimator.SetFloat ("Sneak", 0);
				
				}
			} else if (_collisionSystem.isSwim) {
				CharactorAnimator.SetFloat ("Sneak", 1);
			
			} else {
				CharactorAnimator.SetFloat ("Sneak", 0);
			}

		}
		PlayWaterEffect (value);
	}
	//Enable waterEffect if player's moving 
	private void PlayWaterEffect(float value){
		// Units without a "WaterEffect" child skip this entirely.
		if (!gameObject.transform.FindChild ("WaterEffect")) {
			return;
		}

		//Enabling WaterEffect if value positive
		if (value > 0 && _collisionSystem.canDrink) {
			gameObject.transform.FindChild ("WaterEffect").gameObject.SetActive (true);
			RunEffect.SetActive (false);
		} else {
			gameObject.transform.FindChild ("WaterEffect").gameObject.SetActive (false);
		}
	}

	//Method to attack on enemy
	public void Attack (float damageAmount)
	{

		// The blood splash is parented to the target. This happens before the target null check,
		// so a target must already be set when Attack is called.
		if (SingletonForScripts<QualitySetting>.Instance.Blood) { 
			GameObject Splash = (GameObject)Instantiate (Resources.Load ("Effects/Blood"), transform.FindChild ("BloodPoint").position, Quaternion.identity);
			Splash.transform.parent = _collisionSystem.TargetObject.transform;

		}
		// If attached Object are valid Unit then play the attacking animation
		if (_collisionSystem.TargetObject) {
			// Damage applies only while the attack flag is set and the target is alive. The flag
			// is cleared 0.1 s later.
			if (isAttacking && !_collisionSystem.TargetObject.GetComponent<Charactor> ().IsDeath) {
				_collisionSystem.TargetObject.GetComponent<Charactor> ().gethit (damageAmount);
			}
			Invoke ("ResetAttack", .1f);
			
		} 
		
	}
	//if enemy hit by some other attack
	public void gethit(float amount){
		
		if (SingletonForScripts<QualitySetting>.Instance.Blood) { 
			GameObject Splash = (GameObject)Instantiate(Resources.Load("Effects/Blood"), transform.position,Quaternion.identity);
			Splash.transform.parent = gameObject.transform;
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("BloodSplash");
		}
		IsHit = true;
		//Rest is cancelled
		ResetResting ();
		//subtract taken amount
		setHealth (getHealth()-amount);
		// Health must be lowered before the stats bar is updated, since the bar reads getHealth.
		PlayerHealth.setHealth (getHealth (), Health);
		//Deativated splash when get hit
		Invoke ("ResetHit", .5f);
		if (getHealth () <= 0) {
			IsDeath = true;
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Roar");
			PlayAnimation ("Death");
			//Removing tag to avoid mate trigger 
			gameObject.tag = "Untagged";
         // Control passes to a partner if one exists. Otherwise the revive flow starts.
         setOtherLeader ();
		}

	}
	//When sprint on in parts of second reducing stamania
	public void DescreasePlayerStamina(){
		// Both drain and regeneration share startTime, so each call restarts the other's interval.
		currentTime = Time.time - startTime; 
		if (PlayerStats.getCurrentStamina () > 0) {
			PlayerStats.DescreaseInSpeedStamina (TimeChange (delay));
		}
	}
	//When sprint off in parts of second increase stamania
	public void IncreasePlayerStamina(){
		currentTime = Time.time - startTime; 
		PlayerStats.IncreaseInSpeedStamina (TimeChangeIncrease (delay));
	}
	//performing action in parts of second
	public float TimeChange(float _delay){ 
		// This returns 0.1 once per interval and 0 otherwise. With a delay of 0.5 s, the drain is
		// about 0.2 stamina per second.
		if (currentTime > _delay) {
			currentTime = 0.0f;
			startTime = Time.time;
			
			return 0.1f;
		} else {
			return 0;
		}
	}
	//performing action in parts of second
	public float TimeChangeIncrease(float _delay){ 
		// Regeneration steps are 0.2 per interval, twice the drain. With a delay of 0.5 s, that is
		// about 0.4 per second.
		if (currentTime > _delay) {
			currentTime = 0.0f;
			startTime = Time.time;
			return 0.2f;
		} else {
			return 0;
		}
	}
	
	//Toggle sneak button with sneak state 
	void SneakToggal (bool currentSneak)
	{
		_collisionSystem.isSneak = !currentSneak;
	}
	//Toggle sleep with sleep state 
	void SleepToggal ()
	{
		isSleeping = !isSleeping;
	}
	
	//invoke the respective state and ui call back method on respective button press source is may Jump, PowerAttack, ElectricAttack, Pee, JoinClan, Roar, Grab, Mate, Sleep, Sprint
	public void UIButtonPress (string source)
	{
		// Matching uses Contains, so "JumpAttack" also runs the "Jump" block below. A single press
		// can trigger several blocks.
		if (source.Contains ("Sneak")) {
			SneakToggal(_collisionSystem.isSneak);
		}
		if (source.Contains ("JumpAttack")) {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack");
			Invoke ("PounceAttack", 0.5f);
			PlayAnimation ("JumpAttack");
		}
		// A jump lifts the surface limit to 40. RevertJump later eases it back to 34.
		if (source.Contains ("Jump")) {
			
			if (!GetComponent<RotatePlayerUpDown>().Jump) {
				SingletonForScripts<UIReferenceManager>.Instance.HideButton("Jump");
			}
			GetComponent<RotatePlayerUpDown>().isOnSurface = false;
			GetComponent<RotatePlayerUpDown>().surfaceLimit = 40f;
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack");
			//setting jump up trigger to false when jump event is called
			GetComponent<RotatePlayerUpDown>().Jump = true;
			GetComponent<RotatePlayerUpDown>().JumpUp = true;
			m_Jumping = true;
			m_IsGrounded = false;
			
			PlayAnimation ("Jump");
			Invoke ("setJumpDown", .8f);
		}
		
		//power attck where mulitple enemy pointer show effect and unit jump on the enemy.
		if (source.Contains ("PowerAttack")) {
			
			GameObject InGameHud = GameObject.FindWithTag ("InGameHud");
			// Only enemies within 3 units count, and the break means only the first one found is
			// targeted.
			Collider[] hitColliders = Physics.OverlapSphere (transform.position, 3);
			foreach (var hitCollider in hitColliders) {
				
				if (hitCollider.gameObject.tag == "Enemy") {
					//Upgrading UserPrefs data and saving it
					if (UserPrefs.PowerAttack > 0) {
						UserPrefs.PowerAttack--;
						UserPrefs.Save ();
					}
					
					if (UserPrefs.PowerAttack == 0) {
						UserPrefs.Save ();
						//set Powercount on play scene
						SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
					}
					//Placing points on enemy body
					placePointonBody (InGameHud, hitCollider.gameObject, "p1");
					placePointonBody (InGameHud, hitCollider.gameObject, "p2");
					placePointonBody (InGameHud, hitCollider.gameObject, "p3");
					//setting direction for player freeze
					_Move.y = 0;
					//setting camera to enemy
					Camera.main.GetComponent<SmoothFollow> ().target = hitCollider.transform;
					Camera.main.GetComponent<SmoothFollow> ().RotationY = 120f;
					Camera.main.GetComponent<SmoothFollow> ().distance = 8f;
					//empty movement of player
					PlayerMovement (Vector2.zero);
					_Move = Vector2.zero;
					CrossPlatformInputManager.SetAxis ("Horizontal", 0);
					CrossPlatformInputManager.SetAxis ("Vertical", 0);
					//deativating other hud elements to show electric effect and player can select or deselect target
					SingletonForScripts<UIReferenceManager>.Instance.HideSpecificHud("Controlls");
					// The slow motion starts 0.2 s after the camera turns to the enemy.
					Invoke ("SpecialPounceAttackForPowerAttack", .2f);
					PlayAnimation("JumpAttack");
					break;
				}
				
			}
		}
		
		//Call for Eletric mode when button is pressed 
		if (source.Contains ("ElectricAttack")) {
			
			// Each press toggles the mode. Turning it off destroys every "Target" marker.
			if (!activeElectricAttack) {
				activeElectricAttack = true;
			} else {
				activeElectricAttack = false;
			}
			
			if (activeElectricAttack) {
				SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("ElectricAttack","electric-attack-p");
				GameObject InGameHud = GameObject.FindWithTag ("InGameHud");
				// Up to 10 enemies within 100 units get a selectable marker.
				Collider[] hitColliders = Physics.OverlapSphere (transform.position, 100);
				int i = 0;
				foreach (var target_enemy in hitColliders) {
					//Enable 10 enemy marking around the player 
					if (target_enemy.gameObject.tag == "Enemy") {
						if (i < 10) {
							i++;
							GameObject Target = (GameObject)Instantiate (Resources.Load ("UIPrefabs/ElectricTarget"));
							Target.transform.parent = InGameHud.transform;
							Target.transform.localScale = new Vector3 (1, 1, 1);
							Target.GetComponent<ElectricAttakMarkTarget> ().Target = target_enemy.transform;
						}
					}
					
				}
				
			} else {
				//deativate electric effect
				HideTargetButton ();
				
			}
		}
		
		//Call for pee
		if (source.Contains ("Pee")) {
			//getting den object nd saving it in user pref to unlock den
			if (_collisionSystem.DenObject) {
				
				// Marking inside a den claims and saves it.
				_collisionSystem.DenObject.GetComponent<DenScript> ().OwnDen = true;
				_collisionSystem.DenObject.GetComponent<DenScript> ().saveRecord ();
				_collisionSystem.DenObject.GetComponent<DenScript> ().DisplayStats ();
			}
			
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Pee");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
			PlayAnimation ("Pee");
			Invoke ("Startpee", .5f);
			isPee = true;
			// Movement stays frozen for 3 s through isPee.
			Invoke ("ResetPee", 3f);
		}
		//call for joining lion clan
		if ( source.Contains ("JoinClan")) {
			
			if (_collisionSystem.ClanObject) {
				// An unjoined partner is revived through JoinClanAgain. Any other clan object
				// joins through its Charactor.
				if (_collisionSystem.ClanObject.tag == "PlayerPartnerUnJoined") {
					
					JoinClanAgain ();
					
				} else {
					SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("Lion");
					_collisionSystem.ClanObject.GetComponent<Charactor> ().JoinClan ();
					SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
				}
			}
		}
		// call for roar
		if (source.Contains ("Roar")) {
			GetComponent<AudioSource>().clip = RoarSound;
			GetComponent<AudioSource>().Play();
			PlayAnimation ("Roar");
			isPee = true;
			isRoar = true;
			Invoke ("ResetRoar", 3f);
		}
		// call for grab the prey's
		if (source.Contains ("Grab")) {
			// Grabbing needs TargetEatObject set, and releasing uses the same object. Carrying
			// ends any sprint and caps walk speed at 2.
			if (!isGrabed) {
				//Deativate sprint button
				SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sprint");
				//Deactivate eat button
				SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
				//Ressting stamina
				ResetStamina ();
				//reset speed to least
				WalkSpeed = 2;
				PlayAnimation ("Eat");
				_collisionSystem.TargetEatObject.GetComponent<GrabObject> ().JoinObject ();
				isGrabed = true;
			} else if (isGrabed) {
				//get up form grabbing
				PlayAnimation ("Eat");
				_collisionSystem.TargetEatObject.GetComponent<GrabObject> ().UnJoinObject ();
				isGrabed = false;
				SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sprint");
				WalkSpeed = StoreRunSpeed;
			}
		}
		//call for mate with oppositive sex animal
		if (source.Contains ("Mate") && _collisionSystem.MateObject) {
			// Mating needs a mate object in range. It resets 3 s later.
			MateScene ();
			Invoke ("ResetMate", 3f);
		}
		// call for sleep
		if (source.Contains ("Sleep")) {
			
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sleep");
			SingletonForScripts<UIReferenceManager>.Instance.HideHud();
			PlayAnimation ("Sleep");
			isWakeUp = false;
			// Time travel starts 2 s after sleep begins, giving the sleep animation time to play.
			Invoke ("StartTimeTravel", 2f);
		}
		// call for Sprint
		if (source.Contains ("Sprint")) {
			//enabling sprint only when stamina is positive
			if (!_collisionSystem.isSprint && PlayerStats.getCurrentStamina () > 0) {
				if (!staminaRecord) {
					startTime = Time.time;
					staminaRecord = true;
				}
				down = true;
				// Sprint sets walk speed to 25. Turning sprint off sets it to 10, which differs
				// from the base restored by ResetStamina.
				WalkSpeed = 25;
				SpeedEffect.SetActive (true);
				SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Sprint","sprint-p");
			}
			//disabling sprint button when activated
			if (_collisionSystem.isSprint) {
				staminaRecord = false;
				startTime = Time.time;
				WalkSpeed = 10;
				down = false;
				SpeedEffect.SetActive (false);
				SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Sprint","sprint-up");
			}
			_collisionSystem.isSprint = !_collisionSystem.isSprint;
		}
	}

	//End of jump up, revert jump after a second
	void setJumpDown ()
	{
		GetComponent<RotatePlayerUpDown> ().JumpUp = false;
		m_Jumping = false;
		Invoke ("RevertJump", 1f);
	}

	//hide target when electriCAttackon a enemy
	void HideTargetButton ()
	{
		activeElectricAttack = false;
		if (GameObject.FindGameObjectsWithTag ("Target").Length > 0) {
			
			foreach (var target in GameObject.FindGameObjectsWithTag("Target")) {
				
				Destroy (target);
			}
		}
		SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("ElectricAttack","electric-attack-up");
	}
	
	
	public void ElectricAttackOnSelectedTarget (Transform target)
	{
		// Lock Enemy
		GetComponent <NavMeshObstacle>().enabled = false;
		//Decrease number of electric attack and save
		if (UserPrefs.ElectricAttack > 0) {
			// The charge count never goes below zero.
			UserPrefs.ElectricAttack--;
			UserPrefs.Save ();
			Debug.Log (UserPrefs.ElectricAttack);
		}
		//set value of electric attack count on scene
		if (UserPrefs.ElectricAttack == 0) {
			
			UserPrefs.Save ();
			SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
		}
		LockedObject = target.gameObject;
		
		// measure level of target
		StarDistance = Vector3.Distance (transform.position, target.position);
		// Time scale is reset here in case a previous special attack left it slowed.
		Time.timeScale = 1;
		GetComponent<NavMeshAgent> ().enabled = true;
		SingletonForScripts<UIReferenceManager>.Instance.HideSpecificHud("Controlls");
		//trigger electric attack
		isElectricAttack = true;
		measureDistance = true;
		//disable Ai tree and behaviour tree for target to avoid conflicting movement
		if(LockedObject.GetComponent< Controller> ()){
			// A player-type target's enemy tree is disabled; any other target's BehaviorTree is
			// disabled instead. Either way, its own AI cannot move it during the homing.
			LockedObject.GetComponent< Controller> ().EnemeyAI .enabled= false;
		}else{
			LockedObject.GetComponent< BehaviorTree> ().enabled= false;
		}
		//Set target dead
		LockedObject.GetComponent < Charactor> ().IsDeath=true;
		LockedObject.GetComponent < Charactor> ().enabled =false;
		LockedObject.GetComponent < NavMeshAgent> ().enabled =false;
		//run animation for player while locked
		CharactorAnimator.SetFloat ("Walk", 1);
		CharactorAnimator.SetFloat ("Sneak", 0);
		down = true;
		smoothTransition ();
		HideTargetButton ();
	}
	
	void RevertJump ()
	{
		
		GetComponent<RotatePlayerUpDown> ().Jump = false;
		StartCoroutine (defalutSurfaceLimit());
		m_IsGrounded = true;
	}
	
	IEnumerator defalutSurfaceLimit ()
	{
		RotatePlayerUpDown _RotatePlayerUpDown = GetComponent<RotatePlayerUpDown> ();
		
		// The limit falls by 0.1 per wait, from 40 to 34, which takes 60 steps. Each wait lasts at
		// least one frame, so this takes about 1 s at 60 fps.
		while (_RotatePlayerUpDown.surfaceLimit > 34f) {
			yield return new WaitForSeconds (0.007f);
			_RotatePlayerUpDown.surfaceLimit = _RotatePlayerUpDown.surfaceLimit - .1f;
		}
	}
	//Method for pounce attack 
	void PounceAttack ()
	{
		//Finding target if any nearby the player if available then attack for one Claw
		CreateSphareColliderOnAttack ();
		//If target is valid show callback of attack handler
		if (_collisionSystem.TargetObject) {
			isAttacking = true;
			// A pounce adds four times the dexterity bonus. Dexterity 6 gives the base plus 8.
			Attack (Constants.PlayerMakeDamage + ((UserPrefs.dexterity - 4)*4));
			setEnemyToPartner ();
		
		} 
		
	}
	//Method to activate ancillary effets for special attack
	void SpecialPounceAttackForPowerAttack ()
	{
		//setting game speed to 1/100 for slow motion on all active device
		SingletonForScripts<GAManager>.Instance.LogDesignEvent ("PowerUps:PowanceAttack");
		// Invoke runs on scaled time, so at a 0.01 scale the 0.05 s reset takes about 5 s of real
		// time.
		Time.timeScale = .01f;
		isAttacking = true;
		Invoke ("ResetPounceAttack", .05f);
	}
	//Special pounce attack for power attack
	void ResetPounceAttack ()
	{
		SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
		// show hud after finishing
		SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
		// pick claw randomly from three cases
		ClawNumber = Random.Range (1, 4);
		SingletonForScripts<UIReferenceManager>.Instance.ShowButton("ClawSplash" + ClawNumber);
		//Call trigger to deactivate in 2 seconds
		Invoke ("DisableClaw", 2.0f);
		// turn back at default camera setting
		Camera.main.GetComponent<SmoothFollow> ().target = gameObject.transform.FindChild ("FollowTarget").transform;
		Camera.main.GetComponent<SmoothFollow> ().distance = 14f;
		Camera.main.GetComponent<SmoothFollow> ().RotationY = 0f;
		// The unit snaps onto the enemy chosen in placePointonBody. LockedObject must still be set
		// at this point.
		transform.position = LockedObject.transform.position;
		//reset targeted object
		LockedObject = null;
		// back to default speed
		Time.timeScale = 1;
		isAttacking = false;
		//deativate electric mode and backto default mode
		HideTargetButton ();
		//Deactivating other hud button
		SingletonForScripts<UIReferenceManager>.Instance.ShowSpecificHud("Controlls");
		//call for quest check after finishing
		SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("PowerAttack");
		//stop event movement 
		PlayerMovement (Vector2.zero);
	}
	//invoke effect for special attack for electric attack where enemy select by player
	void ElectricJumpEffect ()
	{
		SingletonForScripts<GAManager>.Instance.LogDesignEvent("PowerUps:ElectricAttack");
		Camera.main.GetComponent<SmoothFollow> ().RotationY = 120f;
		PlayAnimation ("JumpAttack");
		// The special pounce starts 0.3 s into the jump animation.
		Invoke ("SpecialPounceAttack", .3f);
		SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
	}
	
	void SpecialPounceAttack ()
	{
		// At a 0.01 time scale, the 0.03 s reset lasts about 3 s of real time.
		Time.timeScale = .01f;
		isAttacking = true;
		Invoke ("ResetSpecialAttack", .03f);
	}
	//Reset after special attack and kill the locked target
	void ResetSpecialAttack ()
	{
		down = false;
		smoothTransition();
		//showing hud and plating predefined animation
		SingletonForScripts<UIReferenceManager>.Instance.ShowSpecificHud("Controlls");
		ClawNumber = Random.Range (1, 4);
		SingletonForScripts<UIReferenceManager>.Instance.ShowButton("ClawSplash" + ClawNumber);
		Invoke ("DisableClaw", 2.0f);
		LockedObject.GetComponent <Charactor> ().enabled = true;
		LockedObject.GetComponent <Charactor> ().IsDeath = true;
		LockedObject.GetComponent<Charactor> ().QuickDeath ();
		//posing object and unjoining layer
		gameObject.transform.LookAt (LockedObject.transform);
		Camera.main.GetComponent<SmoothFollow> ().RotationY = 0f;
		Time.timeScale = 1;
		isAttacking = false;
		CharactorAnimator.SetFloat ("Walk", 0);
		CharactorAnimator.SetFloat ("Sneak", 0);
		PlayAnimation ("PounceAttack");
		// The nav agent stays on for 1 s so the pounce animation can play before obstacle mode
		// returns.
		Invoke ("disableNavMesh", 1.0f);
		SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("ElectricAttack");
		HideTargetButton ();
		LockedObject = null;
	}
	//diable nav mesh and layout back to default
	void disableNavMesh ()
	{
		// The agent is reset to speed 3.5 and acceleration 8 before being disabled.
		GetComponent<NavMeshAgent> ().speed = 3.5f;
		GetComponent<NavMeshAgent> ().acceleration = 8f;
		GetComponent<NavMeshAgent> ().enabled = false;
		GetComponent<NavMeshObstacle> ().enabled = true;
		
		isElectricAttack = false;
	}
	//hide claws after used
	void DisableClaw ()
	{
		SingletonForScripts<UIReferenceManager>.Instance.HideButton("ClawSplash" + ClawNumber);
	}
	//Attack button click event
	public void AttackButtonPress ()
	{
		//unit pass sleep condition and go active to attack mode
		ResetResting ();
		//check if policy to call sound for attacking maoning rest mode
		if (!isResting) {
			// Each attack press picks one of two attack sounds at random.
			switch (Random.Range (0, 2)) {
			case 0:
				SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack");
				break;
				
			case 1: 
				SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
				break;
			}
		}
		// any enemy is nearby if yes on clicking three time animation will run and one enemy action
		CreateSphareColliderOnAttack ();
		if (_collisionSystem.TargetObject) {
			//trigger attack and try to attack by setCallack Attack(float) method
			isAttacking = true;
			Attack (Constants.PlayerMakeDamage + (UserPrefs.dexterity - 4));
			setEnemyToPartner ();
			// Above 0.8 forward input, a hit picks evenly between the two animations. Otherwise
			// JumpAttack is twice as likely.
			if (_Move.y > .8f) {
				switch (Random.Range (0, 2)) {
				case 0:
					PlayAnimation ("PounceAttack");
					break;
					
				case 1: 
					PlayAnimation ("JumpAttack");
					break;
				}
			} else {
				switch (Random.Range (0, 3)) {
				case 0:
					PlayAnimation ("PounceAttack");
					break;
					
				case 1: 
					PlayAnimation ("JumpAttack");
					break;
					
				case 2: 
					PlayAnimation ("JumpAttack");
					break;
				}
			}
			
		} else {
			//random  call to 3 animation
			if (_Move.y > .8f) {
				switch (Random.Range (0, 3)) {
				case 0:
					PlayAnimation ("PounceAttack");
					break;
					
				case 1: 
					PlayAnimation ("JumpAttack");
					break;
					
				case 2: 
					PlayAnimation ("JumpAttack");
					break;
				}
			} else {
				switch (Random.Range (0, 3)) {
				case 0:
					PlayAnimation ("PounceAttack");
					break;
					
				case 1: 
					PlayAnimation ("JumpAttack");
					break;
					
				case 2: 
					PlayAnimation ("JumpAttack");
					break;
				}
			}
			
		}
		//reset run speed to base and disble down trigger by default
		RunSpeed = StoreRunSpeed;
		down = false;
	}
	//Geting targetcheck if available for attack
	void CreateSphareColliderOnAttack ()
	{
		// The target is cleared first, so a miss leaves no stale target. If several enemies are in
		// range, the last one in the collider array wins.
		_collisionSystem.TargetObject = null;
		Collider[] hitColliders = Physics.OverlapSphere (transform.position, 3);
		int i = 0;
		while (i < hitColliders.Length) {
			if (hitColliders [i].gameObject.tag == "Enemy") {
				_collisionSystem.canAttack = true;
				_collisionSystem.TargetObject = hitColliders [i].gameObject;
			}
			i++;
		}
	}
	//assigning parameter to Behaviour tree variable
	void setEnemyToPartner ()
	{
		if (_collisionSystem.TargetObject != null) {
			
			// Every partner gets the current target as its enemy.
			if (GameObject.FindWithTag ("PlayerPartner")) {
				foreach (GameObject PlayerPartner in GameObject.FindGameObjectsWithTag("PlayerPartner")) {
					
					PlayerPartner.GetComponent<Controller> ().PartnerAI.SetVariableValue ("EnemyTarget", _collisionSystem.TargetObject);
					
				}
			}
			
		}
	}
	//this method is link at end animatin, reset the enemy layer to null
	public void ResetEnemyToPartner ()
	{
		if (GameObject.FindWithTag ("PlayerPartner")) {
			foreach (GameObject PlayerPartner in GameObject.FindGameObjectsWithTag("PlayerPartner")) {
				PlayerPartner.GetComponent<Controller> ().PartnerAI.SetVariableValue ("EnemyTarget", null);
			}
		}
	}
	//if player change partneris enable and player is not enable
	public void setPartnerOrPlayer (bool setPlayer)
	{
		// Switching only happens when at least one partner exists. With none, nothing changes.
		if (setPlayer && GameObject.FindGameObjectsWithTag ("PlayerPartner").Length > 0) {
			Camera.main.GetComponent<SmoothFollow>().target =gameObject.transform.FindChild("FollowTarget").transform;
			GetComponent<NavMeshAgent> ().enabled = false;
			PartnerAI.enabled = false;
			GetComponent<PlayerStatsSystem> ().isActivePlayer = true;
			
			m_Capsule = GetComponents<CapsuleCollider> () [0];
			m_Capsule.enabled = true;
			gameObject.tag = "Player";
			PlayerMovement (Vector2.zero);
			// The active unit is kinematic and moves through the CharacterController, not physics.
			GetComponent<Rigidbody> ().isKinematic = true;
			GetComponent<NavMeshObstacle> ().enabled = true;
			GetComponent<RotatePlayerUpDown> ().enabled = true;
			GetComponent<CharacterController> ().enabled = true;
			isActive = true;
		} else if (!setPlayer && GameObject.FindGameObjectsWithTag ("PlayerPartner").Length > 0) {
			GetComponent<NavMeshObstacle> ().enabled = false;
			GetComponent<NavMeshAgent> ().enabled = true;
			GetComponent<RotatePlayerUpDown> ().enabled = false;
			GetComponent<CharacterController> ().enabled = false;
			if (!PartnerAI) {
				PartnerAI = GetComponent<BehaviorTree> ();
			}
			PartnerAI.enabled = true;
			gameObject.tag = "PlayerPartner";
			isActive = false;
			GetComponent<PlayerStatsSystem> ().isActivePlayer = false;
			GetComponent<Rigidbody> ().isKinematic = true;
			// The new player must already be tagged "Player" before this call re-points the
			// partners.
			StartCallWhenPlayerChange ();
			
			if (isSleeping) {
				isSleeping = false;
				Invoke ("ResetWakeup", 2f);
				PlayAnimation ("Wakeup");
			}
			//Cancel rest mode and reset resting
			CancelInvoke ("GoToRestMode");
			// Any pending rest is cancelled, and resting ends 0.1 s later.
			Invoke ("ResetResting", .1f);
		}
	}
	//callback method for deactivate player or partner
	public void SleepPlayerPartner(bool sleep){
		
		if (sleep) {
			GetComponent<NavMeshAgent> ().enabled = false;
			this.PartnerAI.enabled = false;
			PlayAnimation ("Sleep");
		} else if (!sleep) {
			GetComponent<NavMeshAgent> ().enabled = true;
			this.PartnerAI.enabled = true;
			PlayAnimation ("Wakeup");
		}
	}
	//if any other player is alive them active another player
	public void setOtherLeader ()
	{
		
		if (IsDeath) {
			// Control passes to the first partner found, and this unit revives after 15 s.
			if (GameObject.FindGameObjectWithTag ("PlayerPartner")) {
				isActive = false;
				GameObject.FindGameObjectWithTag ("PlayerPartner").GetComponent<Controller> ().setPartnerOrPlayer (true);
				
				StartCoroutine (SetPlayerAlive ());
			} else {

				StartCoroutine (RotateOnDeath ());

				//set invoke to increase get him alive after give reward
				Invoke("ReviveDelay",4f);

			}
		}
	}

	//Shows the revive popup
	private void ReviveDelay(){

		// Only one popup is shown at a time.
		if(!GameObject.FindWithTag("PopUp")){
			Instantiate(Resources.Load("UI/Revive"));
		}

	}

	//callback method from rive pop up to revive player after watching video
	public void AliveAfterWatchVideo(){
	
		Debug.Log("Got Alive");
		IsDeath = false;
		gameObject.tag = "Player";
		setHealth (Health);

		PlayerHealth.setHealth (getHealth (), Health);
		PlayerStats.CurrentHunger = PlayerStats.MaxHunger;
		GetComponent<RotatePlayerUpDown> ().enabled = true;
		// The roll applied by RotateOnDeath is undone.
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
		PlayAnimation ("Wakeup");
			
	}
	//waiting for 15 sec then alive again 
	IEnumerator SetPlayerAlive ()
	{
		
		// After 15 s the unit revives at full health and hunger, then becomes a partner again.
		yield return new WaitForSeconds (15.0f);
		PlayAnimation ("Wakeup");
		IsDeath = false;
		setHealth (Health);
		PlayerHealth.setHealth (getHealth (), Health);
		PlayerStats.CurrentHunger = PlayerStats.MaxHunger;
		gameObject.tag = "PlayerPartner";
		setPartnerOrPlayer (false);
		
	}
	//Drink eneregy ball based on water
	void DrinkingProgress ()
	{
		// Drinking starts on button press near water and stops when the button is released.
		if ((CrossPlatformInputManager.GetButtonDown ("Drink") && _collisionSystem.canDrink && !drinking)) {
			
			drinking = true;
			CancelInvoke ("GoToRestMode");
			Invoke ("ResetResting", .1f);
			PlayAnimation ("Eat");
			// Both drinking and eating use a bar of 2 units, filled 0.03 per step. That takes
			// about 67 steps, or about 1.34 s at a 0.02 s fixed step.
			CurrentEatUnits = 0;
			maxEatUnits = 2;
			eatStartTime = Time.time;
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Drink");
			
		}
		if ((CrossPlatformInputManager.GetButtonUp ("Drink"))) {
			
			CurrentEatUnits = 0;
			SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Drink").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0;
			drinking = false;
			
		}
		
		
		if (drinking) {
			// Timing is measured from the shared startTime, which the stamina steps also reset.
			eatCurrentTime = Time.time - startTime; 
			IncreaseInDrinkProgress (EatTimeChange (.01f));
		}
		
		
	}
	//filling drinking progress bar
	void IncreaseInDrinkProgress (float value)
	{
		if (CurrentEatUnits < maxEatUnits) {
			
			CurrentEatUnits += value;
			
			SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Drink").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = (CurrentEatUnits / maxEatUnits);
			
			if (CurrentEatUnits >= maxEatUnits) {
				CurrentEatUnits = maxEatUnits;
				drinking = false;
				SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Drink").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0;
				ResetDrinking ();
			}
		}
	}
	//eating handling activity
	void EatingProgress ()
	{
		// Eating needs the eat flag and a target in range, and lasts only while the button is
		// held.
		if ((CrossPlatformInputManager.GetButtonDown ("Eat")) && (_collisionSystem.canEat) && (_collisionSystem.TargetEatObject) && !eating) {
			
			eating = true;
			CancelInvoke ("GoToRestMode");
			Invoke ("ResetResting", .1f);
			PlayAnimation ("Eat"); 
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Eat1");
			CurrentEatUnits = 0;
			maxEatUnits = 2;
			eatStartTime = Time.time;
			
		}
		if ((CrossPlatformInputManager.GetButtonUp ("Eat"))) {

			CurrentEatUnits = 0;
			
			SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0;
			eating = false;
			
		}
		
		
		if (eating) {
			eatCurrentTime = Time.time - startTime; 
			IncreaseInEatProgress (EatTimeChange (.01f));
		}
		
		
	}

	//filling Eat progress bar
	void IncreaseInEatProgress (float value)
	{
		if (CurrentEatUnits < maxEatUnits) {
			
			CurrentEatUnits += value;
			
			SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = (CurrentEatUnits / maxEatUnits);
			
			if (CurrentEatUnits >= maxEatUnits) {
				CurrentEatUnits = maxEatUnits;
				eating = false;
				_collisionSystem.TargetEatObject.GetComponent<Charactor> ().EatObject ();
				SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0;
				// A full meal adds 9 hunger and 25 XP, and the target is consumed.
				PlayerStats.IncreaseInHunger (9);
				levelManager.IncreaseInXp (25);
				ResetEating ();
			}
		}
	}
	
	//hendling of time duration for eating
	public float EatTimeChange(float _delay){ 
		// This returns 0.03 once more than 0.01 s has passed, so in practice it returns it almost
		// every fixed step.
		if (eatCurrentTime > _delay) {
			eatCurrentTime = 0.0f;
			startTime = Time.time;
			return .03f;
		} else {
			return 0;
		}
	}
	
	
	//calling funtion for mate feature
	void MateScene ()
	{
		// Mating only happens if the unit has a "MatePosition" child, where the partner is placed
		// and posed.
		if (gameObject.transform.FindChild ("MatePosition")) {
			SingletonForScripts<GAManager>.Instance.LogDesignEvent ("GamePlay:Mate");
			_collisionSystem.MateObject.GetComponent< Controller> ().PartnerAI.enabled = false;
			_collisionSystem.MateObject.GetComponent<Animator> ().SetTrigger ("Mate");
			_collisionSystem.MateObject.GetComponent<CapsuleCollider> ().enabled = false;
			_collisionSystem.MateObject.GetComponent<Rigidbody> ().isKinematic = true;
			_collisionSystem.MateObject.transform.position = gameObject.transform.FindChild ("MatePosition").transform.position;
			_collisionSystem.MateObject.transform.eulerAngles = gameObject.transform.FindChild ("MatePosition").transform.eulerAngles;
			
			PlayAnimation ("Mate");
			SingletonForScripts<UIReferenceManager>.Instance.HideHud();
			Camera.main.GetComponent<SmoothFollow> ().RotationY = 120f;
			Camera.main.GetComponent<SmoothFollow> ().distance = 5.5f;
			MateEffect.SetActive (true);
			isMate = true;
			// A cub is spawned only once, tracked by the saved flag.
			if (!UserPrefs.hasCub) {
				
				Instantiate (Resources.Load ("SharkGameAnimals/Cub"), transform.position, Quaternion.identity);
				UserPrefs.hasCub = true;
				UserPrefs.Save ();
			}
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck ("Mate");
		}
	}
	
	
	
	//Get randowm position within unit specific to point a,b,c
	public GameObject GetRandomPoint ()
	{
		// The int range gives 0 to 2, so one of the three points is always returned.
		switch (Random.Range (0, 3)) {
		case 0:
			return transform.FindChild ("PointA").gameObject;
		case 1:
			return transform.FindChild ("PointB").gameObject;
		case 2:
			return transform.FindChild ("PointC").gameObject;
		}
		return null;
	}
	// Placing power attack target points on enemy body
	void placePointonBody (GameObject hud, GameObject enemy, string value)
	{
		GameObject Target = (GameObject)Instantiate (Resources.Load ("UIPrefabs/PowerAttackTarget"));
		Target.transform.parent = hud.transform;
		Target.transform.localScale = new Vector3 (1, 1, 1);
		Target.GetComponent<PowerAttackTarget> ().inSidePlacement = value;
		Target.GetComponent<PowerAttackTarget> ().Target = enemy;
		LockedObject = enemy;
		
	}
	
	//join clan again after dead for respwan
	public void JoinClanAgain ()
	{
		// The rejoined unit gets a random name from the name list.
		string name = Constants.Lion_Names [Random.Range (0, Constants.Lion_Names.Length)];
		_collisionSystem.ClanObject.GetComponent<Controller> ().Name = name;
		_collisionSystem.ClanObject.GetComponent<Controller> ().name = name;
		_collisionSystem.ClanObject.GetComponent<Controller> ().IsEnemy = false;
		// IsEnemy is cleared before Start is called, so the full player setup runs this time.
		_collisionSystem.ClanObject.GetComponent<Controller> ().Start ();
		_collisionSystem.ClanObject.GetComponent<BehaviorTree> ().enabled = true;
		_collisionSystem.ClanObject.GetComponent<Controller> ().PlayAnimation ("Rest");
		_collisionSystem.ClanObject.tag = "PlayerPartner";
		_collisionSystem.ClanObject.GetComponent<PlayerStatsSystem> ().enabled = true;
		_collisionSystem.ClanObject.GetComponent<PlayerStatsSystem> ().Awake ();
		// The key is built from the rejoined unit's new name plus a random integer from 1 to 14, then saved.
		_collisionSystem.ClanObject.GetComponent<Controller> ().DataKey = name+Random.Range(1,15);
		_collisionSystem.ClanObject.GetComponent<Controller> ().SaveData();
		SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
		
		
	}
	
	//enable nav mesh agent on call
	public void EnableNavMeshAgent (bool value)
	{
		if (GetComponent<NavMeshAgent> ()) {
			GetComponent<NavMeshAgent> ().enabled = value;
		}
	}
	//perform rotation when die
	private IEnumerator RotateOnDeath()
	{
		
		float rotZ = transform.localEulerAngles.z;
		
		// The unit rolls 1 degree per wait until it reaches 180. From 0, that is 180 steps, each
		// lasting at least one frame.
		while(rotZ < 180)
		{
			rotZ+=1;
			yield return new WaitForSeconds(0.007f);
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, rotZ);
		}
		
	}

}
