using UnityEngine;
 
public class CustomMaterialManager : MonoBehaviour {
 
	public Material[] mats;
	public Texture[] texturesLo;
	public Texture[] texturesHi;
	
	/// <summary>
	/// Editor-only actions; each assumes the texture arrays are at least as long as mats.
	/// </summary>
	[ContextMenu("Set All To Lo")]
	void PrepToLo () {
		for (int i = 0, max = this.mats.Length; i < max; i++)
		{
			this.mats[i].mainTexture = this.texturesLo[i];
		}
	}

	[ContextMenu("Set All To Hi")]
	void SetAllToHi () {
		for (int i = 0, max = this.mats.Length; i < max; i++)
		{
			this.mats[i].mainTexture = this.texturesHi[i];
		}
	}


	/// <summary>
	/// At quality level 0 the materials keep whatever texture they already have; only level 1
	/// (the wider screens) swaps in the high textures.
	/// </summary>
	void Start () {
		bool useHi = CustomQualityManager.GetLevel() >= 1;
		for (int i = 0, max = this.mats.Length; i < max; i++)
		{
			if (!useHi) {
				continue;
			}
			this.mats[i].mainTexture = this.texturesHi[i];
		}
	}
}
