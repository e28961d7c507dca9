/*
 * Builds and runs an endless canyon run from prefab sections laid end to end, and reacts to the
 * runner's events and to global messages. A run starts in OnStartRun, which finds the map position
 * for the chosen level, loads that stage's weighted section pool in EnterStage, and builds three
 * sections. Each time the runner changes section, OnChangeSection builds a new section ahead and
 * RemoveSection later removes the oldest one. CreateCanyonSection is a coroutine that places each
 * section and fills it with obstacles, pools, enemies, mines, coins and pickups across several
 * frames. At the end of a stage it advances the map, and on a new level it builds a bonus section.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CanyonManager : MonoBehaviour
{
	/// <summary>
	/// Attachment point and accumulated rotation for the next section; CreateCanyonSection reads
	/// both and then advances them, so sections chain in the order they are built.
	/// </summary>
	private Vector3 currentPosition = new Vector3(0, 0, 0);
	private Vector3 currentRotation = new Vector3(270, 0, 0);
	private int numSectionsVis = 3;
	/// <summary>
	/// Sections in build order, oldest first; RemoveSection always takes index 0, and index 0 after
	/// a removal becomes currentSection.
	/// </summary>
	private List<CanyonSection> activeSections = new List<CanyonSection>();
	
	public CanyonSection[] sectionList;
	/// <summary>
	/// Weighted pool for the current stage, rebuilt by EnterStage from the stage's
	/// possibleSections; the picking loop in CreateCanyonSection walks it in this order.
	/// </summary>
	private List<CanyonSection> activeSectionList;
	public CanyonObstacle[] canyonObstacles;
	public GameObject[] canyonPools;
	public Material[] sectionMaterials;
	public CanyonItem[] enemyList;
	public List<CanyonItem> activeEnemyList;
	
	public Character runner;
	public GameUI gameUI;

	private CanyonRunType runType;
	
	public CanyonSection currentSection; //during gameplay
	private CanyonSection firstSection; //to initialize game
	private CanyonSection secondSection; //to initialize game
	/// <summary>
	/// Counts every section built in this component's lifetime; it prefixes section and spawned
	/// object names, for example "7_" for the seventh section.
	/// </summary>
	private int sectionCount = 0;
	
	public GameObject coinPrefab;
	public GameObject healthPrefab;
	public GameObject grenadePrefab;
	public GameObject multiplyPrefab;
	public GameObject starPrefab;
	public GameObject ammoPrefab;
	public GameObject potionPrefab;
	public GameObject minePrefab;
	public GameObject energyGatePrefab;
	public GameObject urnPrefab;
	
	private bool isRunning = false;
	/// <summary>
	/// Z position of the current section, set in RemoveSection; Update measures event distances
	/// back from this marker.
	/// </summary>
	private float curZMarker = 0;
	
	private CanyonTypeItem currentCanyonType = null;
	
	/// <summary>
	/// Sum of weights in activeSectionList, the exclusive upper bound of the random roll that picks
	/// a section.
	/// </summary>
	private int totSectionWeight;
	
	public MapLocation map = new MapLocation();
	
	public CanyonSection bonusStagePickupPrefab;
	private GameObject bonusSectionGO = null;
	
	public AudioClip gameOverClip;
	public AudioClip gongClip;
	public AudioClip gearUpClip;
	public AudioClip runningClip;
	public AudioClip runningBonusClip;
	public AudioSource bonusChamberAudio;
	
	private int totalStageSectionId = 0;
	private int stageSectionId = 0; //id of the section within a stage
	private int stageSectionsTotal; //total number of sections for this stage
	/// <summary>
	/// Divided by the level's totSections in ShowGameOver to give the progress bar value;
	/// OnCreateBonuses resets it at each new level.
	/// </summary>
	private int levelStageSectionsPassed; //sections passed during level, reset for each level
	
	public CanyonItem artilleryPrefab;
	public CanyonItem swampyPrefab;
	public CanyonItem gruntPrefab;
	
	private CanyonTypeItem nextCanyon;
	
	/// <summary>
	/// Number of resurrections used this run; each one costs resurrectCount + 1 potions, so the
	/// first costs 1 and the second costs 2.
	/// </summary>
	private int resurrectCount;
	
	private string debugField = string.Empty;
	
	private float startingVolume;
	
	private bool hasDoneTiltHint = false;
	
	private bool isGameOver = false;
	
	private int currentCanyonLevelId;
	private CanyonLevelItem currentCanyonLevel;
	
	private bool isShowDebug = false;

	/// <summary>
	/// Runs as a coroutine, so only the GAME case waits half a second before posting
	/// OnStartRunning; the menu cases just open their window and the tutorial starts at once.
	/// </summary>
	private IEnumerator Start()
	{
		// The stored flag is 1 once the tilt hint has been done; any other value, including the
		// default 0, leaves it false.
		runner.hasDoneTiltHint = PlayerPrefs.GetInt("hasDoneTiltHint", 0) == 1 ? true : false;
		
		startingVolume = audio.volume;
		GlobalSoundManager.GetInstance().FadeIn();
		gameUI.gameObject.SetActive(false);
		
		switch (GameManager.GetInstance().initialMode)
		{
			case InitialMode.MAIN_MENU:
				WindowManager2.GetInstance().OpenWindow("MainMenu");
				break;
			case InitialMode.CANYON_MENU:
				WindowManager2.GetInstance().OpenWindow("CanyonMenu3");
				break;
			case InitialMode.GEAR_MENU:
				WindowManager2.GetInstance().OpenWindow("GearUpMenu");
				break;
			case InitialMode.GAME:
				runType = CanyonRunType.NORMAL;
				yield return new WaitForSeconds(0.5f);
				Messenger.postMessage(GameMessageType.OnStartRunning);
				break;
			case InitialMode.TUTORIAL:
				runType = CanyonRunType.TUTORIAL;
				Messenger.postMessage(GameMessageType.OnStartRunning);
				break;
		}
	}
	
	/// <summary>
	/// Every subscription here is matched by a removal in OnDisable, so disabling the component
	/// stops all runner callbacks and message handlers until it is enabled again.
	/// </summary>
	private void OnEnable()
	{
		runner.onChangedSection += OnChangeSection;
		runner.onStartedRun += OnStartRun;
		runner.onDie += OnDie;
		runner.onWin += OnWin;
		
		Messenger<Vector3, StuffGenerator>.addListener(GameMessageType.OnGenerateStuff, OnGenerateStuff);
		
		Messenger<CanyonTypeItem>.addListener(GameMessageType.OnChangeTerrain, ChangeCanyonType);
		Messenger.addListener(GameMessageType.OnDoChangeTerrain, DoChangeCanyonType);
		Messenger.addListener(GameMessageType.OnCreateBonuses, OnCreateBonuses);

		Messenger.addListener(GameMessageType.OnEnterBonus, OnEnterBonus);
		Messenger.addListener(GameMessageType.OnExitBonus, OnExitBonus);
	}
	
	private void OnDisable()
	{
		runner.onChangedSection -= OnChangeSection;
		runner.onStartedRun -= OnStartRun;
		runner.onDie -= OnDie;
		runner.onWin -= OnWin;

		Messenger<Vector3, StuffGenerator>.removeListener(GameMessageType.OnGenerateStuff, OnGenerateStuff);
		
		Messenger<CanyonTypeItem>.removeListener(GameMessageType.OnChangeTerrain, ChangeCanyonType);
		Messenger.removeListener(GameMessageType.OnDoChangeTerrain, DoChangeCanyonType);
		Messenger.removeListener(GameMessageType.OnCreateBonuses, OnCreateBonuses);
		
		Messenger.removeListener(GameMessageType.OnEnterBonus, OnEnterBonus);
		Messenger.removeListener(GameMessageType.OnExitBonus, OnExitBonus);
	}
	
	/// <summary>
	/// Empties activeSections and returns each section's consumables through Spawner2.Destroy2; the
	/// section GameObjects themselves are not destroyed here.
	/// </summary>
	public void Reset()
	{
		while (activeSections.Count > 0)
		{
			foreach(GameObject go in activeSections[0].consumables)
			{
				Spawner2.Destroy2(go);
			}
			activeSections.RemoveAt(0);
		}
	}

	/// <summary>
	/// The first two sections use preset roll 0, which picks the first entry of the weighted pool,
	/// and register themselves as firstSection and secondSection; the third is a random pick.
	/// </summary>
	public void DrawInitialSections()
	{
		for (int i = 0; i < numSectionsVis; i++)
		{
			if (i == 0)
			{
				CreateSection(0, 1);
			}
			else if (i == 1)
			{
				CreateSection(0, 2);
			}
			else
			{
				CreateSection();
			}
		}
	}
	
	/// <summary>
	/// Runs when the bonus section is reached: unlocks the level just entered and fills
	/// bonusSectionGO, which CreateCanyonSection stored while building the bonus section, with urns
	/// sized from the runner's bonus before the bonus is reset.
	/// </summary>
	private void OnCreateBonuses()
	{
		map.currentCanyonLevel.isLocked = false;
		
		currentCanyonLevelId = map.currentCanyonLevel.id;
		currentCanyonLevel = map.currentCanyonLevel;
		GameManager.GetInstance().UnlockLevel(map.currentCanyonLevel.id);
		
		levelStageSectionsPassed = 0;
		DrawBonusUrns(bonusSectionGO);
		runner.ResetBonus();
	}
	
	private void OnEnterBonus()
	{
		bonusChamberAudio.Play();
		// Halves the run music while the bonus chamber sound plays; OnExitBonus puts back the
		// volume captured in Start.
		audio.volume = startingVolume / 2f;
	}
	
	private void OnExitBonus()
	{
		bonusChamberAudio.Stop();
		audio.volume = startingVolume;
	}

	/// <summary>
	/// Spawns the items a StuffGenerator asks for: stuff.amount weighted random picks plus every
	/// defItems entry repeated weight times. Each item is pushed with a random force and added to
	/// the section's consumables so it is destroyed with that section.
	/// </summary>
	private void OnGenerateStuff(Vector3 location, StuffGenerator stuff)
	{
		int i = 0;
		int weightedTot = 0;
		foreach(StuffGenerationItem item in stuff.items)
		{
			weightedTot += item.weight;
		}
		
		List<StuffGenerationItemType> itemList = new List<StuffGenerationItemType>();
		
		int totItems = stuff.items.Count;
		if (totItems > 0)
		{
			// Cumulative weight pick: with weights 3 and 5 the integer roll is 0..7; a roll of
			// 0..3 stops at the first item because its running total 3 is not below it, and 4..7
			// moves on to the second item.
			for (; i < stuff.amount; i++)
			{
				//weighted way
				float weightedChance = Random.Range(0, weightedTot);
				
				int j = 0;
				int curWeightedChance = stuff.items[j].weight;
				
				bool isFound = false;
				while (j < totItems && isFound == false)
				{
					if (curWeightedChance >= weightedChance)
					{
						isFound = true;
					}
					else
					{
						j++;
						curWeightedChance += stuff.items[j].weight;
					}
				}

				itemList.Add(stuff.items[j].type);
			}
		}
		
		// For default items the weight field is a count, not a chance; weight 3 adds three copies
		// of that type.
		foreach(StuffGenerationItem item in stuff.defItems)
		{
			for(int k = 0; k < item.weight; k++)
			{
				itemList.Add(item.type);
			}
		}
		
		foreach(StuffGenerationItemType type in itemList)
		{
			// Item types without a case in the switch fall back to the coin prefab.
			GameObject sPre = coinPrefab;
			
			switch (type)
			{
				case StuffGenerationItemType.COIN:
					sPre = coinPrefab;
					break;
				case StuffGenerationItemType.HEALTH:
					sPre = healthPrefab;
					break;
				case StuffGenerationItemType.GRENADE:
					sPre = grenadePrefab;
					break;
				case StuffGenerationItemType.MULTIPLY:
					sPre = multiplyPrefab;
					break;
				case StuffGenerationItemType.STAR:
					sPre = starPrefab;
					break;
				case StuffGenerationItemType.AMMO:
					sPre = ammoPrefab;
					break;
				case StuffGenerationItemType.POTION:
					sPre = potionPrefab;
					break;
			}
			
			GameObject s = Spawner2.Spawn(sPre, location, sPre.transform.rotation);
			Rigidbody rb = s.GetComponent<Rigidbody>();
			rb.useGravity = true;
			rb.AddForce(new Vector3(Random.Range(-300f, 300f), Random.Range(200f, 500f), Random.Range(200f, -800f)));
			stuff.section.consumables.Add(s);
		}
	}

	/// <summary>
	/// Sets up a fresh run. The loop finds the canyon and level whose id matches startingLevelId
	/// and sets the map to that level's first stage. totalStageSectionId adds the stage count of
	/// every level skipped before the match. If nothing matches, the map keeps its previous values.
	/// </summary>
	private void OnStartRun()
	{
		RawplotItem rp = new RawplotItem();
		if (GameSettings.instance.definition.GetRawplotItem(ref rp, "StartRun"))
		{
			rp.stringParamOne = (GameSettingsStore.GetInstance().startingLevelId - 209).ToString();
			Rawplot.Track(rp);
		}
		
		isRunning = true;
		
		// Items unlocked in an earlier run are cleared so each run reports only its own unlocks.
		GameSettingsStore.GetInstance().unlockedItems.Clear();
		
		int startingLevelId = GameSettingsStore.GetInstance().startingLevelId;
		
		totalStageSectionId = 0;
		
		int curC = 0;
		foreach (CanyonTypeItem item in GameManager.GetInstance().canyonTypes)
		{
			bool foundCanyon = false;
			int curL = 0;
			foreach (CanyonLevelItem level in item.levels)
			{
				if (level.id == startingLevelId)
				{
					map.currentCanyonId = curC;
					map.currentCanyon = item;
					map.currentLevelId = curL;
					map.currentCanyonLevel = level;
					map.currentCanyonStage = level.stages[0];
					
					foundCanyon = true;
					break;
				}
				else
				{
					totalStageSectionId += level.stages.Length;
				}
				
				curL++;
			}
			
			curC++;
			
			if (foundCanyon)
			{
				break;
			}
		}
		
		// EnterStage must run before DrawInitialSections, because building sections reads
		// activeSectionList, totSectionWeight and stageSectionsTotal.
		EnterStage();
		
		currentCanyonLevelId = map.currentCanyonLevel.id;
		currentCanyonLevel = map.currentCanyonLevel;
		
		DrawInitialSections();

		StartCoroutine(StartInitSections());

		audio.clip = runningClip;
		GlobalSoundManager.GetInstance().FadeOut();
        audio.Play();
        audio.PlayOneShot(gongClip, AudioListener.volume * 1.5f);

        // ChangeCanyonType only records the target; DoChangeCanyonType then swaps the section
        // textures, so both calls are needed to show the start canyon.
        ChangeCanyonType(map.currentCanyon);
        DoChangeCanyonType();
	}
	
	/// <summary>
	/// Waits until the second preset section exists, then makes the first one current and activates
	/// the first two sections.
	/// </summary>
	private IEnumerator StartInitSections()
	{
		while (secondSection == null)
		{
			yield return null;
		}

		currentSection = firstSection;
		
		firstSection.Activate();
		secondSection.Activate();
	}

	/// <summary>
	/// When potions are unlocked, the resurrect menu offers a revive costing resurrectCount + 1
	/// potions; waiting it out leads to ShowGameOverDie. Without potions the run ends at once.
	/// </summary>
	private void OnDie()
	{
		isRunning = false;
		
		audio.Stop();
		
		if (GameManager.GetInstance().ArePotionsUnlocked())
		{
			WindowManager2.GetInstance().OpenWindow("ResurrectMenu", new ResurrectMenuParams()
			{
				yesFunc = new AlertMenu.ClickAction(Resurrect),
		   	 	waitFunc = new AlertMenu.ClickAction(ShowGameOverDie),
		   	 	potionCost = resurrectCount + 1
			});
		}
		else
		{
			ShowGameOver(false);
		}
	}
	
	private void ShowGameOverDie()
	{
		ShowGameOver(false);
	}

	private void OnWin()
	{
		isRunning = false;
		
		ShowGameOver(true);
	}

	/// <summary>
	/// Spends the potions and posts OnResurrect only when the player can afford the cost. Otherwise
	/// it opens the store as an overlay, and closing the store posts OnResumeResurrect so the
	/// resurrect menu can continue.
	/// </summary>
	private void Resurrect()
	{
		if (GameManager.GetInstance().potions.CanSpend(resurrectCount + 1))
		{
			RawplotItem rp = new RawplotItem();
			if (GameSettings.instance.definition.GetRawplotItem(ref rp, "UsePotions"))
			{
				rp.stringParamOne = (resurrectCount + 1).ToString();
				rp.stringParamTwo = (map.currentCanyonLevel.id - 209).ToString();
				
				Rawplot.Track(rp);
			}

			GameManager.GetInstance().potions.SpendAmount(resurrectCount + 1);
			resurrectCount++;
			
			audio.Play();
			
			Messenger.postMessage(GameMessageType.OnResurrect);
			WindowManager2.GetInstance().CloseWindow();
		}
		else
		{
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("StoreMenu", new StoreMenuParams()
				{
					closeFunc = new AlertMenu.ClickAction(CloseCoins)
				});
		}
	}
	
	private void CloseCoins()
	{
		Messenger.postMessage(GameMessageType.OnResumeResurrect);
	}

	/// <summary>
	/// Ends the run: deactivates every enemy and urn target in the live sections, records the coin
	/// score and opens the game over menu with progress, coins, best score and a tip.
	/// </summary>
	private void ShowGameOver(bool isWin)
	{
		Debug.Log("CanyonManager.ShowGameOver - map.currentCanyonLevel.id:" + map.currentCanyonLevel.id);
		map.PrintCurrent();
		audio.Stop();
		
		GlobalSoundManager.GetInstance().PlayClip(gameOverClip);
		
		foreach(CanyonSection section in activeSections)
		{
			foreach(Target target in section.targets)
			{
				target.Deactivate();
			}
		}
		
		GameManager.GetInstance().RegisterScore(runner.GetCoins());
		int earnedCoins = runner.GetCoins();
		
		int curStage = currentCanyonLevelId - 209;

		// Example: 3 sections passed in a level with totSections 12 gives 0.25.
		float progress = (float) levelStageSectionsPassed / (float) map.currentCanyonLevel.totSections;
		
		// Tips rotate per level through a stored index that starts at -1, so the first game over
		// shows tip 0, the next shows tip 1, and it wraps to 0 after the last. A level with no
		// tips shows an empty string and leaves the stored index alone.
		int curTipId = PlayerPrefs.GetInt("GameOverTip" + currentCanyonLevelId, -1);
		string tip = string.Empty;
		if (currentCanyonLevel.tips.Length > 0)
		{
			curTipId++;
			
			if (curTipId >= currentCanyonLevel.tips.Length)
			{
				curTipId = 0;
			}
			
			PlayerPrefs.SetInt("GameOverTip" + currentCanyonLevelId, curTipId);
			tip = currentCanyonLevel.tips[curTipId].content;
		}
		
		int bestCoins = GameManager.GetInstance().GetBestScore();
		
		WindowManager2.GetInstance().OpenWindow("GameOverMenu", new GameOverMenuParams()
			{
				tip = tip,
				isWin = isWin,
				progress = progress,
				earnedCoins = earnedCoins,
				stage = curStage,
				bestCoins = bestCoins
			});
	}

	/// <summary>
	/// Called by the runner on each section change; once the map reports game over no new sections
	/// are built, but the oldest one is still removed.
	/// </summary>
	private void OnChangeSection()
	{
		if (!isGameOver)
		{
			isShowDebug = true;
			
			CreateSection();
		}
		
		StartCoroutine(RemoveSection());
	}
	
	/// <summary>
	/// Fires the current section's events once the runner has moved more than distanceMark past
	/// curZMarker toward negative z; each fired event is removed and i is stepped back so the next
	/// entry is not skipped.
	/// </summary>
	private void Update()
	{
		if (isRunning)
		{
			if (currentSection != null)
			{
				float runnerZ = runner.transform.position.z;
				
				for (int i = 0; i < currentSection.events.Count; i++)
				{
					CanyonEvent chkE = currentSection.events[i];
					if (runnerZ < curZMarker - chkE.distanceMark)
					{
						currentSection.events.RemoveAt(i);
						i--;
						
						ExecuteCanyonEvent(chkE);
					}
				}
			}
		}
	}
	
	private void ExecuteCanyonEvent(CanyonEvent e)
	{
		switch(e.type)
		{
			case CanyonEventType.CAMERA_UP:
				runner.cam.ChangeToUphill();
				break;
			case CanyonEventType.CAMERA_RESET:
				runner.cam.ChangeToNormal();
				break;
		}
	}

	/// <summary>
	/// Loads the stage now in map.currentCanyonStage: resets the per-stage section counter and
	/// copies each possible section's weight onto its prefab in sectionList, indexed by section id.
	/// Example: weights 2, 3 and 5 give totSectionWeight 10.
	/// </summary>
	private void EnterStage()
	{
		Debug.Log("ENTER STAGE");
		map.PrintCurrent();
		
		stageSectionId = 0;
		totSectionWeight = 0;
		CanyonStageItem stage = map.currentCanyonStage;
		
		stageSectionsTotal = stage.numSections;
		activeSectionList = new List<CanyonSection>();
		CanyonSectionItem section;
		for (int i = 0, il = stage.possibleSections.Length; i < il; i++)
		{
			section = stage.possibleSections[i];
			activeSectionList.Add(sectionList[section.id]);
			sectionList[section.id].weight = section.weight;
			totSectionWeight += section.weight;
		}
		
		totalStageSectionId++;
	}
	
	/// <summary>
	/// Only stores the requested canyon; the textures change later, when OnDoChangeTerrain reaches
	/// DoChangeCanyonType.
	/// </summary>
	public void ChangeCanyonType(CanyonTypeItem item)
	{
		nextCanyon = item;
	}

	/// <summary>
	/// After game over it only records the canyon. Otherwise it reloads textures when there is no
	/// current canyon or the id differs. Material i gets the texture at folder + "/Canyon" + (i +
	/// 1), so material 0 loads ".../Canyon1". These are shared materials, so every section using
	/// them changes at once.
	/// </summary>
	private void DoChangeCanyonType()
	{
		if (isGameOver)
		{
			currentCanyonType = nextCanyon;
			return;
		}
	
		bool doChange = false;
		if (currentCanyonType == null)
		{
			doChange = true;
		}
		else
		{
			if (nextCanyon.id != currentCanyonType.id)
			{
				doChange = true;
			}
		}
		
		if (doChange)
		{
			for(int i = 0; i < sectionMaterials.Length; i++)
			{
                sectionMaterials[i].mainTexture = Resources.Load(nextCanyon.folder + "/Canyon" + (i + 1)) as Texture2D;
            }	
		}

		currentCanyonType = nextCanyon;
	}

	private void CreateSection()
	{
		CreateSection(-1, 0);
	}

	private void CreateSection(int presetId, int extraNum)
	{
		StartCoroutine(CreateCanyonSection(presetId, extraNum));
	}

	/// <summary>
	/// Builds one section over several frames, yielding after placement and after each fill step to
	/// spread the cost; debugField collects the time each step took. A stage ends when this
	/// section's number reaches stageSectionsTotal. Then the map advances, and a NEW_LEVEL result
	/// replaces the random pick with the bonus prefab and turns off all random fill.
	/// </summary>
	private IEnumerator CreateCanyonSection(int presetId, int extraNum)
	{
		debugField = string.Empty;
		float lastTime = Time.realtimeSinceStartup;
		
		sectionCount++;
		stageSectionId++;

		// Copied because several of these coroutines can run at once and EnterStage resets
		// stageSectionId to 0 while they are suspended; the copy keeps this section's own number
		// for the stage-end checks and progress fractions.
		int localFixedStageSectionId = stageSectionId;
		
		CanyonSection sel = null;
		bool isEnemies = true;
		bool isObstacles = true;
		bool isPickups = true;
		bool isPools = true;
		bool isMines = true;
		bool isEnergyGate = true;
		bool isDrawBonusUrns = false;
		
		bool isNewLevel = false;
		bool isBonusBit = false;
		
		// Read before IncrementStage, so it keeps the id of the level being finished; the crate
		// and potion checks at the end use it.
		int curLevelId = map.currentCanyonLevel.id;
		
		Debug.LogWarning("*********stageSectionId:" + stageSectionId + ", stageSectionsTotal:" + stageSectionsTotal);
		if (localFixedStageSectionId == stageSectionsTotal) //end of current stage
		{
			MapIncrementResult incRes = map.IncrementStage();
			Debug.Log("______-incRes:" + incRes);
			
			isGameOver = (incRes == MapIncrementResult.GAME_OVER);
			isNewLevel = (incRes == MapIncrementResult.NEW_LEVEL);
			
			Debug.Log("----isGameOver:" + isGameOver);
			Debug.Log("----isNewLevel:" + isNewLevel);
			
			if (isNewLevel)
			{
				sel = bonusStagePickupPrefab;
				isEnemies = false;
				isObstacles = false;
				isPickups = false;
				isPools = false;
				isMines = false;
				isEnergyGate = false;
				isDrawBonusUrns = true;
				isBonusBit = true;
			}
		}

		if (isBonusBit == false)
		{
			// A preset roll skips the random pick; the loop then takes the first pool entry whose
			// running weight total is at least the roll. With weights 2, 3 and 5, a roll of 4
			// passes entry 0 (total 2) and stops at entry 1 (total 5).
			int rnd = presetId;
			if (presetId == -1)
			{
				rnd = Random.Range(0, totSectionWeight);
			}
			
			int i = 0;
			sel = activeSectionList[0];
			int curWeight = sel.weight;
			
			bool isFound = false;
			while (!isFound && i < activeSectionList.Count)
			{
				if (curWeight >= rnd)
				{
					isFound = true;
					sel = activeSectionList[i];
				}
				else
				{
					i++;
					curWeight += activeSectionList[i].weight;
				}
			}
			
			if (sel.name == "Canyon3a_TunnelA")
			{
				isPools = false;
			}
		}
		
		// firstSection and secondSection are set before the first yield, so StartInitSections sees
		// them as soon as the initial sections exist.
		CanyonSection section = Instantiate(sel) as CanyonSection;
		if (extraNum == 1)
		{
			firstSection = section;
		}
		else if (extraNum == 2)
		{
			secondSection = section;
		}
		
		GameObject sectionGO = section.gameObject;
		sectionGO.name = sectionCount + "_" + sectionGO.name;
		
		//add terrain
		Material rndMat = sectionMaterials[Random.Range(0, sectionMaterials.Length)];
		// One material is picked at random for the whole section, so all its canyon meshes share
		// one texture.
		foreach(MeshRenderer meshR in section.canyonMeshes)
		{
			meshR.sharedMaterial = rndMat;
		}

		// The section is first aimed at its own nextPosition, rotated by the accumulated rotation
		// and moved back by that distance; the resulting position becomes the attachment point for
		// the following section. The transform is then reset so this section sits at the old point
		// with only the accumulated rotation, and the section's own nextRotation is added
		// afterward.
		float mag = section.nextPosition.magnitude;
		Vector3 oldPosition = currentPosition;
		
		sectionGO.transform.LookAt(section.nextPosition);
		sectionGO.transform.position = currentPosition;
		sectionGO.transform.Rotate(currentRotation, Space.World);
		sectionGO.transform.Translate(sectionGO.transform.forward * -mag, Space.World);
         
		currentPosition = sectionGO.transform.position;
		
		sectionGO.transform.position = oldPosition;
		sectionGO.transform.rotation = Quaternion.identity;
		sectionGO.transform.Rotate(currentRotation, Space.World);
		currentRotation += section.nextRotation;
		
		activeSections.Add(section);

		if (isBonusBit)
		{
			// The bonus gate shows "?" after game over; otherwise it shows a number taken from the
			// new level id, for example id 215 gives 215 % 100 - 9 = 6.
			BonusGateLeave gate = sectionGO.GetComponentInChildren<BonusGateLeave>();
			if (isGameOver)
			{
				gate.SetNumber("?");
			}
			else
			{
				gate.SetNumber((map.currentCanyonLevel.id % 100 - 9) + string.Empty);
			}
		}

		debugField += ",1:" + (Time.realtimeSinceStartup - lastTime);
		yield return null;
		lastTime = Time.realtimeSinceStartup;

		if (sectionCount > 0)
		{
			Bounds bounds = section.mainCollider.bounds;
			Vector3 extents = bounds.extents;
			
			if (isObstacles)
			{
				// The last value is the stage progress of this section; section 2 of a 4 section
				// stage passes 0.5, which places counts halfway between the stage's start and end
				// values.
				DrawObstacles(bounds, extents, section, sectionGO, (float) localFixedStageSectionId / (float) stageSectionsTotal);
			}
			
			DrawCoinLocs(section);
			debugField += ",2:" + (Time.realtimeSinceStartup - lastTime);
			yield return null;
			lastTime = Time.realtimeSinceStartup;
		
			if (isPools)
			{
				DrawPools(bounds, extents, section, sectionGO, (float) localFixedStageSectionId / (float) stageSectionsTotal);
			}
			debugField += ",3:" + (Time.realtimeSinceStartup - lastTime);
			yield return null;
			lastTime = Time.realtimeSinceStartup;
			
			if (isEnemies)
			{
				DrawEnemies(bounds, extents, section, sectionGO, (float) localFixedStageSectionId / (float) stageSectionsTotal);
			}
			debugField += ",4:" + (Time.realtimeSinceStartup - lastTime);
			yield return null;
			lastTime = Time.realtimeSinceStartup;
			
			if (isMines)
			{
				DrawMines(bounds, extents, section, sectionGO, (float) localFixedStageSectionId / (float) stageSectionsTotal);
			}
			debugField += ",5:" + (Time.realtimeSinceStartup - lastTime);
			yield return null;
			lastTime = Time.realtimeSinceStartup;
			
			if (isPickups)
			{
				DrawPickups(bounds, extents, section, sectionGO);
			}
			debugField += ",6:" + (Time.realtimeSinceStartup - lastTime);
			yield return null;
			lastTime = Time.realtimeSinceStartup;
			
			if (isDrawBonusUrns)
			{
				// The bonus section is only stored here; its urns are drawn later, when
				// OnCreateBonuses runs.
				bonusSectionGO = sectionGO;
			}
		}
		
		if (localFixedStageSectionId == stageSectionsTotal)
		{
			// Runs after IncrementStage and after this section's fill, so the fill above still
			// used the finished stage's settings and the next section draws from the new stage's
			// pool.
			EnterStage(); //need to do this after call to MapIncrementStage() and before bottom checking
			
			if (isNewLevel)
			{
				// In a bonus section the crate and the potion start hidden. The potion shows only
				// when the finished level is the potion unlock level and potions are still locked.
				// On any other level the crate shows when the wardrobe has unlockables for that
				// level.
				CrateGain crate = sectionGO.GetComponentInChildren<CrateGain>();
				PotionGain potion = sectionGO.GetComponentInChildren<PotionGain>();
				
				crate.gameObject.SetActive(false);
				potion.gameObject.SetActive(false);
				
				if (curLevelId == (int) GameSettings.instance.definition.potionUnlockLevel)
				{
					if (!GameManager.GetInstance().ArePotionsUnlocked())
					{
						potion.gameObject.SetActive(true);
					}
				}
				else
				{
					List<AttachableItem> unlockables = GameManager.GetInstance().wardrobe.GetUnlockablesById(curLevelId);
					if (unlockables.Count > 0)
					{
						crate.unlockables = unlockables;
						crate.gameObject.SetActive(true);
					}
				}
			}
		}

		debugField += ",7:" + (Time.realtimeSinceStartup - lastTime);
	}
	
	/// <summary>
	/// Picks one random coin location on the section and one of its patterns, then lays a random
	/// number of coins: the integer range includes rangeMin but excludes rangeMax. With spreadDist
	/// 4, a LINE moves each next coin 4 units toward negative z, and the diagonals also shift x by
	/// 2 to one side.
	/// </summary>
	private void DrawCoinLocs(CanyonSection section)
	{
		int totType = section.coinLocations.Count;
		
		if (totType > 0)
		{
			int rnd = Random.Range(0, totType);
			
			CoinPresetLocation loc = section.coinLocations[rnd];
			
			int rnd2 = Random.Range(0, loc.possibleTypes.Count);
			CoinPresetType randomType = loc.possibleTypes[rnd2];
			
			Vector3 locPos = loc.transform.position;
		
			int rangeMin = loc.rangeMin;
			int rangeMax = loc.rangeMax;
			
			int rndTot = Random.Range(rangeMin, rangeMax);
			
			for (int j = 0; j < rndTot; j++)
			{
				// Each coin is spawned at the current position offset by -20 on every axis, before
				// the position steps on for the next coin.
				GameObject p = Spawner2.Spawn(coinPrefab, locPos - Vector3.one * 20, coinPrefab.transform.rotation);
				
				switch (randomType)
				{
					default:
						locPos.z -= loc.spreadDist;
						break;
					case CoinPresetType.LINE:
						locPos.z -= loc.spreadDist;
						break;
					case CoinPresetType.LINE_ARC:
						locPos.z -= loc.spreadDist;
						break;
					case CoinPresetType.DIAGONAL_LEFT:
						locPos.z -= loc.spreadDist;
						locPos.x += (loc.spreadDist / 2f);
						break;
					case CoinPresetType.DIAGONAL_RIGHT:
						locPos.z -= loc.spreadDist;
						locPos.x -= (loc.spreadDist / 2f);
						break;
				}
				
				section.consumables.Add(p);
			}
		}
	}
	
	/// <summary>
	/// Obstacle count is the stage's start count blended toward its end count by progress and
	/// rounded; with 2 and 6 at 0.5 that is 4. Each obstacle gets up to 6 tries. A try picks a
	/// random point within the section bounds, lifts it 50 units and casts against the section's
	/// own collider. The hit is kept only when its height is less than 0.1 above the section
	/// origin.
	/// </summary>
	private void DrawObstacles(Bounds bounds, Vector3 extents, CanyonSection section, GameObject sectionGO, float stageProgress)
	{
		// obstacles
		int randObs = Mathf.RoundToInt(map.currentCanyonStage.fObstaclesStart + ((map.currentCanyonStage.fObstaclesEnd - map.currentCanyonStage.fObstaclesStart) * stageProgress));
		for (int t = 0; t < randObs; t++)
		{
			bool found = false;
			for (int s = 0; !found && s < 6; s++)
			{
				float rndX = Random.Range(-extents.x, extents.x);
				float rndZ = Random.Range(-extents.z, extents.z);
				Vector3 obsPos = bounds.center;
				obsPos.x += rndX;
				obsPos.y += 50;
				obsPos.z += rndZ;
				
				Ray rayObs = new Ray(obsPos, -sectionGO.transform.forward);
				RaycastHit hitObs;
				if (section.mainCollider.Raycast(rayObs, out hitObs, 500))
				{
					if (hitObs.point.y - sectionGO.transform.position.y < 0.1f)
					{
						int rndObs = Random.Range(0, canyonObstacles.Length);
						CanyonObstacle rndObsPiece = canyonObstacles[rndObs];
						
						GameObject obsTmp = Instantiate(rndObsPiece.gameObject, new Vector3(hitObs.point.x, hitObs.point.y, hitObs.point.z), Quaternion.identity) as GameObject;
						obsTmp.name = sectionCount + "_" + obsTmp.name;
						// Obstacles that must stand upright ignore the slope; the rest face along
						// the surface normal. All get a random scale of 0.5 to 1.5 and a random
						// spin.
						if (rndObsPiece.requiresUpright)
						{
							obsTmp.transform.forward = Vector3.up;
						}
						else
						{
							obsTmp.transform.forward = hitObs.normal;
						}
						
						float rndScale = Random.Range(0.5f, 1.5f);
						obsTmp.transform.localScale = new Vector3(rndScale, rndScale, rndScale);
						obsTmp.transform.RotateAround(obsTmp.transform.forward, Random.Range(0f, 360f));
						
						// Parenting moves and destroys the obstacle with its section; it is also
						// listed in consumables for the Spawner2 cleanup.
						obsTmp.transform.parent = sectionGO.transform;
						
						found = true;
						
						section.consumables.Add(obsTmp);
					}
				}
			}
		}
	}
	
	
	private void DrawPools(Bounds bounds, Vector3 extents, CanyonSection section, GameObject sectionGO, float stageProgress)
	{	
		// pools
		int randPools = Mathf.RoundToInt(map.currentCanyonStage.fNumPoolsStart + ((map.currentCanyonStage.fNumPoolsEnd - map.currentCanyonStage.fNumPoolsStart) * stageProgress));
		// Same placement as obstacles, except a hit must have a normal exactly equal to up, so
		// pools only land on flat ground; they are parented to the section but not added to
		// consumables.
		for (int q = 0; q < randPools; q++)
		{
			bool found = false;
			for (int p = 0; !found && p < 6; p++)
			{
				float rndX = Random.Range(-extents.x, extents.x);
				float rndZ = Random.Range(-extents.z, extents.z);
				Vector3 poolPos = bounds.center;
				poolPos.x += rndX;
				poolPos.y += 50;
				poolPos.z += rndZ;
				
				Ray rayPool = new Ray(poolPos, -sectionGO.transform.forward);
				RaycastHit hitPool;
				if (section.mainCollider.Raycast(rayPool, out hitPool, 500) && (hitPool.normal == Vector3.up))
				{
					if (hitPool.point.y - sectionGO.transform.position.y < 0.1f)
					{
						int rndPool = Random.Range(0, canyonPools.Length);
						
						GameObject poolTmp = Instantiate(canyonPools[rndPool], new Vector3(hitPool.point.x, hitPool.point.y, hitPool.point.z), Quaternion.identity) as GameObject;
						poolTmp.name = sectionCount + "_" + poolTmp.name;
						poolTmp.transform.forward = hitPool.normal;
						float rndScale = Random.Range(0.5f, 1.0f);
						poolTmp.transform.localScale = new Vector3(rndScale, rndScale, rndScale);
						poolTmp.transform.RotateAround(poolTmp.transform.forward, Random.Range(0f, 360f));
						
						poolTmp.transform.parent = sectionGO.transform;
						
						found = true;
					}
				}
			}
		}
	}
	
	private void DrawEnemies(Bounds bounds, Vector3 extents, CanyonSection section, GameObject sectionGO, float stageProgress)
	{		
		// enemies
		int randEnemies = Mathf.RoundToInt(map.currentCanyonStage.fNumEnemiesStart + ((map.currentCanyonStage.fNumEnemiesEnd - map.currentCanyonStage.fNumEnemiesStart) * stageProgress));
		// Enemy count and strength follow the same start-to-end blend by stage progress as the
		// other fill steps.
		float enemyStrength = map.currentCanyonStage.fEnemyStrengthStart + ((map.currentCanyonStage.fEnemyStrengthEnd - map.currentCanyonStage.fEnemyStrengthStart) * stageProgress);
		
		for (int o = 0; o < randEnemies; o++)
		{
			bool found = false;
			
			int n = 0;
			
			// The enemy type is chosen once per enemy, before the placement tries. With blended
			// weights 1, 2 and 1 the roll runs from 0 to 4: below 1 gives artillery, below 3 gives
			// swampy, and the rest gives grunt.
			float chk1 = map.currentCanyonStage.fArtilleryStart + ((map.currentCanyonStage.fArtilleryEnd - map.currentCanyonStage.fArtilleryStart) * stageProgress);
			float chk2 = map.currentCanyonStage.fSwampyStart + ((map.currentCanyonStage.fSwampyEnd - map.currentCanyonStage.fSwampyStart) * stageProgress);
			float chk3 = map.currentCanyonStage.fGruntStart + ((map.currentCanyonStage.fGruntEnd - map.currentCanyonStage.fGruntStart) * stageProgress);
			
			float totChk = chk1 + chk2 + chk3;
			float rndEne = Random.Range(0, totChk);
			
			CanyonItem ene = null;
			if (rndEne < chk1)
			{
				ene = artilleryPrefab;
			}
			else if (rndEne < chk1 + chk2)
			{
				ene = swampyPrefab;
			}
			else
			{
				ene = gruntPrefab;
			}
			
			for (; !found && n < 10; n++)
			{
				// Enemies get up to 10 tries, a point inset 5 units in x and 10 in z from the
				// bounds, and a cast against all scene colliders, not only the section's.
				float rndX = Random.Range(-extents.x + 5, extents.x - 5);
				float rndZ = Random.Range(-extents.z + 10, extents.z - 10);
				Vector3 enePos = bounds.center;
				enePos.x += rndX;
				enePos.y += 50;
				enePos.z += rndZ;
				
				Ray rayEne = new Ray(enePos, -sectionGO.transform.forward);
				RaycastHit hitEne;
				if (Physics.Raycast(rayEne, out hitEne, 500) && (hitEne.normal == Vector3.up))
				{
					if (hitEne.point.y - sectionGO.transform.position.y < 0.1f)
					{
						GameObject ePre = ene.gameObject;
						GameObject eneTmp = Instantiate(ePre) as GameObject;
						eneTmp.name = sectionCount + "_" + eneTmp.name + o;
						eneTmp.transform.position = new Vector3(hitEne.point.x, hitEne.point.y, hitEne.point.z);
						eneTmp.transform.forward = Vector3.up;
						eneTmp.transform.parent = sectionGO.transform; 
						
						found = true;
						
						// The target is registered with both the runner and the section;
						// RemoveSection later drops the section's targets from the runner, and
						// ShowGameOver deactivates them.
						Target target = eneTmp.GetComponentInChildren<Target>();
						target.Init(runner, section, enemyStrength, map.currentCanyonStage.fEnemyFireRate, map.currentCanyonStage.fEnemyBurstChance, map.currentCanyonStage.fEnemyBurstSpeed, map.currentCanyonStage.fEnemyBurstAmount, map.currentCanyonStage.fEnemyBurstType);
						runner.AddTarget(target);
						section.AddTarget(target);				
					}
				}
			}
		}		
	}
	
	private void DrawMines(Bounds bounds, Vector3 extents, CanyonSection section, GameObject sectionGO, float stageProgress)
	{
		// mines
		int randMines = Mathf.RoundToInt(map.currentCanyonStage.fNumMinesStart + ((map.currentCanyonStage.fNumMinesEnd - map.currentCanyonStage.fNumMinesStart) * stageProgress));
		// Mines cast against all colliders and accept any slope, facing along the hit normal; they
		// are parented to the section and not added to consumables.
		for (int s = 0; s < randMines; s++)
		{
			bool found = false;
			for (int r = 0; !found && r < 6; r++)
			{
				float rndX = Random.Range(-extents.x, extents.x);
				float rndZ = Random.Range(-extents.z, extents.z);
				Vector3 minePos = bounds.center;
				minePos.x += rndX;
				minePos.y += 50;
				minePos.z += rndZ;
				
				Ray rayMine = new Ray(minePos, -sectionGO.transform.forward);
				RaycastHit hitMine;
				if (Physics.Raycast(rayMine, out hitMine, 500))
				{
					if (hitMine.point.y - sectionGO.transform.position.y < 0.1f)
					{
						GameObject mineTmp = Instantiate(minePrefab) as GameObject;
						mineTmp.name = sectionCount + "_" + mineTmp.name + s;
						mineTmp.transform.position = new Vector3(hitMine.point.x, hitMine.point.y, hitMine.point.z);
						mineTmp.transform.forward = hitMine.normal;
						mineTmp.transform.parent = sectionGO.transform;
						
						found = true;
					}
				}
			}
		}
	}
	
	private void DrawEnergyGate(Bounds bounds, Vector3 extents, CanyonSection section, GameObject sectionGO)
	{
		if (Random.Range(0f, 1f) < 1f)
		{
			for (int s = 0; s < 1; s++)
			{
				bool found = false;
				for (int r = 0; !found && r < 6; r++)
				{
					float rndX = Random.Range(-extents.x, extents.x);
					float rndZ = Random.Range(-extents.z, extents.z);
					Vector3 energyGatePos = bounds.center;
					energyGatePos.x += rndX;
					energyGatePos.y += 50;
					energyGatePos.z += rndZ;
					
					Ray rayGate = new Ray(energyGatePos, -sectionGO.transform.forward);
					RaycastHit hitGate;
					if (section.mainCollider.Raycast(rayGate, out hitGate, 500) && (hitGate.normal == Vector3.up))
					{
						if (hitGate.point.y - sectionGO.transform.position.y < 0.1f)
						{
							GameObject gateTmp = Instantiate(energyGatePrefab) as GameObject;
							gateTmp.name = sectionCount + "_" + gateTmp.name + s;
							gateTmp.transform.position = new Vector3(hitGate.point.x, hitGate.point.y, hitGate.point.z);
							gateTmp.transform.forward = hitGate.normal;
							gateTmp.transform.parent = sectionGO.transform;
							
							found = true;
						}
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Tries to place 6 pickups, each with up to 6 placement attempts. The first pickup is a star;
	/// each later one is a coin 90% of the time and ammo otherwise. If all attempts for one pickup
	/// miss, that pickup is skipped, including the star.
	/// </summary>
	private void DrawPickups(Bounds bounds, Vector3 extents, CanyonSection section, GameObject sectionGO)
	{	
		// pickups
		for (int q = 0; q < 6; q++)
		{			
			bool found = false;
			for (int p = 0; !found && p < 6; p++)
			{
				float rndX = Random.Range(-extents.x, extents.x);
				float rndZ = Random.Range(-extents.z, extents.z);
				Vector3 pickupPos = bounds.center;
				pickupPos.x += rndX;
				pickupPos.y += 50;
				pickupPos.z += rndZ;
				
				Ray rayPick = new Ray(pickupPos, -sectionGO.transform.forward);
				RaycastHit hitPick;
				if (Physics.Raycast(rayPick, out hitPick, 500))
				{
					if (hitPick.point.y - sectionGO.transform.position.y < 0.1f)
					{
						GameObject pick;
						
						float rndP = Random.Range(0f, 1f);
						
						if (q == 0)
						{
							pick = Spawner2.Spawn(starPrefab, starPrefab.transform.position, starPrefab.transform.rotation); 
						}
						else
						{
							if (rndP < 0.9f)
							{
								pick = Spawner2.Spawn(coinPrefab, coinPrefab.transform.position, coinPrefab.transform.rotation);
							}
							else
							{
								pick = Spawner2.Spawn(ammoPrefab, ammoPrefab.transform.position, ammoPrefab.transform.rotation);
							}
						}
						
						// Spawned at the prefab's own position and rotation, then moved to the hit
						// point; it joins consumables so the section's removal returns it to
						// Spawner2.
						pick.transform.position = new Vector3(hitPick.point.x, hitPick.point.y, hitPick.point.z);
					
						found = true;
						
						section.consumables.Add(pick);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// After game over, the urn already in the bonus section becomes the single GAME_OVER target.
	/// Otherwise that urn is hidden and numBonusUrns + 1 urns are spawned in an inset area. For
	/// example a bonus of 12 gives 12 / 5 = 2, so 3 urns.
	/// </summary>
	private void DrawBonusUrns(GameObject sectionGO)
	{
		CanyonSection section = sectionGO.GetComponent<CanyonSection>();
		Bounds bounds = section.mainCollider.bounds;
		Vector3 extents = bounds.extents;

		UrnType type = UrnType.SMALL;
		int bonus = runner.GetBonus();
        int numBonusUrns = Mathf.FloorToInt(bonus / 5);
		switch (numBonusUrns)
		{
			case 1: type = UrnType.MEDIUM; break;
			case 2: type = UrnType.LARGE; break;
			case 3: type = UrnType.HUGE; break;
		}
		
		type = UrnType.LARGE;
		
		Urn urnObj = sectionGO.GetComponentInChildren<Urn>();
		
		if (isGameOver)
		{
			urnObj.SetType(UrnType.GAME_OVER);
			
			section.consumables.Add(urnObj.gameObject);
			
			Target target = urnObj;
			target.Init(runner, section);
			runner.AddTarget(target);
			section.AddTarget(target);
		}
		else
		{
			urnObj.gameObject.SetActive(false);
			
			for (int s = 0; s < (numBonusUrns + 1); s++)
			{
				bool found = false;
				for (int r = 0; !found && r < 6; r++)
				{
					// The inset keeps urns 15 units from the side edges and leaves more room at
					// the positive z end (42) than at the negative end (20).
					float rndX = Random.Range(-extents.x + 15, extents.x - 15);
					float rndZ = Random.Range(-extents.z + 20, extents.z - 42);
					Vector3 urnPos = bounds.center;
					urnPos.x += rndX;
					urnPos.y += 50;
					urnPos.z += rndZ;
					
					Ray rayUrn = new Ray(urnPos, -sectionGO.transform.forward);
					RaycastHit hitUrn;
					if (section.mainCollider.Raycast(rayUrn, out hitUrn, 500))
					{
						if (hitUrn.point.y - sectionGO.transform.position.y < 0.1f)
						{
							GameObject urnTmp = Spawner2.Spawn(urnPrefab, urnPrefab.transform.position, urnPrefab.transform.rotation);
							urnTmp.transform.position = new Vector3(hitUrn.point.x, hitUrn.point.y, hitUrn.point.z);
							
							urnTmp.GetComponent<Urn>().SetType(type);
							
							found = true;
							
							section.consumables.Add(urnTmp);
							
							// Each urn is a Target, registered with runner and section like an
							// enemy, so the runner can attack it and it is cleared when the
							// section is removed.
							Target target = urnTmp.GetComponentInChildren<Target>();
							target.Init(runner, section);
							runner.AddTarget(target);
							section.AddTarget(target);
						}
					}
				}
			}
		}
	}

	//this deletes the oldest section
	private IEnumerator RemoveSection()
	{
		// Removes the oldest section after the runner has moved past its far end toward negative
		// z, and returns early if the runner has not. The tilt hint appears on the first section
		// passed in a level until the hint is done. The count of sections passed goes up even if
		// the later check cancels the removal.
		if (runner.transform.position.z > activeSections[0].transform.position.z + activeSections[0].nextPosition.z)
		{
			yield break;
		}

		if (levelStageSectionsPassed == 0 && runner.hasDoneTiltHint == false)
		{
			Messenger<InGameMessageConfig>.postMessage(GameMessageType.OnShowMessage, new InGameMessageConfig()
				{
					message = "TILT TO MOVE!",
					col1 = new Color(1, 1, 1),
					col2 = new Color(0.8f, 0.8f, 0.8f)
				});
		}
		
		levelStageSectionsPassed++;

		// After 5 seconds the position is checked again before anything is removed.
		yield return new WaitForSeconds(5);
		

		if (runner.transform.position.z > activeSections[0].transform.position.z + activeSections[0].nextPosition.y)
		{
			yield break;
		}
		
		// Targets leave the runner and consumables go back to Spawner2 first; the next section
		// then becomes current, its z becomes the event marker, and the section after it is
		// activated.
		CanyonSection deadSection = activeSections[0];
		activeSections.RemoveAt(0);
		
		runner.RemoveTargets(deadSection.targets);
		
		foreach(GameObject obj in deadSection.consumables)
		{
			Spawner2.Destroy2(obj);
		}
		
		currentSection = activeSections[0];
		curZMarker = currentSection.transform.position.z;
		
		if (activeSections.Count > 1)
		{
			activeSections[1].Activate();
		}
		
		// The old section's GameObject is destroyed 5 seconds later, along with everything
		// parented to it, such as pools, mines and enemies.
		yield return new WaitForSeconds(5);
		
		Destroy(deadSection.gameObject);
	}
}
