/// <summary>
/// The tunable part of the settings: numbers, store pack sizes, feature flags, texts and the
/// Override* records. The whole settings object stays in data for the lists read by name, such as
/// "tracking" and "alerts".
/// </summary>
public class GameSettingsDefinition : IJSONEntity
{
	/// <summary>
	/// This is the same object passed to PopulateFromJSON. It therefore belongs to this definition,
	/// either the shipped file or one download.
	/// </summary>
	public JSONWrapper data;

	/// <summary>
	/// Counts and levels are held as floats.
	/// </summary>
	public float startCoins;
	public float startPotions;
	public float unlockStartPotions;
	public float potionUnlockLevel;
	public float potionFreq;
	public float tokensPerMultiplier;

	public float storeCoins1;
	public float storeCoins2;
	public float storeCoins3;
	public float storeCoins4;
	public float storePotions1;
	public float storePotions2;

	/// <summary>
	/// Feature switches.
	/// </summary>
	public bool freeCoinsEnabled;
	public bool freePotionsEnabled;
	public bool rawplotEnabled;
	public bool tapJoyEnabled;
	public bool vungleEnabled;
	public bool videoGameOver;
	public bool videoUpgrades;
	public bool usePurchaseValidationExternal;
	public bool usePurchaseValidationLocalDuplication;

	/// <summary>
	/// Texts shown to the player, plus the names of the email code and video types.
	/// </summary>
	public string freeCoinsButtonText;
	public string freePotionsButtonText;
	public string emailSubscribeBody;
	public string emailCodeType;
	public string emailCodePayload;
	public string flurryVideoType;
	public string vungleVideoType;

	/// <summary>
	/// Priority of each video provider by name; the highest plays first.
	/// </summary>
	public JSONWrapper videoProviderPriorities;

	public OverrideCanyonLevelDef[] overrideCanyonLevelDefItems;
	public OverrideHandItem[] overrideHandItems;
	public OverrideArmourItem[] overrideArmourItems;

	/// <summary>
	/// GameSettings calls this for the shipped file and, for each download, on a new definition. It
	/// makes that definition current only after this returns. So readers of GameSettings.definition
	/// never see one that is half filled.
	/// </summary>
	public void PopulateFromJSON(JSONWrapper json)
	{
		// Stored first, so the whole object is still kept even if a typed read below throws.
		data = json;
		// Each value is written through ref straight into its field.
		json.Get("startCoins", ref startCoins);
		json.Get("startPotions", ref startPotions);
		json.Get("unlockStartPotions", ref unlockStartPotions);
		json.Get("potionUnlockLevel", ref potionUnlockLevel);
		json.Get("potionFreq", ref potionFreq);
		json.Get("tokensPerMultiplier", ref tokensPerMultiplier);
		json.Get("storeCoins1", ref storeCoins1);
		json.Get("storeCoins2", ref storeCoins2);
		json.Get("storeCoins3", ref storeCoins3);
		json.Get("storeCoins4", ref storeCoins4);
		json.Get("storePotions1", ref storePotions1);
		json.Get("storePotions2", ref storePotions2);
		json.Get("freeCoinsEnabled", ref freeCoinsEnabled);
		json.Get("freePotionsEnabled", ref freePotionsEnabled);
		json.Get("rawplotEnabled", ref rawplotEnabled);
		json.Get("tapJoyEnabled", ref tapJoyEnabled);
		json.Get("vungleEnabled", ref vungleEnabled);
		json.Get("videoGameOver", ref videoGameOver);
		json.Get("videoUpgrades", ref videoUpgrades);
		json.Get("usePurchaseValidationExternal", ref usePurchaseValidationExternal);
		json.Get("usePurchaseValidationLocalDuplication", ref usePurchaseValidationLocalDuplication);
		json.Get("freeCoinsButtonText", ref freeCoinsButtonText);
		json.Get("freePotionsButtonText", ref freePotionsButtonText);
		json.Get("emailSubscribeBody", ref emailSubscribeBody);
		json.Get("emailCodeType", ref emailCodeType);
		json.Get("emailCodePayload", ref emailCodePayload);
		json.Get("flurryVideoType", ref flurryVideoType);
		json.Get("vungleVideoType", ref vungleVideoType);
		json.Get("videoProviderPriorities", ref videoProviderPriorities);
		// The typed Get returns an object. The as-cast turns a result that is not an array of the
		// expected record type into null rather than throwing.
		overrideCanyonLevelDefItems = json.Get("overrideCanyonLevelDefItems", typeof(OverrideCanyonLevelDef)) as OverrideCanyonLevelDef[];
		overrideHandItems = json.Get("overrideHandItems", typeof(OverrideHandItem)) as OverrideHandItem[];
		overrideArmourItems = json.Get("overrideArmourItems", typeof(OverrideArmourItem)) as OverrideArmourItem[];
	}
}
