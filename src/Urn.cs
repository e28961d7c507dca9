/*
 * Breakable urn in several sizes. When it dies, it requests loot through OnGenerateStuff and swaps
 * to a broken model. Calling SetType and then UpdateType picks the size: UpdateType rescales the
 * object and shifts the live mesh's texture coordinates. With isAutoDestruct set, each enable
 * starts a timer that kills the urn after 1 to 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Urn : Target
{
	public GameObject liveUrn;
	public GameObject deadUrn;
	public GameObject explosionPrefab;
	public GameObject coinPrefab;
	public bool isAutoDestruct = true;

	UrnType type;
	Mesh liveMesh;
	Vector2[] liveOrigUVs;

	void Start()
	{
		// Reading .mesh gives this object its own mesh copy. The cloned UVs keep the originals, so
		// UpdateType offsets from them instead of adding up, and Start must run before UpdateType.
		liveMesh = liveUrn.GetComponent<MeshFilter>().mesh;
		liveOrigUVs = (Vector2[])liveMesh.uv.Clone();
	}

	void OnEnable()
	{
		isDead = false;
		collider.enabled = true;
		liveUrn.SetActive(!isDead);
		deadUrn.SetActive(isDead);
		if (isAutoDestruct)
		{
			StartCoroutine(AutoDestruct());
		}
	}

	IEnumerator AutoDestruct()
	{
		yield return new WaitForSeconds(Random.Range(1f, 1.5f));
		TakeDamage(10000f);
	}

	public void SetType(UrnType type)
	{
		this.type = type;
	}

	public void UpdateType()
	{
		Vector2[] uvs = liveMesh.uv;
		float offsetX = 0f;
		float offsetY = 0f;
		switch (type)
		{
			case UrnType.SMALL:
				offsetX = 0f;
				offsetY = 0f;
				transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case UrnType.MEDIUM:
				offsetX = 0.5f;
				offsetY = 0f;
				transform.localScale = new Vector3(1f, 1f, 1f);
				break;
			case UrnType.LARGE:
				offsetX = 0f;
				offsetY = 0.5f;
				transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
				break;
			case UrnType.HUGE:
				offsetX = 0.5f;
				offsetY = 0.5f;
				transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
				break;
			// GAME_OVER uses the LARGE texture offset at triple scale.
			case UrnType.GAME_OVER:
				offsetX = 0f;
				offsetY = 0.5f;
				transform.localScale = new Vector3(3f, 3f, 3f);
				break;
		}

		// Each UV is its original plus the offset, so (0.2, 0.3) on HUGE becomes (0.7, 0.8).
		for (int i = 0; i < uvs.Length; i++)
		{
			Vector2 orig = liveOrigUVs[i];
			Vector2 uv = uvs[i];
			uv.x = orig.x + offsetX;
			uv.y = orig.y + offsetY;
			uvs[i] = uv;
		}
		liveMesh.uv = uvs;
	}

	protected override void OnDie()
	{
		base.OnDie();
		Explode();
	}

	protected override void Explode()
	{
		Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		collider.enabled = false;
		StartCoroutine(Detonate());
	}

	public IEnumerator Detonate()
	{
		int minRange = 0;
		int maxRange = 0;

		var items = new List<StuffGenerationItem>();
		var defItems = new List<StuffGenerationItem>();

		defItems.Add(new StuffGenerationItem { type = StuffGenerationItemType.HEALTH, weight = 1 });
		// No type is set, so this entry uses the enum's default value.
		defItems.Add(new StuffGenerationItem { weight = 5 });

		// Range(0, 100) returns 0 to 99, so a potionFreq of 30 passes on 30 of those values, and a
		// potion is added only once potions are unlocked.
		if (Random.Range(0, 100) < GameSettings.instance.definition.potionFreq && GameManager.GetInstance().ArePotionsUnlocked())
		{
			defItems.Add(new StuffGenerationItem { type = StuffGenerationItemType.POTION, weight = 1 });
		}

		switch (type)
		{
			case UrnType.SMALL:
				// The int maximum is excluded, so SMALL asks for 6 or 7 items.
				minRange = 6;
				maxRange = 8;
				defItems.Add(new StuffGenerationItem { type = StuffGenerationItemType.MULTIPLY, weight = 1 });
				break;
			case UrnType.MEDIUM:
				minRange = 10;
				maxRange = 12;
				defItems.Add(new StuffGenerationItem { type = StuffGenerationItemType.MULTIPLY, weight = 1 });
				break;
			case UrnType.LARGE:
				minRange = 14;
				maxRange = 16;
				defItems.Add(new StuffGenerationItem { type = StuffGenerationItemType.MULTIPLY, weight = 1 });
				break;
			case UrnType.HUGE:
				minRange = 20;
				maxRange = 22;
				defItems.Add(new StuffGenerationItem { type = StuffGenerationItemType.MULTIPLY, weight = 1 });
				break;
			case UrnType.GAME_OVER:
				// Only the weight-100 default entry remains, and both ranges stay 0, so the amount
				// is 0.
				defItems.Clear();
				defItems.Add(new StuffGenerationItem { weight = 100 });
				break;
		}

		yield return new WaitForSeconds(0.05f);

		Messenger<Vector3, StuffGenerator>.postMessage(GameMessageType.OnGenerateStuff, aimSpot.transform.position,
		new StuffGenerator { items = items, defItems = defItems, amount = Random.Range(minRange, maxRange), section = section });

		// The models swap only after the request is posted.
		liveUrn.SetActive(false);
		deadUrn.SetActive(true);
	}
}
