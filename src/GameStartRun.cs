using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The run's prefabs: track sections and the bonus chamber, pickups, hazards, enemies and their
/// shots; and the canyon data. Placed things are turned so that their local z points up.
/// </summary>
public static partial class GameStart
{
	private const float SectionLength = 60f;

	private static void RegisterRunPrefabs()
	{
		foreach (string texture in new string[] { "Canyon1/Canyon1", "Canyon1/Canyon2", "Canyon2/Canyon1", "Canyon2/Canyon2" })
		{
			Resources.Add(texture, () => new Texture2D(256, 256));
		}
		Resources.Add("Section0", () => Section("Section0").gameObject);
		Resources.Add("Section1", delegate
		{
			CanyonSection section = Section("Section1");
			section.events.Add(new CanyonEvent() { type = CanyonEventType.CAMERA_UP, distanceMark = 10 });
			section.events.Add(new CanyonEvent() { type = CanyonEventType.CAMERA_RESET, distanceMark = 40 });
			return section.gameObject;
		});
		Resources.Add("BonusChamber", delegate
		{
			CanyonSection chamber = Section("BonusChamber");
			// The way in: a trigger on the root, which the section's own script hears.
			Box(chamber.gameObject, new Vector3(0, 2, 3), new Vector3(24, 2, 6)).isTrigger = true;
			GameObject gate = Solid(chamber.transform, "BonusGateLeave", "Untagged", new Vector3(0, SectionLength - 4, 3), new Vector3(24, 2, 6));
			gate.collider.isTrigger = true;
			Wire(Add<BonusGateLeave>(gate));
			Add<CrateGain>(Solid(chamber.transform, "CrateGain", "Collectable", new Vector3(0, 20, 0.5f), Vector3.one));
			Add<PotionGain>(Solid(chamber.transform, "PotionGain", "Collectable", new Vector3(0, 20, 0.5f), Vector3.one));
			NewUrn(Solid(chamber.transform, "WinUrn", "WinUrn", new Vector3(0, 45, 1), Vector3.one * 2)).isAutoDestruct = false;
			return chamber.gameObject;
		});

		Resources.Add("Explosion", delegate
		{
			DestroyThisTimed explosion = Add<DestroyThisTimed>(new GameObject("Explosion"));
			explosion.isCached = true;
			explosion.destroyTime = 1;
			return explosion.gameObject;
		});
		Pickup<Coin>("Coin", null);
		Pickup<HealthPickup>("Health", p => p.healthValue = 20);
		Pickup<GrenadePickup>("GrenadePickup", p => p.amount = 1);
		Pickup<GrenadePickup>("Ammo", p => p.amount = 1);
		Pickup<MultiplyPickup>("Multiply", null);
		Pickup<StarPickup>("Star", null);
		Pickup<PotionPickup>("Potion", null);
		Element<CharMessage>("CharMessage");

		Resources.Add("Mine", delegate
		{
			GameObject go = new GameObject("Mine");
			Add<AudioSource>(go);
			Mine mine = Script<Mine>(go);
			Add<MeshFilter>(mine.mineObj).mesh = new Mesh();
			GameObject proximity = Solid(mine.transform, "Proximity", "Untagged", Vector3.zero, new Vector3(6, 6, 4));
			proximity.collider.isTrigger = true;
			Add<MineProximityTrigger>(proximity).mine = mine;
			return go;
		});
		Resources.Add("EnergyGate", delegate
		{
			EnergyGate gate = Add<EnergyGate>(new GameObject("EnergyGate"));
			gate.material = new Material(new Shader());
			gate.startingCol = new Color(0.3f, 1, 0.6f, 1);
			return gate.gameObject;
		});
		Resources.Add("Urn", () => NewUrn(Solid(null, "Urn", "Untagged", Vector3.zero, Vector3.one * 2)).gameObject);
		Resources.Add("Obstacle", () => Add<CanyonObstacle>(Solid(null, "Obstacle", "Untagged", Vector3.zero, Vector3.one * 2)).gameObject);
		Resources.Add("Pool", () => Add<Pool>(Solid(null, "Pool", "Pool", Vector3.zero, new Vector3(4, 4, 0.2f))).gameObject);

		Resources.Add("PulsarBlue", delegate
		{
			ProjectilePulsarBlue shot = Shot<ProjectilePulsarBlue>("PulsarBlue", true);
			shot.speed = 40;
			return shot.gameObject;
		});
		Resources.Add("PulsarOrange", delegate
		{
			ProjectilePulsarOrange shot = Shot<ProjectilePulsarOrange>("PulsarOrange", true);
			typeof(ProjectilePulsarOrange).GetField("speed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shot, 25f);
			return shot.gameObject;
		});
		Resources.Add("Grenade", () => Shot<Grenade>("Grenade", false).gameObject);
		Resources.Add("Bullet", () => Add<SimpleBullet>(new GameObject("Bullet")).gameObject);
		Resources.Add("Artillery", delegate
		{
			Artillery artillery = Enemy<Artillery>("Artillery", "projectile");
			artillery.projectile = (GameObject)Resources.Load("PulsarBlue");
			Mount(artillery.turntable, artillery.transform, 1.5f);
			Mount(artillery.prePulsar.transform, artillery.turntable, 2);
			return artillery.gameObject;
		});
		Resources.Add("Swampy", delegate
		{
			Swampy swampy = Enemy<Swampy>("Swampy", "projectile");
			swampy.projectile = (GameObject)Resources.Load("PulsarOrange");
			Mount(swampy.mainBody, swampy.transform, 1.5f);
			Mount(swampy.prePulsar.transform, swampy.mainBody, 2);
			return swampy.gameObject;
		});
		Resources.Add("Grunt", delegate
		{
			GruntBattlement grunt = Enemy<GruntBattlement>("Grunt");
			grunt.grenadePrefab = (GameObject)Resources.Load("Grenade");
			grunt.bulletPrefab = (GameObject)Resources.Load("Bullet");
			Add<Animation>(grunt.mainGrenadeBody);
			Mount(grunt.mainGrenadeBody.transform, grunt.transform, 1.5f);
			Mount(grunt.grenadeStartLoc, grunt.mainGrenadeBody.transform, 1.5f);
			return grunt.gameObject;
		});
	}

	/// <summary>
	/// A length of track along local y: a floor whose top is level with the origin, walls, a box far
	/// below that catches a fall, and two coin rows. The floor stops short of both ends, so that the
	/// runner never stands on two sections at once, and an untagged seam bridges the gap to the next.
	/// </summary>
	private static CanyonSection Section(string name)
	{
		GameObject go = new GameObject(name);
		go.tag = "CanyonSection";
		CanyonSection section = Add<CanyonSection>(go);
		section.mainCollider = Box(go, new Vector3(0, SectionLength / 2, -1), new Vector3(24, SectionLength - 1.2f, 2));
		Solid(go.transform, "Seam", "Untagged", new Vector3(0, SectionLength, -1), new Vector3(24, 1.2f, 2));
		section.nextPosition = new Vector3(0, -SectionLength, 0);
		section.canyonMeshes = new MeshRenderer[] { Add<MeshRenderer>(Child(go.transform, "Mesh")) };
		Solid(go.transform, "WallLeft", "CanyonWall", new Vector3(-15, SectionLength / 2, 3), new Vector3(10, SectionLength + 10, 8));
		Solid(go.transform, "WallRight", "CanyonWall", new Vector3(15, SectionLength / 2, 3), new Vector3(10, SectionLength + 10, 8));
		Solid(go.transform, "Fall", "InfiniteFall", new Vector3(0, SectionLength / 2, -40), new Vector3(200, SectionLength, 2));
		// CanyonManager lays a row out from 20 units below each spot on every axis: these spots
		// put the rows on the floor, 10 and 15 units in.
		for (int i = 0; i < 2; i++)
		{
			CoinPresetLocation spot = Add<CoinPresetLocation>(Child(go.transform, "Coins" + i));
			spot.transform.localPosition = new Vector3(20 - 6 * i, -10 + 5 * i, 20.5f);
			spot.possibleTypes = new List<CoinPresetType>() { i == 0 ? CoinPresetType.LINE : CoinPresetType.DIAGONAL_LEFT };
			section.coinLocations.Add(spot);
		}
		return section;
	}

	private static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.center = center;
		box.size = size;
		return box;
	}

