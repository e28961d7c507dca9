/// <summary>
/// The messages sent through Messenger; each is tied to one handler signature.
/// </summary>
public enum GameMessageType
{
	OnActivateBackpack,
	OnChangeTerrain,
	OnCloseCurrencyEarned,
	OnCreateBonuses,
	OnDoChangeTerrain,
	OnEnterBonus,
	OnEquipItem,
	OnExitBonus,
	OnGainShield,
	OnGenerateStuff,
	OnHideMessage,
	OnOpenCurrencyEarned,
	OnPlayerDamage,
	OnPlayerForce,
	OnPlayerGainAmmo,
	OnPlayerGainBonus,
	OnPlayerGainCoin,
	OnPlayerGainCrate,
	OnPlayerGainHealth,
	OnPlayerGainMultiplier,
	OnPlayerGainPotion,
	OnPlayerUnlockPotion,
	OnProspectiveEquipItem,
	OnPurchaseItem,
	OnResumeResurrect,
	OnResurrect,
	OnShowMessage,
	OnShowTutorial1,
	OnShowTutorial1b,
	OnShowTutorial2,
	OnStartRunning,
	OnUpdateStats,
	OnUpgradeItem
}
