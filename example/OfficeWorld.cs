using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>The world a run goes through: the path graph, the player, the items' prefabs, and the RoomManager
		/// with two rooms in place, the level's rooms (data naming the room prefab) and the prefabs it places at the
		/// spawn points.</summary>
		static partial void OfficeWorld() {
			Obj("AstarPath", null, typeof(AstarPath));

			GameObject player = Obj("Player", null, typeof(MultipleAnimation), typeof(Player), typeof(PlayerMovement));
			player.tag = "Player";
			player.GetComponent<PlayerMovement>().speed = 6f;
			// One outfit layer per character type; its clips send their events to the buses on it: the death's, and
			// each item's sound and end (the drink's end, 2 seconds on, ends the coffee's boost).
			GameObject layer = EngineHost.Prefab("Layer", typeof(SpriteRenderer), typeof(Animator), typeof(ChangeAnimation), typeof(CharacterBus), typeof(WeaponBus));
			List<AnimationEvent> clips = layer.GetComponent<Animator>().events;
			clips.Add(new AnimationEvent { parameter = "Dead", functionName = "AfterDeath", delay = 1f });
			clips.Add(new AnimationEvent { parameter = "DoctorsNote", functionName = "AfterDoctorsNote", delay = 1f });
			foreach (var (clip, end, delay, type) in new[] { ("Fire", "EndFire", 0.3f, ItemType.Shoot), ("Drop", "EndFire", 0.3f, ItemType.Drop),
					("Whip", "EndWhip", 0.5f, ItemType.Shoot), ("Drink", "EndDrink", 2f, ItemType.Shoot) }) {
				clips.Add(new AnimationEvent { parameter = clip, functionName = "PlaySound", argument = type });
				clips.Add(new AnimationEvent { parameter = clip, functionName = end, delay = delay, argument = type });
			}
			Set(player.GetComponent<MultipleAnimation>(), "animatorPrefab", layer);

			// The items' prefabs, by the paths their data names: all tagged Weapon, so a co-worker they touch is down.
			GameObject shot = EngineHost.Prefab("RubberBand", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Shot));
			Set(shot.GetComponent<Shot>(), "speed", 12f);
			GameObject whip = EngineHost.Prefab("PowerCord", typeof(BoxCollider2D), typeof(Whip));
			whip.GetComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
			GameObject cake = EngineHost.Prefab("Cake", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Ammo));
			foreach (GameObject item in new[] { shot, whip, cake }) {
				item.tag = "Weapon";
				item.GetComponent<BoxCollider2D>().isTrigger = true;
				Resources.Register("Prefabs/" + item.name, item);
			}

			GameObject coWorker = EngineHost.Prefab("CoWorker", typeof(Animator), typeof(SingleAnimation), typeof(NPC), typeof(AI));
			coWorker.tag = "npc";
			Set(coWorker.GetComponent<SingleAnimation>(), "anim", coWorker.GetComponent<Animator>());
			GameObject pickup = EngineHost.Prefab("Pickup", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Pickup));
			pickup.tag = "item";
			pickup.GetComponent<BoxCollider2D>().isTrigger = true;

			Resources.Register("Rooms/Office", OfficeRoom());
			var rooms = Obj("RoomManager", null, typeof(RoomManager)).GetComponent<RoomManager>();
			Transform active = Obj("Rooms", null).transform;
			var existing = new List<GameObject>();
			for (int i = 0; i < 2; i++) {
				existing.Add(Object.Instantiate(Resources.Load<GameObject>("Rooms/Office"), new Vector3(24f * i, 0f, 0f), Quaternion.identity));
				existing[i].transform.SetParent(active);
			}
			Set(rooms, "levelRooms", new[] { Resources.Load<LevelRooms>("Levels/Office") });
			Set(rooms, "existingRooms", existing);
			Set(rooms, "availableNpcs", new List<GameObject> { coWorker });
			Set(rooms, "availableExtras", new List<GameObject> { EngineHost.Prefab("Plant", typeof(SpriteRenderer), typeof(Extras)) });
			Set(rooms, "pickupPrefabs", new List<GameObject> { pickup });
			Set(rooms, "activeParent", active);
		}

		/// <summary>An office room 24 wide: its signs, the top wall and the spawn points (a co-worker's with its two
		/// waypoints on the middle line).</summary>
		static GameObject OfficeRoom() {
			GameObject room = EngineHost.Prefab("Office", typeof(Room));
			Transform signs = Obj("Signs", room.transform).transform;
			Set(room.GetComponent<Room>(), "catchPhrases", new[] { UI("sign", signs, typeof(Text)).GetComponent<Text>(), UI("sign", signs, typeof(Text)).GetComponent<Text>() });
			Set(room.GetComponent<Room>(), "signScript", Resources.Load<TextAsset>("Scripts/Room Signs"));
			Point("Top", Obj("Boundaries", room.transform).transform, 0, 5, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(24f, 1f);

			Transform points = Obj("Spawnpoints", room.transform).transform;
			Point("Extra Spawnpoint", points, -9, 3);
			Point("Extra Spawnpoint", points, -3, -3);
			GameObject patrol = Point("Patrol Waypoints", points, 8, 0);
			Point("waypoint", patrol.transform, -2, 0);
			Point("waypoint", patrol.transform, 2, 0);
			Point("Item Spawnpoint", points, 0, -2);
			Point("Item Spawnpoint", points, 4, 2);
			Point("New Equip Spawnpoint", points, -6, -2);
			return room;
		}

		/// <summary>An object at a place in its parent, tagged with its name when that names a spawn point.</summary>
		static GameObject Point(string name, Transform parent, float x, float y, params System.Type[] components) {
			GameObject point = Obj(name, parent, components);
			point.transform.localPosition = new Vector3(x, y, 0f);
			if (name.EndsWith("Spawnpoint") || name == "Patrol Waypoints") point.tag = name;
			return point;
		}
	}
}