	/// <summary>
	/// A tagged box at a spot in its parent (a prefab's root when the parent is null).
	/// </summary>
	private static GameObject Solid(Transform parent, string name, string tag, Vector3 position, Vector3 size)
	{
		GameObject go = Child(parent, name);
		go.tag = tag;
		go.transform.localPosition = position;
		Box(go, Vector3.zero, size);
		return go;
	}

	/// <summary>
	/// A run script, wired, with the shared explosion where it has one; a target's section is set
	/// when it is placed.
	/// </summary>
	private static T Script<T>(GameObject go, params string[] skip) where T : Component
	{
		T script = Add<T>(go);
		FieldInfo explosion = typeof(T).GetField("explosionPrefab");
		if (explosion != null)
		{
			explosion.SetValue(script, Resources.Load("Explosion"));
		}
		return Wire(script, new List<string>(skip) { "section" }.ToArray());
	}

	private static void Mount(Transform part, Transform parent, float up)
	{
		part.parent = parent;
		part.localPosition = new Vector3(0, 0, up);
	}

	/// <summary>
	/// A pickup: the runner collects it by running into its box; it falls only when thrown out.
	/// </summary>
	private static void Pickup<T>(string name, Action<T> setUp) where T : Collectable
	{
		Resources.Add(name, delegate
		{
			GameObject go = Solid(null, name, "Collectable", Vector3.zero, Vector3.one);
			Add<Rigidbody>(go).useGravity = false;
			T pickup = Script<T>(go);
			if (setUp != null)
			{
				setUp(pickup);
			}
			return go;
		});
	}

