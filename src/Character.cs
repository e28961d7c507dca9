/*
 * Runs the player character of a runner game. It listens on a global Messenger for gameplay
 * messages such as damage, pickups, equips and tutorials, turns tilt and button input into
 * CharacterController movement in Update, and reports health, coins, bonus, multiplier, death and
 * win through C# events. StartRunning switches from the gear-up view into the RUNNING state and
 * sets up stats and weapons. Damage flows through OnPlayerDamage, RemoveHealth and
 * OnUpdatedHealth, which starts StopRunning at zero health. StopRunning moves the state through
 * DYING to FINISHED. Equips update mainOutfit, then RefreshOutfit rebuilds the armour texture and
 * parts and RefreshHands picks the weapon objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Depends on many inspector references (camera objects, UI, weapons, armour and hand objects), and
/// Start indexes several animation states by name.
/// </summary>
public class Character : MonoBehaviour
{
	#region Events
	
	public delegate void ChangedSection();
	public event ChangedSection onChangedSection;
	
	public delegate void StartedRun();
	public event StartedRun onStartedRun;
	
	/// <summary>
	/// Raised from OnUpdatedHealth with health already clamped to 0..maxHealth.
	/// </summary>
	public delegate void ChangedHealth(float health);
	public event ChangedHealth onChangedHealth;
	
	public delegate void Die();
	public event Die onDie;
	
	public delegate void Win();
	public event Win onWin;
	
	public delegate void ChangedCoins(float coins);
	public event ChangedCoins onChangedCoins;
	
	/// <summary>
	/// Listeners get the running bonus count together with bonusBoundary, which the shown code
	/// never changes from 5.
	/// </summary>
	public delegate void ChangedBonus(int bonus, int bonusBoundary);
	public event ChangedBonus onChangedBonus;
	
	/// <summary>
	/// The third argument is filled with multiplierLimit, i.e. how many increments are needed for
	/// the next multiplier step.
	/// </summary>
	public delegate void ChangedMultiplier(int multiplier, int multiplierInc, int multiplierIncTotal);
	public event ChangedMultiplier onChangedMultiplier;
	#endregion
	
	public GameObject monkey;
	public CharacterController controller;
	/// <summary>
	/// Keeps the enum's default value until StartRunning sets RUNNING. Update acts only in RUNNING
	/// or DYING, and LateUpdate and OnPlayerForce act only in RUNNING.
	/// </summary>
	private CharacterState state;

	// Components
	public PlayerAnimationManager animManager;
	public MonkeySoundManager soundManager;
	public CharacterCamera cam;
	public Animation animationComp;
	public CameraInputHandler camInput;


	/// <summary>
	/// StartRunning and OnResurrect tween speed from 0 up to this value. Update uses movement.z =
	/// -speed, so the run heads along negative z.
	/// </summary>
	private float targetSpeed = 12.0f;
	private float speed = 0.0f;
	/// <summary>
	/// multiplierInc counts progress toward the next step. Each time it reaches multiplierLimit,
	/// multiplier rises by one and the excess carries over.
	/// </summary>
	public int multiplierLimit = 5;
	public int multiplier = 1;
	public int multiplierInc = 0;
	
	private int bonusBoundary = 5;
	
	/// <summary>
	/// StartRunning replaces this with 100 plus the stats health bonus; for example, a bonus of 20
	/// gives health and maxHealth of 120.
	/// </summary>
	private float maxHealth = 100;
	
	private float damageBonus = 0;
	/// <summary>
	/// Percent damage reduction used in OnPlayerDamage; for example, 25 multiplies incoming damage
	/// by 0.75.
	/// </summary>
	private float armourBonus = 0;
	private float health;
	
	private int earnedCoins = 0;
	private int earnedPotions = 0;
	private int currentBonus = 0;
	
	/// <summary>
	/// Throttles pool damage to at most one 5-point hit per 0.15 s, however often the pool collider
	/// is touched.
	/// </summary>
	private float lastRunPoolTime = 0;
	private float runPoolTimeGap = 0.15f;
	
	/// <summary>
	/// Velocity in units per second; Update passes movement * Time.deltaTime to controller.Move.
	/// </summary>
	private Vector3 movement = Vector3.zero;
	private float gravity = 40.0f;
	private bool isPrevGrounded = false;
	
	/// <summary>
	/// Sideways goal set from tilt each frame; movement.x eases toward it and the body yaw is
	/// derived from it.
	/// </summary>
	private float targetMovementX = 0;
	private float camOffsetTargetX = 0;
	/// <summary>
	/// Subtracted from the accelerometer x as a neutral tilt. Nothing shown assigns it, so it stays
	/// 0.
	/// </summary>
	private float startingAccX = 0;
	
	/// <summary>
	/// Start sets it to the character position; Update then overwrites only its x with
	/// camOffsetTargetX.
	/// </summary>
	[HideInInspector] public Vector3 camOffsetPosition;
	/// <summary>
	/// Root transform of the last CanyonSection hit; a change of root raises onChangedSection.
	/// </summary>
	public Transform currentHitGround;
	
	public Transform head;
	/// <summary>
	/// The head's starting local euler angles, used by LateUpdate as the base before adding the aim
	/// rotation.
	/// </summary>
	private Vector3 headOffset;
	public Target[] testTargets;
	public CharacterWeapon leftWeapon;
	public CharacterWeapon rightWeapon;
	/// <summary>
	/// Knock-back impulse from OnPlayerForce. Update adds it to movement every frame and then
	/// decays it.
	/// </summary>
	private Vector3 additionalForce;
	private Vector3 additionalRollForce;
	public GameObject parentMonkey;
	public Transform startPosition;
	public GameObject gameCamHolder;
	public Camera gearUpCam;
	public Texture2D baseTexture;
	public Texture2D mainTexture;
	public MonkeyFace face;
	public Light gameLight;
	public Light gearUpLight;
	public GameObject[] armourItems;
	public GameObject[] handItems;
	public CanyonManager canyonManager;
	public Aimer leftControl;
	public Aimer rightControl;
	public GameUI gameUI;
	/// <summary>
	/// Counts targets destroyed since StartRunning; OnDestroyTarget unlocks achievements at 5, 10,
	/// 20, 30, 40 and 50.
	/// </summary>
	private int baddieCount = 0;
	
	#region Slide Mode
	/// <summary>
	/// A touch DOWN stores its y here. An UP more than 20 above it queues a jump via isDoJump.
	/// </summary>
	private bool isCheckSwipe = false;
	private float swipeStartY = 0f;
	private Vector3 camDiff;
	private bool isDoJump = false;
	#endregion
	/// <summary>
	/// Set while the last controller hit was a CanyonWall; a jump requested while sliding is
	/// dropped.
	/// </summary>
	private bool isSliding = false;
	
	#region Sounds
	public AudioClip jumpSound;
	public AudioClip jumpSoundUp;
	public AudioClip jumpSoundDown;
	public AudioClip plasmaHitSound;
	#endregion
	
	// Animations
	public AnimationClip[] idleAnims;
	/// <summary>
	/// Start configures these states by name, so each name must be a clip on animationComp.
	/// </summary>
	private string runAnim = "Run_nospine";

	private string shotAnim = "Hit_Shot";
	private string shotDeathAnim = "Death_Shot";
	private string expFrontAnim = "Hit_FrontExp";
	private string expFrontDeathAnim = "Death_FrontExp";
	private string rollRightAnim = "Roll_RightShoulder";
	
	/// <summary>
	/// Run clip playback speed: speed / 9 on the ground, divided by 5 at take-off, and growing by 1
	/// per second while airborne.
	/// </summary>
	private float curRunAnimSpeed = 1.0f;
	
	/// <summary>
	/// Set by OnEquipItem so RefreshHands calls OnEquip on the newly equipped weapon once, then
	/// clears it.
	/// </summary>
	private bool hasChangedLeftHand = false;
	private bool hasChangedRightHand = false;
	
	public Backpack backpack;
	
	
	/// <summary>
	/// Makes DoInfiniteFall take effect once; OnResurrect clears it.
	/// </summary>
	private bool isFalling = false;
	
	/// <summary>
	/// Placeholder weapons created in Start. RefreshHands falls back to them when a hand has no
	/// item, and power setting skips them.
	/// </summary>
	private CharacterGun emptyLeft;
	private CharacterGun emptyRight;
	public AudioClip shotClip1;
	public AudioClip shotClip2;
	public AudioClip dieClip1;
	
	public List<AudioClip> runSteps;
	/// <summary>
	/// Fixed 20 slots; null means free. AddTarget fills the first free slot and RemoveTarget clears
	/// it.
	/// </summary>
	public Target[] targets = new Target[20];
	
	private bool isJoystickEnabled;
	public SkinnedMeshRenderer skinRenderer;
	public Shader shieldShader;
	/// <summary>
	/// While true, OnPlayerForce and OnPlayerDamage do nothing. prevShader keeps the skin shader to
	/// restore when the shield ends.
	/// </summary>
	private bool isShielded;
	private Shader prevShader;
	public GameObject charGameMessage;
	public ParticleEmitter poolEmitter;
	public GameObject shadow;
	public GameObject debugPlaneGO;
	public Material debugPlaneMat;
	[HideInInspector] public int currentStageId;
	public bool hasDoneTiltHint;
	/// <summary>
	/// Loaded from PlayerPrefs in Start. The OnShowTutorial handlers set them in memory so the gain
	/// handlers stop posting the tutorial again.
	/// </summary>
	private bool hasSeenTutorial1;
	private bool hasSeenTutorial1b;
	private bool hasSeenTutorial2;
	/// <summary>
	/// InfiniteFall collider disabled on contact; OnResurrect re-enables it and clears this
	/// reference.
	/// </summary>
	private Collider currentInfiniteFallCollider;
	/// <summary>
	/// Stuck check: curMovementCheckTime accumulates run time, and each time it passes
	/// nextMovementCheckTime (3, 6, 9, ...) z progress is measured.
	/// </summary>
	private float curMovementCheckTime;
	private float nextMovementCheckTime;
	private Outfit mainOutfit = new Outfit();
	/// <summary>
	/// StartRunning maps the PlayerPrefs "tilt" level 0, 1 or 2 to 15, 25 or 35. Any other level
	/// keeps the previous value.
	/// </summary>
	private float tiltSensitivity = 25.0f;
	
	private IEnumerator Start() {
		// Missing keys default to 0, so a fresh install shows every tutorial.
		hasSeenTutorial1 = PlayerPrefs.GetInt("hasSeenTutorial1", 0) == 1;
		hasSeenTutorial1b = PlayerPrefs.GetInt("hasSeenTutorial1b", 0) == 1;
		hasSeenTutorial2 = PlayerPrefs.GetInt("hasSeenTutorial2", 0) == 1;
		
		isJoystickEnabled = Input.GetJoystickNames().Length > 0;
		
		// The placeholder guns live on their own new GameObjects, not under the character.
		emptyLeft = new GameObject("CharacterGunEmptyLeft").AddComponent<CharacterGunEmpty>().GetComponent<CharacterGunEmpty>();
		emptyRight = new GameObject("CharacterGunEmptyRight").AddComponent<CharacterGunEmpty>().GetComponent<CharacterGunEmpty>();
		
		
		// Captured before any aiming, so LateUpdate always rotates from the rest pose.
		headOffset = head.localRotation.eulerAngles;
		camOffsetPosition = transform.position;
		// Hit reactions sit on layer 1 above run and roll on layer 0, and gun recoil sits on layer
		// 2. Higher Animation layers take priority when blending.
		animationComp[shotAnim].layer = 1;
		animationComp[shotAnim].weight = 1.0f;
		animationComp[expFrontAnim].layer = 1;
		animationComp[expFrontAnim].weight = 1.0f;
		animationComp[expFrontAnim].speed = 1.1f;
		animationComp[expFrontDeathAnim].layer = 1;
		animationComp[expFrontDeathAnim].weight = 1.0f;
		
		animationComp[rollRightAnim].layer = 0;
		animationComp[rollRightAnim].speed = 1.5f;
		animationComp[runAnim].layer = 0;
		animationComp[runAnim].weight = 1.0f;
		animationComp[runAnim].wrapMode = WrapMode.Loop;
		animationComp["Gun1-2_Recoil_Light_L"].layer = 2;
		animationComp["Gun1-2_Recoil_Light_L"].weight = 1.0f;
		animationComp["Gun1-2_Recoil_Light_R"].layer = 2;
		animationComp["Gun1-2_Recoil_Light_R"].weight = 1.0f;
		
		// Armour-tagged meshes get mainTexture, the texture RefreshOutfit later paints into.
		if (GetComponentInChildren<SkinnedMeshRenderer>() != null) {
			var meshRends = GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (var meshRend in meshRends) {
				if (meshRend.gameObject.CompareTag("Armour")) {
					meshRend.material.mainTexture = mainTexture;
				}
			}
		}
		
		face.DoIdleLooks();
		
		mainOutfit.Init();
		
		// Until this 0.4 s wait ends, leftWeapon and rightWeapon keep whatever they held before,
		// because RefreshHands has not run yet.
		yield return new WaitForSeconds(0.4f);
		RefreshOutfit(mainOutfit);
		RefreshHands();
		
		// Re-reads joystick presence once more and then ends after its 3 s wait.
		StartCoroutine(CheckJoystick());
	}
	
	private IEnumerator CheckJoystick() {
		isJoystickEnabled = Input.GetJoystickNames().Length > 0;
		yield return new WaitForSeconds(3.0f);
	}
	
	#region Messages
	/// <summary>
	/// Each listener here has a matching removeListener in OnDisable. A new message needs both, or
	/// a disabled character would keep receiving it.
	/// </summary>
	private void OnEnable() {
		Messenger<CharacterImpact>.addListener(GameMessageType.OnPlayerForce, OnPlayerForce);
		Messenger<CharacterDamageType, float>.addListener(GameMessageType.OnPlayerDamage, OnPlayerDamage);
		
		Messenger<int>.addListener(GameMessageType.OnPlayerGainHealth, OnPlayerGainHealth);
		Messenger<int>.addListener(GameMessageType.OnPlayerGainCoin, OnPlayerGainCoins);
		Messenger<int>.addListener(GameMessageType.OnPlayerGainPotion, OnPlayerGainPotion);
		Messenger.addListener(GameMessageType.OnPlayerUnlockPotion, OnPlayerUnlockPotion);
		Messenger<int>.addListener(GameMessageType.OnPlayerGainBonus, OnPlayerGainBonus);
		Messenger<int>.addListener(GameMessageType.OnPlayerGainMultiplier, OnPlayerGainMultiplier);
		Messenger<List<AttachableItem>>.addListener(GameMessageType.OnPlayerGainCrate, OnPlayerGainCrate);
		Messenger<int>.addListener(GameMessageType.OnPlayerGainAmmo, OnPlayerGainAmmo);
		Messenger<BackpackType>.addListener(GameMessageType.OnActivateBackpack, OnActivateBackpack);
		
		Messenger<AttachableItem>.addListener(GameMessageType.OnEquipItem, OnEquipItem);
		Messenger.addListener(GameMessageType.OnGainShield, OnGainShield);
		
		Messenger<AttachableItem>.addListener(GameMessageType.OnProspectiveEquipItem, OnProspectiveEquipItem);
		
		
		Messenger.addListener(GameMessageType.OnStartRunning, StartRunning);
		Messenger.addListener(GameMessageType.OnResurrect, OnResurrect);
		
		Messenger.addListener(GameMessageType.OnShowTutorial1, OnShowTutorial1);
		Messenger.addListener(GameMessageType.OnShowTutorial1b, OnShowTutorial1b);
		Messenger.addListener(GameMessageType.OnShowTutorial2, OnShowTutorial2);
		
	}
	
	private void OnDisable() {
		Messenger<CharacterImpact>.removeListener(GameMessageType.OnPlayerForce, OnPlayerForce);
		Messenger<CharacterDamageType, float>.removeListener(GameMessageType.OnPlayerDamage, OnPlayerDamage);
		
		Messenger<int>.removeListener(GameMessageType.OnPlayerGainHealth, OnPlayerGainHealth);
		Messenger<int>.removeListener(GameMessageType.OnPlayerGainCoin, OnPlayerGainCoins);
		Messenger<int>.removeListener(GameMessageType.OnPlayerGainPotion, OnPlayerGainPotion);
		Messenger.removeListener(GameMessageType.OnPlayerUnlockPotion, OnPlayerUnlockPotion);
		Messenger<int>.removeListener(GameMessageType.OnPlayerGainBonus, OnPlayerGainBonus);
		Messenger<int>.removeListener(GameMessageType.OnPlayerGainMultiplier, OnPlayerGainMultiplier);
		Messenger<List<AttachableItem>>.removeListener(GameMessageType.OnPlayerGainCrate, OnPlayerGainCrate);
		Messenger<int>.removeListener(GameMessageType.OnPlayerGainAmmo, OnPlayerGainAmmo);
		Messenger<BackpackType>.removeListener(GameMessageType.OnActivateBackpack, OnActivateBackpack);

		Messenger<AttachableItem>.removeListener(GameMessageType.OnEquipItem, OnEquipItem);
		Messenger.removeListener(GameMessageType.OnGainShield, OnGainShield);
		
		Messenger<AttachableItem>.removeListener(GameMessageType.OnProspectiveEquipItem, OnProspectiveEquipItem);
		
		
		Messenger.removeListener(GameMessageType.OnStartRunning, StartRunning);
		Messenger.removeListener(GameMessageType.OnResurrect, OnResurrect);
		
		Messenger.removeListener(GameMessageType.OnShowTutorial1, OnShowTutorial1);
		Messenger.removeListener(GameMessageType.OnShowTutorial1b, OnShowTutorial1b);
		Messenger.removeListener(GameMessageType.OnShowTutorial2, OnShowTutorial2);
	}
	#endregion
	
	/// <summary>
	/// Entry point for a run, reached from the OnStartRunning message or DelayedRun. Stats, weapon
	/// power and multiplier are read here, so the outfit must already be refreshed.
	/// </summary>
	public void StartRunning() {
		int lvl = PlayerPrefs.GetInt ("tilt", 1);
		switch (lvl) {
			case 0:
				tiltSensitivity = 15;
				break;
			case 1:
				tiltSensitivity = 25;
				break;
			case 2:
				tiltSensitivity = 35;
				break;
		}
		baddieCount = 0;
		// iTween calls OnUpdateSpeed by name each step, raising speed from 0 to targetSpeed over 1
		// s.
		iTween.ValueTo(gameObject, iTween.Hash("time", 1f, "from", 0f, "to", targetSpeed, "onupdate", "OnUpdateSpeed", "onupdatetarget", gameObject));
		
		face.CancelIdleLooks();
		
		// Swaps from the gear-up camera to the game camera holder before the camera is initialised
		// for the transition.
		gearUpCam.gameObject.SetActive(false);
		gameCamHolder.gameObject.SetActive(true);
		cam.InitFromTransition();
		
		face.ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRITTED);
		state = CharacterState.RUNNING;
		animManager.DisableIdles();
		animManager.PlayAnim(runAnim);
		
		UpdateSpeed();
		
		gameUI.gameObject.SetActive(true);
		leftControl = gameUI.ActivateLeft(leftWeapon);
		rightControl = gameUI.ActivateRight(rightWeapon);
		gameUI.ActivateGame();
		
		// Test targets are initialised, activated and registered like spawned targets, so their
		// destruction counts toward achievements.
		foreach (var target in testTargets) {
			target.Init(this, null);
			target.Activate();
			AddTarget(target);
		}
		
		if (onStartedRun != null) {
			onStartedRun();
		}
		
		// The first stuck check happens 3 s into the run, measured from the current position.
		curMovementCheckTime = 0;
		nextMovementCheckTime = 3;
		lastMovementCheckPos = monkey.transform.position;
		
		damageBonus = GameManager.GetInstance().characterStats.damageBonus;
		armourBonus = GameManager.GetInstance().characterStats.armourBonus;
		
		// For example, a health bonus of 20 gives health and maxHealth of 120 for this run.
		health = maxHealth + GameManager.GetInstance().characterStats.healthBonus;
		maxHealth = health;
		
		// Only real weapons get power: the hand item's power bonus plus the stats damage bonus.
		if (!(leftWeapon is CharacterGunEmpty)) {
			leftWeapon.SetPower(mainOutfit.leftHandItem.GetPowerBonus() + damageBonus);
		}
		if (!(rightWeapon is CharacterGunEmpty)) {
			rightWeapon.SetPower(mainOutfit.rightHandItem.GetPowerBonus() + damageBonus);
		}
		// For example, 7 upgraded items and 3 tokens per multiplier give 1 + floor(7/3) = 3.
		multiplier = 1 + Mathf.FloorToInt(GameManager.GetInstance().wardrobe.GetMaxUpgradedItems() / (int)GameSettings.instance.definition.tokensPerMultiplier);
		OnMultiplierUpdated();
		OnUpdatedHealth();
		
		// The camera holder keeps this fixed offset; Update moves it to position minus camDiff
		// every frame.
		camDiff = transform.position-gameCamHolder.transform.position;
	}
	
	/// <summary>
	/// iTween callback during speed tweens. The gear-up light fades with speed: (12 - 0)/4 = 3 at
	/// rest and 0 at speed 12.
	/// </summary>
	public void OnUpdateSpeed(float speed) {
		this.speed = speed;
		UpdateSpeed();
		
		gearUpLight.intensity = (12 - speed) / 4.0f;
	}
	
	private IEnumerator DelayedRun() {
		yield return new WaitForSeconds(5);
		StartRunning();
	}
	
	/// <summary>
	/// Exits unless RUNNING, so repeated zero-health calls while DYING or FINISHED do nothing.
	/// </summary>
	private IEnumerator StopRunning(bool isDying) {
		if (state != CharacterState.RUNNING) { yield break; }
		speed = 0.0f;
		UpdateAnimSpeed();
		leftWeapon.OnStop(0);
		rightWeapon.OnStop(0);
		audio.Stop();
		
		// Death keeps Update running in DYING for 1.2 s before onDie, then switches the face to
		// closed eyes.
		if (isDying) {
			
			state = CharacterState.DYING;
			
			face.DisableIdle();
			face.ChangeExpression(EyeType.SCRUNCH, MouthType.WIDE);
			yield return new WaitForSeconds(1.2f);
			
			if (onDie != null) {
				onDie();
			}
			face.DisableIdle();
			face.ChangeExpression(EyeType.CLOSED, MouthType.WIDE);
		} else {
			UpdateSpeed();
			if (onWin != null) {
				onWin();
			}
		}
		
		// FINISHED stops all Update and LateUpdate processing and hides the game UI.
		state = CharacterState.FINISHED;
		gameUI.gameObject.SetActive(false);
		
		// Check high score
		int best = PlayerPrefs.GetInt("sb1", 0);
		if (earnedCoins > best) {
			PlayerPrefs.SetInt("sb1", earnedCoins);
		}
	}
	
	private void OnResurrect() {
		nextMovementCheckTime = Time.time;
		// Health is 0 here, so adding maxHealth refills it completely (the clamp keeps it at
		// maxHealth) and shows a "+" popup.
		AddHealth(maxHealth);
		leftWeapon.ResetToStartAmmo();
		rightWeapon.ResetToStartAmmo();
		face.ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRITTED);
		state = CharacterState.RUNNING;
		isFalling = false;
		
		// Re-enabling the fall collider lets the same area catch a later fall.
		if (currentInfiniteFallCollider != null) {
			currentInfiniteFallCollider.enabled = true;
			currentInfiniteFallCollider = null;
		}
		animManager.PlayAnim(runAnim);
		animManager.PlayAnim(expFrontAnim);
		gameUI.gameObject.SetActive(true);
		// A shorter 0.4 s tween gets back to targetSpeed faster than the 1 s start.
		iTween.ValueTo(gameObject, iTween.Hash("time", 0.4f, "from", 0f, "to", targetSpeed, "onupdate", "OnUpdateSpeed", "onupdatetarget", gameObject));
		UpdateAnimSpeed(); // lock in animation speed for POW
		
		// Take off coins for res
		int deduction = Mathf.FloorToInt(earnedCoins / 10);
		earnedCoins -= deduction;
		
		var stuffs = new List<StuffGenerationItem>();
		var defItems = new List<StuffGenerationItem>();
		defItems.Add(new StuffGenerationItem(){ weight = deduction } );
		
		Messenger<Vector3, StuffGenerator>.postMessage(GameMessageType.OnGenerateStuff, monkey.transform.position, new StuffGenerator() { items = stuffs, defItems = defItems, amount = 1, section = canyonManager.currentSection } );
		OnCoinsUpdated();
		curMovementCheckTime = 0;
		nextMovementCheckTime = 3;
		// StopCoroutine with a string stops only coroutines started by name, which is why DoShield
		// is always started with its name. This gives a 3 s shield.
		StopCoroutine("DoShield");
		StartCoroutine("DoShield", 3.0f);
	}
	
	// Let game know we have seen the tutorial already
	private void OnShowTutorial1() {
		Time.timeScale = 0;
		hasSeenTutorial1 = true;
		WindowManager2.GetInstance().OpenWindowOverlay("Tutorial1Menu");
	}
	
	/// <summary>
	/// Unlike the other tutorials, this one checks its own flag, so it opens at most once per
	/// session.
	/// </summary>
	private void OnShowTutorial1b() {
		if (!hasSeenTutorial1b) {
			Time.timeScale = 0;
			hasSeenTutorial1b = true;
			WindowManager2.GetInstance().OpenWindowOverlay("Tutorial1bMenu");
		}
	}
	
	private void OnShowTutorial2() {
		Time.timeScale = 0;
		hasSeenTutorial2 = true;
		WindowManager2.GetInstance().OpenWindowOverlay("Tutorial2Menu");
	}
	
	/// <summary>
	/// Called for each hit during controller.Move. Pool emission and sliding are cleared first, so
	/// they reflect only the latest hit.
	/// </summary>
	private void OnControllerColliderHit(ControllerColliderHit hit) {
		poolEmitter.emit = false;
		isSliding = false;
		if (hit.collider.CompareTag("CanyonSection")) {
			// The first section touched does not raise onChangedSection, because currentHitGround
			// is still null.
			if (hit.gameObject.transform.root != currentHitGround) {
				if (currentHitGround != null && onChangedSection != null) {
					onChangedSection();
				}
				currentHitGround = hit.gameObject.transform.root;
			}
		} else if (hit.collider.CompareTag("CanyonWall")) {
			isSliding = true;
		} else if (hit.collider.CompareTag("Collectable")) {
			hit.gameObject.GetComponent<Collectable>().Collect();
		} else if (hit.collider.CompareTag("WinUrn")) {
			StartCoroutine(WinGame(hit.gameObject.GetComponent<Urn>()));
		} else if (hit.collider.CompareTag("Pool")) {
			RunningInPool();
		} else if(hit.collider.CompareTag("InfiniteFall")) {
			// The collider is disabled so the fall triggers once; the reference is kept for
			// OnResurrect.
			DoInfiniteFall();
			currentInfiniteFallCollider = hit.collider;
			hit.collider.enabled = false;
		}
		
	}
	
	/// <summary>
	/// Hits the urn with 10000 damage, then ends the run as a win 4 s later.
	/// </summary>
	private IEnumerator WinGame(Urn urn) {
		urn.TakeDamage(10000);
		yield return new WaitForSeconds(4);
		StartCoroutine(StopRunning(false));
	}
	
	/// <summary>
	/// Touching the pool every frame still costs only 5 health per 0.15 s, before armour.
	/// </summary>
	private void RunningInPool() {
		if (Time.time > lastRunPoolTime + runPoolTimeGap) {
			lastRunPoolTime = Time.time;
			OnPlayerDamage(CharacterDamageType.FLOOR, 5);
		}
		
		poolEmitter.emit = true;
	}
	
	/// <summary>
	/// Speed 12 gives a run clip speed of 12/9 ≈ 1.33.
	/// </summary>
	private void UpdateSpeed() {
		curRunAnimSpeed = speed / 9.0f;
		UpdateAnimSpeed();
	}
	
	private void UpdateAnimSpeed() {
		animationComp[runAnim].speed = curRunAnimSpeed;
	}
	
	/// <summary>
	/// Removes 1000 health without a popup, which zeroes health and starts the death sequence, then
	/// loops the fall animation.
	/// </summary>
	private void DoInfiniteFall() {
		Debug.Log("DoInfiniteFall");
		if (!isFalling) {
			RemoveHealth(1000, false);
			isFalling = true;

			animation.Stop(runAnim);
			animManager.isReturnToIdle = false;
			animation["Death_Fall"].wrapMode = WrapMode.Loop;
			animManager.PlayLoop("Death_Fall");
		}
	}
	
	/// <summary>
	/// Ignored unless RUNNING and unshielded. A negative presetImpact means the impact is derived
	/// from distance: maxImpact 50, falloff 2 and distance 10 give 30.
	/// </summary>
	private void OnPlayerForce(CharacterImpact impact) {
		if (state != CharacterState.RUNNING) { return; }
		if (!isShielded) {
			switch (impact.source) {
				case CharacterImpactSource.PULSAR_BLUE:
					audio.PlayOneShot(plasmaHitSound, AudioListener.volume);
					break;
			}
			
			var distance = Vector3.Distance(impact.location, transform.position);
			var maxImpact = impact.presetImpact;
			if (maxImpact < 0) {
				maxImpact = impact.maxImpact - (distance * impact.impactFalloff);
			}
			
			// A zero direction means the push points away from the impact location.
			var dir = impact.direction;
			if (dir == Vector3.zero) {
				dir = (transform.position - impact.location).normalized;
			}
			// Impact is capped at 40, so a preset of 130 still pushes with 40.
			if (maxImpact > 40) {
				maxImpact = 40;
			}
			if (maxImpact > 0) {
				// The axis factors scale the whole accumulated force, not just the new part. A
				// forward push of 30 adds 24 on z, which becomes 31.2.
				additionalForce += dir * maxImpact * 0.8f;
				additionalForce.y *= 0.05f;
				additionalForce.x *= 0.3f;
				additionalForce.z *= 1.3f;
				// A negative presetDamage means push only. A positive one is applied as is. Zero
				// derives damage from the impact, so 30 × a damageMult of 0.5 gives 15.
				if (impact.presetDamage < 0) {
				} else if(impact.presetDamage > 0) {
					OnPlayerDamage(CharacterDamageType.EXPLOSION, impact.presetDamage);
				} else {
					OnPlayerDamage(CharacterDamageType.EXPLOSION, (int)(maxImpact * impact.damageMult));
				}
			}
		}
	}
	
	/// <summary>
	/// The reaction sound and animation play before health is removed. OnUpdatedHealth has already
	/// started StopRunning by the time the death clip is chosen below.
	/// </summary>
	private void OnPlayerDamage(CharacterDamageType damageType, float amount) {
		if (isShielded) { return; }
		switch (damageType) {
			case CharacterDamageType.BULLET:
				audio.PlayOneShot(shotClip1, AudioListener.volume);
				
				animationComp.Play(shotAnim);
				break;
			case CharacterDamageType.EXPLOSION:
				audio.PlayOneShot(shotClip2, AudioListener.volume);
				
				animationComp[expFrontAnim].time = 0.4f;
				animManager.PlayAnim(expFrontAnim);
				break;
		}
		// Armour scales the amount and RemoveHealth rounds it: 5 at 25 armour becomes 3.75, which
		// rounds to 4.
		RemoveHealth(amount * (1.0f - (armourBonus / 100.0f)));
		switch (damageType) {
			case CharacterDamageType.BULLET:
				
				if (health <= 0) {
					audio.PlayOneShot(dieClip1, AudioListener.volume);
					animationComp.Play(expFrontDeathAnim);
				}
				break;
			case CharacterDamageType.EXPLOSION:
				
				if(health <= 0) {
					audio.PlayOneShot(dieClip1, AudioListener.volume);
					animationComp.Play(expFrontDeathAnim);
				}
				break;
			case CharacterDamageType.WALL:
				if(health <= 0) {
					audio.PlayOneShot(dieClip1, AudioListener.volume);
					animationComp.Play(shotDeathAnim);
				}
				break;
			// FLOOR damage from the pool falls into this default case.
			default:
				if (health <= 0) {
					// Die
					audio.PlayOneShot(dieClip1, AudioListener.volume);
					animationComp.Play(shotDeathAnim);
				}
				break;
		}
		
	}
	
	private void OnPlayerGainHealth(int amount) {
		AddHealth(amount);
	}
	
	/// <summary>
	/// Coins scale by the current multiplier: 3 coins at ×2 add 6 and show an "X2" popup.
	/// </summary>
	private void OnPlayerGainCoins(int amount) {
		earnedCoins+= amount * multiplier;
		if (multiplier > 1) {
			ShowMessage(new CharMessageConfig(){ message = "X" + multiplier, col1 = new Color(1, 0.7f, 0.0f) } );
		}
		OnCoinsUpdated();
	}
	
	/// <summary>
	/// Grants the configured starting potions and shows an unlock banner.
	/// </summary>
	private void OnPlayerUnlockPotion() {
		OnPlayerGainPotion((int)GameSettings.instance.definition.unlockStartPotions);
		Messenger<InGameMessageConfig>.postMessage(GameMessageType.OnShowMessage, new InGameMessageConfig() { message = "POTIONS UNLOCKED!", col1 = new Color(0.9f, 0.4f, 1.0f), col2 = new Color(0.7f, 0f, 1.0f) } );
	}
	
	/// <summary>
	/// Tracks the run's potions and also adds them to the GameManager's potion store.
	/// </summary>
	private void OnPlayerGainPotion(int amount) {
		earnedPotions+= amount;
		GameManager.GetInstance().potions.AddAmount(amount);
	}
	
	private void OnCoinsUpdated() {
		if (onChangedCoins != null) {
			onChangedCoins(earnedCoins);
		}
	}
	
	public int GetCoins() {
		return earnedCoins;
	}
	
	/// <summary>
	/// Posts the first tutorial while unseen. Its handler sets the flag, so it is not posted again
	/// this session.
	/// </summary>
	private void OnPlayerGainBonus(int amount) {
		if (!hasSeenTutorial1) {
			Messenger.postMessage(GameMessageType.OnShowTutorial1);
		}
		
		currentBonus += amount;
		OnBonusUpdated();
	}
	
	private void OnBonusUpdated() {
		if (onChangedBonus != null) {
			onChangedBonus(currentBonus, bonusBoundary);
		}
	}
	
	public void ResetBonus() {
		currentBonus = 0;
		OnBonusUpdated();
	}
	
	public int GetBonus() {
		return currentBonus;
	}
	
	public int GetBonusBoundary() {
		return bonusBoundary;
	}
	
	private void OnPlayerGainCrate(List<AttachableItem> unlockables) {
		StartCoroutine(OnPlayerGainCrateCo(unlockables));
	}
	
	/// <summary>
	/// Unlocks are stored first, then announced one by one, 2 s each. WaitForSeconds uses scaled
	/// time, so it stalls while a tutorial sets timeScale to 0.
	/// </summary>
	private IEnumerator OnPlayerGainCrateCo(List<AttachableItem> unlockables) {
		GameSettingsStore.GetInstance().unlockedItems.AddRange(unlockables);
		
		foreach (AttachableItem item in unlockables) {
			if (item.itemType == ItemType.LEFT_HAND || item.itemType == ItemType.RIGHT_HAND) {
				// Hand items with id 100 or 101 are equipped at once. RefreshHands replaces the
				// weapons, so the UI controls and weapon power must be set up again here.
				if (item.id == 100 || item.id == 101) {
					OnEquipItem(item);
					RefreshHands();
					leftControl = gameUI.ActivateLeft(leftWeapon);
					rightControl = gameUI.ActivateRight(rightWeapon);
					if (!(leftWeapon is CharacterGunEmpty)) {
						leftWeapon.SetPower(mainOutfit.leftHandItem.GetPowerBonus() + damageBonus);
					}
					if (!(rightWeapon is CharacterGunEmpty)) {
						rightWeapon.SetPower(mainOutfit.rightHandItem.GetPowerBonus() + damageBonus);
					}
				}
				
				Messenger<InGameMessageConfig>.postMessage(GameMessageType.OnShowMessage, new InGameMessageConfig() { message = item.name.ToUpper() + " UNLOCKED!", col1 = new Color(0.8f, 0.5f, 0f), col2 = new Color(1, 0.7f, 0.0f) } );
				yield return new WaitForSeconds(2);
			} else {
				string descr = string.Empty;
				switch (item.itemType) {
					case ItemType.HEAD: descr = "HEAD"; break;
					case ItemType.TORSO: descr = "CHEST"; break;
					case ItemType.LEGS: descr = "LEGS"; break;
					case ItemType.ARMS: descr = "ARMS"; break;
				}
				
				Messenger<InGameMessageConfig>.postMessage(GameMessageType.OnShowMessage, new InGameMessageConfig() { message = item.name.ToUpper() + " " + descr + " UNLOCKED!", col1 = new Color(0.8f, 0.5f, 0f), col2 = new Color(1, 0.7f, 0.0f) } );
				yield return new WaitForSeconds(2);
			}
			// Each item is unlocked after its banner; FinishUnlockingItems runs only after the
			// whole list.
			GameManager.GetInstance().UnlockItem(item);
		}
		GameManager.GetInstance().FinishUnlockingItems();
	}
	
	public void FreezeEndGame() {
		
		animation.Stop();
	}
	
	/// <summary>
	/// One call raises the multiplier by at most one step. With limit 5, progress 3 plus 4 gives 7,
	/// so multiplier goes up and progress becomes 2. Progress 3 plus 8 gives 11, leaving 6, which
	/// is still over the limit until the next gain.
	/// </summary>
	private void OnPlayerGainMultiplier(int amount) {
		if (!hasSeenTutorial2) {
			Messenger.postMessage(GameMessageType.OnShowTutorial2);
		}
		
		multiplierInc += amount;
		if (multiplierInc >= multiplierLimit) {
			multiplierInc = multiplierInc - multiplierLimit;
			multiplier++;
			Messenger<InGameMessageConfig>.postMessage(GameMessageType.OnShowMessage, new InGameMessageConfig() { message = "MULTIPLIER UP!", col1 = new Color(0.7f, 0.0f, 0.0f), col2 = Color.red} );
		}
		
		OnMultiplierUpdated();
	}
	
	private void OnMultiplierUpdated() {
		if (onChangedMultiplier != null) {
			onChangedMultiplier(multiplier, multiplierInc, multiplierLimit);
		}
	}
	
	/// <summary>
	/// The parameter shadows the multiplier field; its value is passed unchanged to both weapons'
	/// AddAmmo.
	/// </summary>
	private void OnPlayerGainAmmo(int multiplier) {
		leftWeapon.AddAmmo(multiplier);
		rightWeapon.AddAmmo(multiplier);
	}
	
	private void OnActivateBackpack(BackpackType type) {
		switch(type) {
			// Zero gravity removes both gravity subtractions in Update, so vertical motion then
			// comes only from jumps and additionalForce.
			case BackpackType.JETPACK:
				gravity = 0.0f;
				controller.height = 3;
				animManager.PlayAnim("JetPackPose");
				break;
		}
	}
	
	/// <summary>
	/// Picks a random footstep; Random.Range with ints excludes the upper bound. An empty runSteps
	/// list would index out of range.
	/// </summary>
	private void OnRunStep() {
		var i = UnityEngine.Random.Range(0, runSteps.Count);
		audio.PlayOneShot(runSteps[i], AudioListener.volume);
	}
	
	
	private Vector3 lastMovementCheckPos = Vector3.zero;
	private void Update () {
		if (state == CharacterState.RUNNING || state == CharacterState.DYING) {
			bool isGyro = false;
			// isGyro is forced true, so the tilt branch always runs.
			isGyro = true;
			var gyroLerp = 5.0f;
			if (isGyro) {
				// For example, tilt 0.2, a 1/60 s frame and sensitivity 25 give about 0.083, times
				// -60 is a target of -5.
				float easedValue = (Input.acceleration.x - startingAccX) * Time.deltaTime * tiltSensitivity;
				targetMovementX = easedValue * -60;
			}  else {
				targetMovementX = -CustomInputManager.GetHorizontal() * 10;
				camOffsetTargetX = CustomInputManager.GetHorizontal() * -1;
			}
			
			// The jump request is buffered and used on the next grounded frame.
			if (Input.GetButtonDown("Jump")) {
				isDoJump = true;
			}
			
			#region Shooting
			if (CustomInputManager.GetFireLeft() != 0) {
				leftWeapon.OnStart(2);
			} else {
				leftWeapon.OnStop(2);
			}
			if (CustomInputManager.GetFireRight() != 0) {
				rightWeapon.OnStart(2);
			} else {
				rightWeapon.OnStop(2);
			}
			#endregion
			
			if (controller.isGrounded) {
				if (!isPrevGrounded) {
					// On landing, the run clip speed is reset from the current speed.
					UpdateSpeed();
				}
				#region Sliding With A Jump
				// A grounded jump sets vertical speed 23, slows the run clip and clears the
				// sideways target. The request is cleared even if sliding blocked it.
				if (isDoJump) {
					if (!isSliding) {
						audio.PlayOneShot(jumpSound, AudioListener.volume);
						audio.PlayOneShot(jumpSoundUp, AudioListener.volume);
						curRunAnimSpeed /= 5.0f;
						UpdateAnimSpeed();
						movement.y = 23;
						targetMovementX = 0;
						
					}
					isDoJump = false;
				}
				if (movement.y < 0) {
					movement.y = 0;
				}
				#endregion
			} else {
				// While airborne, gravity is subtracted here and again below, so falling speeds up
				// by 80 per second each second. On the ground, only the later subtraction runs.
				movement.y -= gravity * Time.deltaTime;
				curRunAnimSpeed += 1 * Time.deltaTime;
				UpdateAnimSpeed();
			}
			
			debugStr = string.Empty;
			
			// While dying, speed shrinks by 8% per frame and sideways motion stops.
			if (state == CharacterState.DYING) {
				speed = speed * 0.92f;
				movement.x = 0;
				targetMovementX = 0;
			} else {
				debugStr += "targetMovementX:" + targetMovementX;
				// Each frame closes a fifth of the gap: at 0 with a target of 10, movement.x
				// becomes 2.
				movement.x = movement.x + ((targetMovementX - movement.x) / gyroLerp);
			}
			// z is overwritten each frame, so a z push lasts only as long as additionalForce does.
			movement.z = -speed;
			
			// The first nonzero tilt hides the on-screen hint and saves that it was shown.
			if (targetMovementX > 0 || targetMovementX < 0) {
				if (!hasDoneTiltHint) {
					Messenger.postMessage(GameMessageType.OnHideMessage);
					hasDoneTiltHint = true;
					PlayerPrefs.SetInt("hasDoneTiltHint", 1);
				}
			}
			
			movement.y -= gravity * Time.deltaTime;
			debugStr += ", additionalForce:" + additionalForce;
			
			movement += additionalForce;
			// Decays the force by 1 - 10·dt: about 0.83 per frame at 60 fps, and 0 for a 0.1 s
			// frame.
			additionalForce *= 1 - (Time.deltaTime * 10);
			
			camOffsetPosition.x = camOffsetTargetX;
			
			// Recorded before Move, so next frame's landing check compares against this frame's
			// grounded state.
			isPrevGrounded = controller.isGrounded;
			
			controller.Move(movement * Time.deltaTime);
			
			var angles = monkey.transform.localRotation.eulerAngles;
			
			
			
			// Body yaw eases a quarter of the way toward -1.4 × targetMovementX. Angles over 180
			// are mapped to negative first (350 becomes -10), so it eases the short way.
			var targetAngle = -targetMovementX * 1.4f;
			var startAngle = angles.y;
			if (startAngle > 180) {
				startAngle = -(360 - startAngle);
			}
			startAngle -= (startAngle - targetAngle) / 4;
			
			angles.y = startAngle;
			monkey.transform.localRotation = Quaternion.Euler(angles);
			
			gameCamHolder.transform.position = transform.position-camDiff;
			
			RaycastHit hit;
			// Drops the shadow onto any surface within 500 units below, aligned to its normal and
			// lifted 0.1.
			if (Physics.Raycast(monkey.transform.position, Vector3.down, out hit, 500)) {
				shadow.transform.position = hit.point;
				shadow.transform.up = hit.normal;
				shadow.transform.Translate(shadow.transform.up * 0.1f);
			}
			
			if (state == CharacterState.RUNNING) {
				curMovementCheckTime += Time.deltaTime;
				if (curMovementCheckTime > nextMovementCheckTime) {
					// Every 3 s, if z fell by less than 5, a forced push is sent: impact 130,
					// capped to 40, with presetDamage -1 so there is no damage.
					var zDiff = monkey.transform.position.z - lastMovementCheckPos.z;
					lastMovementCheckPos = monkey.transform.position;
					Debug.LogWarning("zDiff:" + zDiff);
					if (zDiff > -5) {
						OnPlayerForce(new CharacterImpact(){ direction = Vector3.forward, location = monkey.transform.position, presetDamage = -1, presetImpact = 130 });
					}
					nextMovementCheckTime += 3;
				}
			}
			
			// Falling more than 30 below the current section's origin teleports the character 1
			// above it, with z set 13 below the current z.
			if(monkey.transform.position.y < canyonManager.currentSection.transform.position.y - 30 && state == CharacterState.RUNNING) {
				var pos = canyonManager.currentSection.transform.position;
				pos.z = monkey.transform.position.z - 13;
				pos.y = pos.y + 1;
				monkey.transform.position = pos;
			}
		}
		
	}
	
	/// <summary>
	/// Runs after animation so the head aim overrides the animated pose. The left weapon's aim
	/// takes priority when both fire.
	/// </summary>
	private void LateUpdate() {
		if (state == CharacterState.RUNNING) {
			Vector3 aimRotation = Vector3.zero;
			if (leftWeapon.isFiring) {
				aimRotation = (leftWeapon as CharacterGun).armAimRotation.normalized;
			} else if(rightWeapon.isFiring) {
				aimRotation = (rightWeapon as CharacterGun).armAimRotation.normalized;
			}
			
			if (aimRotation != Vector3.zero) {
				var defaultRot = Quaternion.Euler(headOffset);
				var desiredRotation = Quaternion.FromToRotation(transform.forward, aimRotation.normalized);
				// The head is reset to the rest pose, then rotated in world space by the rotation
				// from the body's forward to the aim.
				head.localRotation = defaultRot;
				head.Rotate(desiredRotation.eulerAngles, Space.World);
			}
		}
	}
	
	/// <summary>
	/// When all 20 slots are full, the target is neither stored nor subscribed, so its destruction
	/// is not counted.
	/// </summary>
	public void AddTarget(Target target) {
		var targetCount = targets.Length;
		for (var i = 0; i < targetCount; i++) {
			if (targets[i] == null) {
				targets[i] = target;
				target.onDestroyed += OnDestroyTarget;
				break;
			}
		}
	}
	
	public void RemoveTargets(Target[] targets) {
		foreach (Target target in targets) {
			RemoveTarget(target);
		}
	}
	
	public void RemoveTargets(List<Target> targets) {
		foreach (Target target in targets) {
			RemoveTarget(target);
		}
	}
	
	/// <summary>
	/// Unsubscribes first, then clears only the first slot holding this target.
	/// </summary>
	public void RemoveTarget(Target target) {
		target.onDestroyed -= OnDestroyTarget;
		var targetCount = targets.Length;
		for (var i = 0; i < targetCount; i++) {
			if (targets[i] == target) {
				targets[i] = null;
				break;
			}
		}
	}
	
	/// <summary>
	/// Counts are compared for equality, so each achievement is unlocked once, when its exact count
	/// is reached.
	/// </summary>
	private void OnDestroyTarget(Target target) {
		baddieCount++;
		if (baddieCount == 5) {
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_5", true);
		} else if (baddieCount == 10) {
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_10", true);
		} else if (baddieCount == 20) {
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_20", true);
		} else if (baddieCount == 30) {
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_30", true);
		} else if (baddieCount == 40) {
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_40", true);
		} else if (baddieCount == 50)  {
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_50", true);
		}
		RemoveTarget(target);
	}
	
	public void OnFireLeft() {
		leftWeapon.OnActivate();
	}
	
	public void OnFireRight() {
		rightWeapon.OnActivate();
	}
	
	public void Jump() {
		isDoJump = true;
	}
	
	public void DoSpecial() {
		Debug.Log("Character.DoSpecial - backpack:" + backpack);
		if (backpack != null) {
			backpack.Activate();
		}
	}
	
	/// <summary>
	/// A DOWN starts a swipe. An UP more than 20 above the start queues a jump. A shorter swipe
	/// leaves the check armed until the next DOWN.
	/// </summary>
	private void OnInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if (action == InputElement.InputAction.DOWN) {
			isCheckSwipe = true;
			swipeStartY = input.GetPosition().y;
		} else if (action == InputElement.InputAction.UP) {
			if (isCheckSwipe) {
				float dist = input.GetPosition().y - swipeStartY;
				if (dist > 20) {
					
					isCheckSwipe = false;
					isDoJump = true;
				}
			}
		}
	}
	
	public float GetHealth() {
		return health;
	}
	
	/// <summary>
	/// The amount is rounded and ignored if not positive (0.4 becomes 0). The popup shows the
	/// requested amount, not the clamped gain: 90/100 plus 30 shows "+30" and gives 100.
	/// </summary>
	public void AddHealth(float amount) {
		var amountInt = Mathf.RoundToInt(amount);
		if (amountInt <= 0) { return; }
		health += amountInt;
		if (health > maxHealth) {
			health = maxHealth;
		}
		ShowMessage(new CharMessageConfig(){ message = "+" + amountInt, col1 = Color.green});
		OnUpdatedHealth();
	}
	
	
	public void RemoveHealth(float amount) {
		RemoveHealth(amount, true);
	}
	
	/// <summary>
	/// The amount is rounded, non-positive amounts are ignored, and health is floored at 0.
	/// </summary>
	public void RemoveHealth(float amount, bool isShowMessage) {
		var amountInt = Mathf.RoundToInt(amount);
		if (amountInt <= 0) { return; }
		health -= amountInt;
		if (health < 0) {
			health = 0;
		}
		if (isShowMessage) {
			ShowMessage(new CharMessageConfig(){ message = "-" + amountInt, col1 = Color.red});
		}
		
		OnUpdatedHealth();
	}
	
	/// <summary>
	/// Starts StopRunning whenever health is at or below 0. StopRunning's own state check keeps it
	/// from running twice.
	/// </summary>
	private void OnUpdatedHealth() {
		if (onChangedHealth != null) {
			onChangedHealth(health);
		}
		
		if (health <= 0) {
			StartCoroutine(StopRunning(true));
		}
	}
	
	/// <summary>
	/// Adds the candidate's bonuses to those of worn items of other types, so the item it would
	/// replace is left out. UpdateTotalStats then recomputes the current totals.
	/// </summary>
	public void OnProspectiveEquipItem(AttachableItem item) {
		
		var healthBonus = item.GetHealthBonus();
		var armourBonus = item.GetArmourBonus();
		float damageBonus = item.GetDamageBonus();
		
		List<WearableItem> curWearables = mainOutfit.GetAllWearableItems();
		
		if (!mainOutfit.isEmpty) {
			foreach (WearableItem curItem in curWearables) {
				if (item.id != curItem.id && item.itemType != curItem.itemType) {
					healthBonus += curItem.GetHealthBonus();
					armourBonus += curItem.GetArmourBonus();
					damageBonus += curItem.GetDamageBonus();
				}
			}
		}
		
		GameManager.GetInstance().characterStats.UpdateProspective(healthBonus, armourBonus, damageBonus);
		UpdateTotalStats();
	}
	
	/// <summary>
	/// Wearables with id -1 are skipped as empty slots.
	/// </summary>
	public void UpdateTotalStats() {
		var wearables = mainOutfit.GetAllWearableItems();
		int healthBonus = 0;
		int armourBonus = 0;
		float damageBonus = 0;
		foreach (var curItem in wearables) {
			if (curItem.id != -1) {
				healthBonus += curItem.GetHealthBonus();
				armourBonus += curItem.GetArmourBonus();
				damageBonus += curItem.GetDamageBonus();
			}
		}
		GameManager.GetInstance().characterStats.Update(healthBonus, armourBonus, damageBonus);
	}
	
	/// <summary>
	/// Restarts the shield for 6 s; a shield already running is stopped first.
	/// </summary>
	public void OnGainShield() {
		StopCoroutine("DoShield");
		StartCoroutine("DoShield", 6.0f);
	}
	
	private IEnumerator DoShield(float length) {
		Debug.Log("DoShield - shieldShader:" + shieldShader);
		// Only the skin renderer's shader is saved and later restored onto every armour part too,
		// so all of them end up with the skin's shader. sharedMaterial changes affect every
		// renderer that uses the same material. A restart while shielded keeps the shader saved
		// before the shield.
		if (!isShielded) {
			prevShader = skinRenderer.sharedMaterial.shader;
		}
		foreach (var go in activeArmourParts) {
			go.renderer.sharedMaterial.shader = shieldShader;
			go.renderer.sharedMaterial.SetFloat("_FlashSpeed", 2.0f);
		}
		skinRenderer.sharedMaterial.shader = shieldShader;
		skinRenderer.sharedMaterial.SetFloat("_FlashSpeed", 2.0f);
		isShielded = true;
		face.Hide();
		// Total shielding lasts length × 4/3: 6 s of slow flashing, then 2 s of fast flashing
		// before the shaders are restored.
		yield return new WaitForSeconds(length);
		
		foreach (var go in activeArmourParts) {
			go.renderer.sharedMaterial.SetFloat("_FlashSpeed", 10.0f);
		}
		skinRenderer.sharedMaterial.SetFloat("_FlashSpeed", 10.0f);
		yield return new WaitForSeconds(length / 3.0f);
		
		isShielded = false;
		face.Show();
		foreach (var go in activeArmourParts) {
			go.renderer.sharedMaterial.shader = prevShader;
		}
		skinRenderer.sharedMaterial.shader = prevShader;
	}
	
	/// <summary>
	/// The wardrobe first unequips anything of the same type. For hands, both change flags are
	/// reassigned, so only the hand just equipped is marked for OnEquip.
	/// </summary>
	public void OnEquipItem(AttachableItem item) {
		Debug.Log("OnEquipItem - item.name" + item.name);
		GameManager.GetInstance().wardrobe.UnequipItemsByType(item.itemType);
		if (item is HandItem) {
			face.ChangeExpression(EyeType.LOOK_DOWN, MouthType.OH);
			face.QueueExpression(EyeType.ANGRY_THIN, MouthType.SMILE);
			animManager.postAnimExpression = new MonkeyFaceExpression(EyeType.ANGRY_THIN, MouthType.SMILE);
			hasChangedLeftHand = item.itemType == ItemType.LEFT_HAND;
			hasChangedRightHand = item.itemType == ItemType.RIGHT_HAND;
			
			mainOutfit.SetHandItem(item as HandItem);
			RefreshHands();
		} else if(item is ClothingItem) {
			switch (item.itemType) {
				case ItemType.HEAD:
					face.ChangeExpression(EyeType.LOOK_UP, MouthType.OH);
					break;
				case ItemType.ARMS:
					face.ChangeExpression(EyeType.LOOK_DOWN, MouthType.GRITTED);
					break;
				case ItemType.TORSO:
					face.ChangeExpression(EyeType.LOOK_DOWN, MouthType.OH);
					break;
				case ItemType.LEGS:
					face.ChangeExpression(EyeType.LOOK_DOWN, MouthType.OH);
					break;
			}
			
			mainOutfit.SetItem(item as ClothingItem);
			RefreshOutfit(mainOutfit);
		}
	}
	/// <summary>
	/// Armour GameObjects made active by the last RefreshOutfit; DoShield changes their shaders.
	/// </summary>
	private List<GameObject> activeArmourParts = new List<GameObject>();
	
	private bool isShowLeftEye = true;
	private bool isShowRightEye = true;
	private bool isShowMouth = true;
	
	/// <summary>
	/// Turns off every armour object, then, for a non-empty outfit, repaints mainTexture:
	/// baseTexture is blitted into a temporary RenderTexture, each worn item's texture is drawn on
	/// top, and the result is read back.
	/// </summary>
	public void RefreshOutfit(Outfit outfit) {
		activeArmourParts.Clear();
		foreach (var go in armourItems) {
			go.SetActive(false);
		}
		
		var healthBonus = 0;
		var armourBonus = 0;
		float damageBonus = 0;
		// Quality level 0 uses "_LO" textures. texScale is texW/512 instead of texW/1024, so with
		// texW 512 low-res art draws at scale 1 while positions scale by 0.5.
		var isLowRes = CustomQualityManager.GetLevel() < 1;
		if (!outfit.isEmpty) {
			isShowLeftEye = true;
			isShowRightEye = true;
			isShowMouth = true;
			
			var wardrobe = GameManager.GetInstance().wardrobe;
			
			var texW = mainTexture.width;
			var texH = mainTexture.height;
			debugStr += "texW:" + texW + ", texH:" + texH + "\n";
			
			var renderTex = RenderTexture.GetTemporary(texW, texH, 16);
			RenderTexture.active = renderTex;
			Graphics.Blit(baseTexture, renderTex);
			
			float pW = texW;
			float pH = texH;
			// Draw rects are multiplied by screen size over texture size; for example, a 2048-wide
			// screen with a 1024 texture gives 2.
			var coordUnitW = (Screen.width / pW);
			var coordUnitH = Screen.height / pH;
			
			var allWearables = outfit.GetAllWearableItems();
			
			// Sorted by ascending weight, so heavier items are drawn later and cover lighter ones.
			allWearables.Sort((WearableItem p1, WearableItem p2) => { 
				return p1.weight.CompareTo(p2.weight); 
			} );
			
			var shader = wardrobe.shader;
			foreach(var item in allWearables) {
				if(item.id != -1) {
					healthBonus += item.GetHealthBonus();
					armourBonus += item.GetArmourBonus();
					damageBonus += item.GetDamageBonus();
					
					var mat = new Material(shader);
					// A colour with zero alpha keeps the material's own colour.
					if (item.colour.a > 0) {
						mat.color = item.colour;
					}
					
					if (item.isHideLeftEye) {
						isShowLeftEye = false;
					}
					if (item.isHideRightEye) {
						isShowRightEye = false;
					}
					if (item.isHideMouth) {
						isShowMouth = false;
					}
					
					
					
					var texName1 = "Armour/" + (item as ClothingItem).bodyPart;
					if (isLowRes) {
						texName1 += "_LO";
					}
					var tex1 = wardrobe.GetTextureByName(texName1);
					debugStr += "item.textureName:" + item.textureName + ", tex1:" + tex1 + ", tex1.w:" + (tex1 != null ? tex1.width : 0) + ", item.isTextureLo:" + item.isTextureLo + "\n"; 
					if (tex1 != null) {
						var texScale = texW / (isLowRes ? 512.0f : 1024.0f);
						var posScale = texW / 1024.0f;
						debugStr += "tS:" + texScale + ", pS:" + posScale + ", tex1.w:" + tex1.width + ", tex1.h:" + tex1.height + ", c.x:" + item.coords.x + ", c.y:" + item.coords.y + "\n"; 
						var drawRect1 = new Rect(item.coords.x * posScale * coordUnitW, item.coords.y * posScale * coordUnitH, tex1.width * coordUnitW * texScale, tex1.height * coordUnitH * texScale);
						Graphics.DrawTexture(drawRect1, tex1, mat);
					}
				}
				
				// Runs for every wearable, including id -1 entries: armour objects whose name
				// equals the bodyPart are activated and recorded.
				var clothingItem = (ClothingItem)item;
				if (clothingItem.bodyPart.Length > 0) {
					foreach (var go in armourItems) {
						if (go.name == clothingItem.bodyPart) {
							go.SetActive(true);
							activeArmourParts.Add(go);
						}
					}
				}
			}
			// Copies from the active RenderTexture into mainTexture and uploads it, before the
			// temporary texture is released.
			mainTexture.ReadPixels(new Rect(0, 0, texW, texH), 0, 0, false);
			mainTexture.Apply();
			renderTex.Release();
			renderTex.DiscardContents();
			RenderTexture.ReleaseTemporary(renderTex);
			Resources.UnloadUnusedAssets();
			
			face.ToggleLeftEye(isShowLeftEye);
			face.ToggleRightEye(isShowRightEye);
			face.ToggleMouth(isShowMouth);
			
			var meshRends = GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (var meshRend in meshRends) {
				if (meshRend.gameObject.CompareTag("Armour")) {
					meshRend.material.mainTexture = mainTexture;
				}
			}
			
			// Stats update only for a non-empty outfit; an empty one leaves the previous stats
			// unchanged.
			GameManager.GetInstance().characterStats.Update(healthBonus, armourBonus, damageBonus);
		}
	}
	
	/// <summary>
	/// Hides all hand objects and their paired objects, and falls back to the placeholder guns. It
	/// then enables the first hand object whose name matches each hand item's bodyPart and
	/// re-initialises its ammo. Callers must reconnect the UI controls and power afterwards.
	/// </summary>
	public void RefreshHands() {
		foreach (var item in handItems) {
			var ch = item.GetComponent<CharacterWeapon>();
			foreach (var pair in ch.pairObjs) {
				pair.SetActive(false);
			}
			item.SetActive(false);
		}
		leftWeapon = emptyLeft;
		rightWeapon = emptyRight;
		if (mainOutfit.leftHandItem != null) {
			foreach (var item in handItems) {
				if (item.name == mainOutfit.leftHandItem.bodyPart) {
					item.SetActive(true);
					leftWeapon = item.GetComponent<CharacterWeapon>();
					leftWeapon.InitAmmo(mainOutfit.leftHandItem.startAmmo, mainOutfit.leftHandItem.pickupAmmo);
					// OnEquipItem sets the flag of the hand it equips, so OnEquip runs once.
					if (hasChangedLeftHand) {
						leftWeapon.OnEquip();
						hasChangedLeftHand = false;
					}
					foreach (var pair in leftWeapon.pairObjs) {
						pair.SetActive(true);
					}
					break;
				}
			}
		}
		if (mainOutfit.rightHandItem != null) {
			foreach (var item in handItems) {
				if (item.name == mainOutfit.rightHandItem.bodyPart) {
					item.SetActive(true);
					rightWeapon = item.GetComponent<CharacterWeapon>();
					rightWeapon.InitAmmo(mainOutfit.rightHandItem.startAmmo, mainOutfit.rightHandItem.pickupAmmo);
					if (hasChangedRightHand) {
						rightWeapon.OnEquip();
						hasChangedRightHand = false;
					}
					foreach(var pair in rightWeapon.pairObjs) {
						pair.SetActive(true);
					}
					break;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Update clears this every frame and appends tilt and force text; RefreshOutfit appends
	/// texture details.
	/// </summary>
	private string debugStr = string.Empty;
	public void OnGUI() {
	}
	
	/// <summary>
	/// Spawns a popup from the prefab and parents it to the monkey. The prefab's world position is
	/// used as the local offset.
	/// </summary>
	public void ShowMessage(CharMessageConfig config) {
		var go = Spawner2.Spawn(charGameMessage, charGameMessage.transform.position, charGameMessage.transform.rotation);
		go.transform.parent = monkey.transform;
		go.transform.localPosition = charGameMessage.transform.position;
		go.GetComponent<CharMessage>().Popup(config);
	}
}
