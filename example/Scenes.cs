using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	/// <summary>The game's scenes as Unity would load them: by name and build index.</summary>
	public static partial class Scenes {
		public static void Register() {
			EngineHost.RegisterScene("Brand", 0, Brand);
			EngineHost.RegisterScene("Office", 1, Office);
			EngineHost.RegisterScene("Loading", 2, Loading);
			EngineHost.RegisterScene("Store", 3, Store);
		}

		/// <summary>The brand splash: the icon's squares slide in, then the name fades in.</summary>
		static void Brand() {
			GameObject canvas = UI("Canvas", null, typeof(Canvas));
			var brand = canvas.AddComponent<BrandAnimation>();
			GameObject icon = UI("Icon", canvas.transform);
			for (int i = 0; i < 4; i++) {
				UI("Square" + i, icon.transform, typeof(Image)).GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 40, 0);
			}
			GameObject title = UI("Name", canvas.transform);
			for (int i = 0; i < 2; i++) {
				UI("Word" + i, title.transform, typeof(Image));
			}
			Set(brand, "iconParent", icon.GetComponent<RectTransform>());
			Set(brand, "nameParent", title.GetComponent<RectTransform>());
		}

		static void Loading() {
			UI("Canvas", null, typeof(Canvas));
		}

		/// <summary>The Loader with the manager prefabs, as every scene that runs the game has it.</summary>
		static void Managers() {
			GameObject gameManager = EngineHost.Prefab("GameManager", typeof(AudioSource), typeof(GameManager));
			gameManager.GetComponent<AudioSource>().clip = new AudioClip { name = "Music" };
			GameObject statsManager = EngineHost.Prefab("StatsManager", typeof(StatsManager));
			Set(statsManager.GetComponent<StatsManager>(), "gameDistanceBoard", "board_distance");
			Set(statsManager.GetComponent<StatsManager>(), "gameTakedownsBoard", "board_takedowns");
			var loader = Obj("Loader", null, typeof(Loader)).GetComponent<Loader>();
			Set(loader, "managers", new[] {
				gameManager,
				statsManager,
				EngineHost.Prefab("InventoryManager", typeof(InventoryManager)),
				EngineHost.Prefab("StoreManager", typeof(StoreManager)),
				EngineHost.Prefab("RecordingManager", typeof(RecordingManager)),
			});
			Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
			Obj("EventSystem", null, typeof(EventSystem));
		}

		/// <summary>The Office: the managers, the world the run goes through, and the Canvas with UIManager and
		/// its panels. Each part is built in its own file; objects are named after the field that holds them.</summary>
		static void Office() {
			Managers();
			GameObject canvas = UI("Canvas", null, typeof(Canvas), typeof(UIManager));
			Set(canvas.GetComponent<UIManager>(), "myCanvas", canvas.GetComponent<Canvas>());
			Set(canvas.GetComponent<UIManager>(), "myEventSystem", Object.FindObjectOfType<EventSystem>());
			OfficeWorld();
			OfficeRunScreens(canvas);
			OfficeSliders(canvas);
			OfficeStorePromo(canvas);
			OfficeEquip(canvas);
			OfficeCharacter(canvas);
			OfficeTutorial(canvas);
			OfficeAchievements(canvas);
		}

		static partial void OfficeWorld();
		static partial void OfficeRunScreens(GameObject canvas);
		static partial void OfficeSliders(GameObject canvas);
		static partial void OfficeStorePromo(GameObject canvas);
		static partial void OfficeEquip(GameObject canvas);
		static partial void OfficeCharacter(GameObject canvas);
		static partial void OfficeTutorial(GameObject canvas);
		static partial void OfficeAchievements(GameObject canvas);

		static void Store() {
			Managers();
			StoreScene();
		}
		static partial void StoreScene();
	}
}