	/// <summary>
	/// A shot: one that moves itself is a kinematic trigger; a thrown one is a plain body.
	/// </summary>
	private static T Shot<T>(string name, bool selfMoving) where T : Component
	{
		GameObject go = Solid(null, name, "Untagged", Vector3.zero, Vector3.one * 0.4f);
		go.collider.isTrigger = selfMoving;
		Add<Rigidbody>(go).isKinematic = selfMoving;
		return Script<T>(go);
	}

	/// <summary>
	/// An enemy: a CanyonItem with its target script, on a box that its aiming parts and shots
	/// start clear of.
	/// </summary>
	private static T Enemy<T>(string name, params string[] skip) where T : Target
	{
		GameObject go = Solid(null, name, "Untagged", Vector3.zero, Vector3.one * 2);
		Add<CanyonItem>(go);
		Add<AudioSource>(go);
		return Script<T>(go, skip);
	}

	private static Urn NewUrn(GameObject go)
	{
		Urn urn = Script<Urn>(go);
		Add<MeshFilter>(urn.liveUrn).mesh = new Mesh();
		return urn;
	}

	/// <summary>
	/// The canyons: the first open with levels 210-212, the second bought with coins and holding
	/// the last level, whose one short stage leads to the winning urn. Only level 210 starts open.
	/// </summary>
	private static CanyonTypeItem[] CanyonTypes()
	{
		return new CanyonTypeItem[]
		{
			new CanyonTypeItem()
			{
				id = 300,
				name = "Dust Canyon",
				description = "Where every run starts",
				folder = "Canyon1",
				costs = new ItemCost[] { new ItemCost() { type = ItemCostType.COINS, val = 0 } },
				levels = new CanyonLevelItem[]
				{
					Level(210, new CanyonStageItem[] { Stage(3, 0, 1, 0) }, "Tilt to steer round the rocks", "Swipe up to jump"),
					Level(211, new CanyonStageItem[] { Stage(3, 1, 1, 0, 1), Stage(4, 1, 1.2f, 0, 1) }, "Stars fill the bonus meter"),
					Level(212, new CanyonStageItem[] { Stage(4, 1, 1.5f, 0, 1), Stage(4, 2, 2, 0, 1) }, "Potions bring you back", "Shoot the turrets before they shoot you")
				}
			},
			new CanyonTypeItem()
			{
				id = 301,
				name = "Ice Canyon",
				description = "The last stretch",
				folder = "Canyon2",
				orderWeight = 1,
				isLocked = true,
				unlockLevel = 213,
				costs = new ItemCost[] { new ItemCost() { type = ItemCostType.COINS, val = 1000 } },
				// The last level is the final one: its single section ends the map while the runner
				// is still short of its bonus chamber, whose urn is then the winning one.
				levels = new CanyonLevelItem[]
				{
					Level(213, new CanyonStageItem[] { Stage(3, 1, 1, 0, 1), Stage(4, 1, 1.2f, 0, 1) }, "Stars fill the bonus meter"),
					Level(214, new CanyonStageItem[] { Stage(4, 1, 1.5f, 0, 1), Stage(4, 2, 2, 0, 1) }, "Shoot the turrets before they shoot you"),
					Level(215, new CanyonStageItem[] { Stage(1, 2, 2, 0, 1) }, "Break the great urn to win")
				}
			}
		};
	}

	private static CanyonLevelItem Level(int id, CanyonStageItem[] stages, params string[] tips)
	{
		return new CanyonLevelItem() { id = id, isLocked = id > 210, stages = stages, tips = Array.ConvertAll(tips, tip => new Tip() { content = tip, priority = 1 }) };
	}

	/// <summary>
	/// A stage whose enemies and hazards go from count to count + 1 over its sections. CanyonManager's
	/// weighted pick takes the first section for rolls up to its weight, so weights 1 and 3 share
	/// the rolls evenly between sections 0 and 1.
	/// </summary>
	private static CanyonStageItem Stage(int numSections, float count, float strength, params int[] sectionIds)
	{
		return new CanyonStageItem()
		{
			numSections = numSections,
			possibleSections = Array.ConvertAll(sectionIds, id => new CanyonSectionItem() { id = id, weight = 1 + 2 * id }),
			fNumEnemiesStart = count,
			fNumEnemiesEnd = count + 1,
			fEnemyStrengthStart = strength,
			fEnemyStrengthEnd = strength + 0.5f,
			fEnemyFireRate = 2,
			fEnemyBurstChance = 0.25f,
			fEnemyBurstAmount = 3,
			fObstaclesStart = count,
			fObstaclesEnd = count + 1,
			fNumMinesStart = count,
			fNumMinesEnd = count + 1,
			fNumPoolsStart = count,
			fNumPoolsEnd = count + 1
		};
	}
}
