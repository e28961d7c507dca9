using UnityEngine;

/// <summary>
/// The gear menu's health, armour and damage bonuses; while an item is previewed, each is
/// followed by what it would become.
/// </summary>
public class StatsPanel : MonoBehaviour
{
	public tk2dTextMesh healthLabel;
	public tk2dTextMesh armourLabel;
	public tk2dTextMesh damageLabel;

	private void OnEnable()
	{
		Messenger<CharacterStats>.addListener(GameMessageType.OnUpdateStats, OnUpdateStats);
		OnUpdateStats(GameManager.GetInstance().characterStats);
	}

	private void OnDisable()
	{
		Messenger<CharacterStats>.removeListener(GameMessageType.OnUpdateStats, OnUpdateStats);
	}

	private void OnUpdateStats(CharacterStats stats)
	{
		SetLabel(healthLabel, stats.healthBonus, stats.prospectiveHealthBonus);
		SetLabel(armourLabel, stats.armourBonus, stats.prospectiveArmourBonus);
		SetLabel(damageLabel, stats.damageBonus, stats.prospectiveDamageBonus);
	}

	/// <summary>
	/// A prospective value of -1 means nothing is previewed.
	/// </summary>
	private void SetLabel(tk2dTextMesh label, float current, float prospective)
	{
		label.text = "+" + current + (prospective < 0 ? string.Empty : " > +" + prospective);
		label.Commit();
	}
}
