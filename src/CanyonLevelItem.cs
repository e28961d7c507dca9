using System;

/// <summary>
/// A level of a canyon: its stages, the game-over tips, and its lock. Ids start at 210.
/// </summary>
[Serializable]
public class CanyonLevelItem
{
	public int id;
	public bool isLocked;
	public CanyonStageItem[] stages;
	public Tip[] tips;

	/// <summary>
	/// The sections of all the stages; the game over shows progress against it.
	/// </summary>
	public int totSections
	{
		get
		{
			int n = 0;
			foreach (CanyonStageItem stage in stages)
			{
				n += stage.numSections;
			}
			return n;
		}
	}

	/// <summary>
	/// Replaces the tips and stages with those of a settings override.
	/// </summary>
	public void Populate(OverrideTipDef[] tips, OverrideCanyonStageDef[] stages)
	{
		this.tips = new Tip[tips.Length];
		for (int i = 0; i < tips.Length; i++)
		{
			this.tips[i] = new Tip();
			this.tips[i].Populate(tips[i]);
		}

		this.stages = new CanyonStageItem[stages.Length];
		for (int i = 0; i < stages.Length; i++)
		{
			this.stages[i] = new CanyonStageItem();
			this.stages[i].Populate(stages[i]);
		}
	}
}
