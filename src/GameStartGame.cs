/*
 * Builds the game scene in code: a UI camera carrying the input handler, then the game UI, the
 * canyon manager and the runner, each given references to the others and to the prefabs registered
 * by name. The runner is wired before the UI, because the UI's jump, pause, health, coin and
 * restart parts are pointed at it once they exist. The canyon is wired last, after its prefab
 * lists are filled, and the ad network handlers start only then. Prefab pulls a script off a
 * registered prefab, and FacePart builds the face's quads.
 */
using UnityEngine;

/// <summary>
/// The game scene: the UI camera that input goes through, the canyon, the runner and its game UI.
/// </summary>
public static partial class GameStart
{
	private static void BuildGame()
	{
		GameObject uiCamera = Child(null, "UICamera");
		Add<Camera>(uiCamera);
		// The runner's camInput is this handler; Wire leaves CameraInputHandler fields empty, so
		// it has to be passed by hand.
		CameraInputHandler input = Add<CameraInputHandler>(uiCamera);

		// The game UI comes first, so that its Start hides its buttons before the canyon's Start
		// hides it.
		GameUI ui = Add<GameUI>(Child(null, "GameUI"));
		Add<Camera>(Child(ui.transform, "GameUICamera"));

		CanyonManager canyon = Add<CanyonManager>(new GameObject("CanyonManager"));
		Add<AudioSource>(canyon.gameObject);
		canyon.bonusChamberAudio = Add<AudioSource>(Child(canyon.transform, "BonusChamberAudio"));

		GameObject runnerObject = new GameObject("Runner");
		runnerObject.tag = "Player";
		runnerObject.transform.position = new Vector3(0, 1, -5);
		Character runner = Add<Character>(runnerObject);
		runner.controller = Add<CharacterController>(runnerObject);
		Add<AudioSource>(runnerObject);
		runner.animationComp = Add<Animation>(runnerObject);
		runner.animManager = Add<PlayerAnimationManager>(runnerObject);
		runner.canyonManager = canyon;
		runner.gameUI = ui;
		runner.camInput = input;
		// Loaded from the prefab registered under "CharMessage".
		runner.charGameMessage = (GameObject)Resources.Load("CharMessage");
		runner.baseTexture = new Texture2D(512, 512);
		runner.mainTexture = new Texture2D(512, 512);
		runner.shieldShader = new Shader();
		// An empty array, so the field is not null.
		runner.testTargets = new Target[0];
		runner.face = Add<MonkeyFace>(Child(runnerObject.transform, "face"));
		runner.face.leftEye = FacePart(runner.face, "leftEye");
		runner.face.rightEye = FacePart(runner.face, "rightEye");
		runner.face.mouth = FacePart(runner.face, "mouth");
		// Wire fills only fields that are still null. So the controller, face and others set above
		// are kept. The five named fields stay empty, and any field of type Character gets
		// nothing.
		Wire(runner, "leftWeapon", "rightWeapon", "leftControl", "rightControl", "backpack");
		// Wire has just created skinRenderer. The four armour pieces below share this one
		// material.
		runner.skinRenderer.sharedMaterial = new Material(runner.shieldShader);
		// runner.cam is the part that Wire built. A Camera goes on its object here.
		Add<Camera>(runner.cam.gameObject);
		runner.cam.gearUpCam = runner.gearUpCam;
		runner.animManager.face = runner.face;
		runner.animManager.idleAnims = new AnimationClip[] { new AnimationClip() { name = "Idle" } };
		// Each name's index in hands is its slot in handItems. Every piece hangs under
		// runner.monkey, which Wire made.
		runner.handItems = new GameObject[4];
		string[] hands = { "BlasterLeft", "BlasterRight", "ZapperLeft", "ZapperRight" };
		for (int i = 0; i < hands.Length; i++)
		{
			runner.handItems[i] = Child(runner.monkey.transform, hands[i]);
			CharacterGun gun = Add<CharacterGun>(runner.handItems[i]);
			gun.character = runner;
			gun.pairObjs = new GameObject[0];
		}
		runner.armourItems = new GameObject[4];
		string[] armour = { "Helmet", "ChestPlate", "Gauntlets", "Greaves" };
		for (int i = 0; i < armour.Length; i++)
		{
			runner.armourItems[i] = Child(runner.monkey.transform, armour[i]);
			Add<SkinnedMeshRenderer>(runner.armourItems[i]).sharedMaterial = runner.skinRenderer.sharedMaterial;
			runner.armourItems[i].tag = "Armour";
		}

		// Set before Wire(ui), because Wire never builds a Character and would leave this field
		// empty.
		ui.character = runner;
		Wire(ui);
		ui.jumpButton.character = runner;
		ui.pauseButton.character = runner;
		ui.aimerLeft.circle.name = "fireLeftButton";
		ui.aimerRight.circle.name = "fireRightButton";
		// Each icon reference is shared by both aimers.
		ui.aimerLeft.gunIcon = ui.aimerRight.gunIcon = new GeekSpriteReference("UI", "Gun");
		ui.aimerLeft.grenadeIcon = ui.aimerRight.grenadeIcon = new GeekSpriteReference("UI", "Grenade");
		// Wire returns the script it wired, so character is set on the new HealthInfo; the coin
		// and restart lines work the same way.
		Wire(Add<HealthInfo>(Child(ui.transform, "healthInfo"))).character = runner;
		Wire(Add<CoinInfo>(Child(ui.transform, "coinInfo"))).character = runner;
		Wire(Add<RestartButton>(Child(ui.transform, "restartButton"))).character = runner;

		canyon.runner = runner;
		canyon.gameUI = ui;
		canyon.sectionList = new CanyonSection[] { Prefab<CanyonSection>("Section0"), Prefab<CanyonSection>("Section1") };
		canyon.canyonObstacles = new CanyonObstacle[] { Prefab<CanyonObstacle>("Obstacle") };
		canyon.canyonPools = new GameObject[] { (GameObject)Resources.Load("Pool") };
		// One material per entry in sectionList.
		canyon.sectionMaterials = new Material[] { new Material(runner.shieldShader), new Material(runner.shieldShader) };
		canyon.enemyList = new CanyonItem[0];
		canyon.coinPrefab = (GameObject)Resources.Load("Coin");
		canyon.healthPrefab = (GameObject)Resources.Load("Health");
		canyon.grenadePrefab = (GameObject)Resources.Load("GrenadePickup");
		canyon.multiplyPrefab = (GameObject)Resources.Load("Multiply");
		canyon.starPrefab = (GameObject)Resources.Load("Star");
		canyon.ammoPrefab = (GameObject)Resources.Load("Ammo");
		canyon.potionPrefab = (GameObject)Resources.Load("Potion");
		canyon.minePrefab = (GameObject)Resources.Load("Mine");
		canyon.energyGatePrefab = (GameObject)Resources.Load("EnergyGate");
		canyon.urnPrefab = (GameObject)Resources.Load("Urn");
		canyon.bonusStagePickupPrefab = Prefab<CanyonSection>("BonusChamber");
		canyon.artilleryPrefab = Prefab<CanyonItem>("Artillery");
		canyon.swampyPrefab = Prefab<CanyonItem>("Swampy");
		canyon.gruntPrefab = Prefab<CanyonItem>("Grunt");
		// Wire skips fields ending in "Prefab", so those were all set by hand above.
		// currentSection is also left unset.
		Wire(canyon, "currentSection");
		// The ad networks' handlers hand out the alerts, so they start where a window can open.
		FlurryHandler.Init();
		TapjoyHandler.Init();
		VungleHandler.Init();
	}

	private static T Prefab<T>(string name) where T : Component
	{
		// The cast and GetComponent expect the resource named here to be a GameObject that carries
		// a T.
		return ((GameObject)Resources.Load(name)).GetComponent<T>();
	}

	/// <summary>
	/// An eye or the mouth: a quad whose UVs pick the expression.
	/// </summary>
	private static MonkeyFaceComponent FacePart(MonkeyFace face, string name)
	{
		GameObject part = Child(face.transform, name);
		// Four UVs, one per corner of the quad, all starting at zero.
		Add<MeshFilter>(part).mesh = new Mesh() { uv = new Vector2[4] };
		return new MonkeyFaceComponent() { target = part };
	}
}
