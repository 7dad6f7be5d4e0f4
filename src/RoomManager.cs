/*
 * Builds an endless horizontal run of rooms. Each new room is a random prefab placed one room
 * width to the right of the last, and rooms far enough behind the player are destroyed. A
 * coroutine restarts itself every half second: it reads the player's x position, adds or removes
 * rooms, and a frame later recentres and rescans the A* grid graph. Each new room is filled by
 * picking tagged spawn points inside it and parenting random prefabs (extras, NPCs, pickups) to
 * them, with counts that can scale with the player's level. Level-up events choose the set later
 * rooms are drawn from, and tutorial events start the loop and place single targets in the newest
 * room.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RoomManager : MonoBehaviour {
    
    [SerializeField]
    private LevelRooms[] levelRooms;
    [SerializeField]
    private List<GameObject> existingRooms;

    [SerializeField]
    private List<GameObject> availableNpcs;
    [SerializeField]
    private List<GameObject> availableExtras;
    [SerializeField]
    private List<GameObject> pickupPrefabs;
    [SerializeField]
    private GameObject movementTarget;

    [SerializeField]
    private Transform cacheParent;
    [SerializeField]
    private Transform activeParent;
    /// <summary>
    /// Rooms in play, in creation order, so the last entry is the newest room, which
    /// createTutorialTarget uses.
    /// </summary>
    private List<GameObject> activeRooms;
    private Transform player;
    /// <summary>
    /// Position of the most recently set-up room; getNextRoomPosition places the next room one
    /// roomWidth to its right.
    /// </summary>
    private Vector3 lastRoomPosition;
    /// <summary>
    /// Width of the latest room, measured when it is created and used both for spacing and for the
    /// add and remove distances in RoomUpdate.
    /// </summary>
    private float roomWidth;
    
    /// <summary>
    /// Chooses how many of a room's matching spawn points addRandomRoomElements fills.
    /// </summary>
    private enum ElementPlacement {
        Rand, // Any number of these possible
        All, // Use ALL of these
        ScaleUp, // More of these as player level increases
        ScaleDown // Less of these as player level increases
    }

    private Pathfinding.GridGraph graph;
    
    private int roomCount;

    private int currentLevel;
    private LevelRooms levelToUse;

	private void Awake () {

        if (existingRooms.Count > 0) {
            lastRoomPosition = existingRooms[existingRooms.Count - 1].transform.position;
            roomWidth = getRoomWidth(existingRooms[0]);
        }
        else {
            // With no pre-placed rooms, the chain starts at the origin with a 24-unit default
            // width.
            lastRoomPosition = Vector3.zero;
            roomWidth = 24.0f;
        }

        currentLevel = 1;
        // Picks the level-1 room set before any LevelUp event arrives, so addRoom has a set to
        // draw from.
        levelUp(1);

        // A copy, so removeRoom only edits this list and existingRooms stays as InitialRoomSetUp
        // expects to iterate it.
        activeRooms = new List<GameObject>(existingRooms);
	}

    void OnEnable() {
        // Game-live sets up the pre-placed rooms and then starts the loop; tutorial start runs the
        // loop directly and skips that setup.
        GameEvents.OnGameLive += onGameStart;
        GameEvents.OnLevelUp += levelUp;
        TutorialEvents.OnStartGame += startTutorial;
        TutorialEvents.OnCreateTarget += createTutorialTarget;
    }
    void OnDisable() {
        GameEvents.OnGameLive -= onGameStart;
        GameEvents.OnLevelUp -= levelUp;
        TutorialEvents.OnStartGame -= startTutorial;
        TutorialEvents.OnCreateTarget -= createTutorialTarget;
    }

	private void Start () {
        // RoomUpdate dereferences player and ScanPathfinding dereferences graph, so both must be
        // found before either coroutine runs.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        graph = AstarPath.active.astarData.gridGraph;
	}

    private void onGameStart() {
        StartCoroutine(InitialRoomSetUp());
    }

    private void startTutorial() {
        StartCoroutine(RoomUpdate());
    }

    /// <summary>
    /// Places one tutorial object at a random item spawn point of the newest room. For pickups and
    /// enemies the spawn point's tag is rewritten first, because addRandomElement passes the
    /// parent's tag to GetRandomPickup when the spawned object is tagged item.
    /// </summary>
    private void createTutorialTarget(TutorialTargetType type) {
        GameObject lastRoom = activeRooms[activeRooms.Count-1];
        List<GameObject> spawnpoints = null;
        Transform chosenSpawn = null;
        if (lastRoom != null) {
            spawnpoints = Utils.FindGameObjectsByTag(lastRoom.transform, "Item Spawnpoint");
            chosenSpawn = spawnpoints[Random.Range(0, spawnpoints.Count)].transform;
        }

        if (spawnpoints != null && chosenSpawn != null) {
            if (type == TutorialTargetType.Point) {
                // Parented to the spawn point, so it travels with the room and is destroyed along
                // with it.
                GameObject target = Instantiate(movementTarget, chosenSpawn.position, Quaternion.identity);
                target.transform.SetParent(chosenSpawn);
            }
            else if (type == TutorialTargetType.Ammo) {
                chosenSpawn.gameObject.tag = "Item Spawnpoint";
                addRandomElement(chosenSpawn, pickupPrefabs);
            }
            else if (type == TutorialTargetType.Item) {
                chosenSpawn.gameObject.tag = "New Equip Spawnpoint";
                addRandomElement(chosenSpawn, pickupPrefabs);
            } 
            else if (type == TutorialTargetType.Enemy) {
                chosenSpawn.gameObject.tag = "Patrol Waypoints";
                addRandomElement(chosenSpawn, availableNpcs);
            }
        }
    }

    IEnumerator InitialRoomSetUp() {
        // A short delay before the pre-placed rooms are populated and the room loop starts.
        yield return Utils.WaitForRealSeconds(0.1f);
        foreach (GameObject room in existingRooms) {
            setUpNewRoom(room);
        }
        StartCoroutine(RoomUpdate());
    }

    /// <summary>
    /// Example with roomWidth 24 and the player at x=50: rooms with x below 50-36=14 are removed;
    /// if the farthest room is at 48, the trigger is 48-12=36, and 50 &gt; 36 adds a room at 72 if
    /// the new room is also 24 wide.
    /// </summary>
    IEnumerator RoomUpdate() {

        float playerX = player.transform.position.x;
        float removeObjectsX = playerX - roomWidth * 1.5f;
        // Starting at -roomWidth/2 means that with no active rooms the add check becomes playerX >
        // -roomWidth, e.g. > -24.
        float farthestObjectX = -roomWidth/2.0f;
        List<GameObject> toRemove = new List<GameObject>();
        // Rooms to drop are collected first and removed after the loop, because removeRoom changes
        // activeRooms and a List can't change while it is enumerated.
        foreach (GameObject room in activeRooms) {
            float objX = room.transform.position.x;
            farthestObjectX = Mathf.Max(farthestObjectX, objX);
            if (objX < removeObjectsX) {
                toRemove.Add(room);
            }
        }
        foreach (GameObject remove in toRemove) {
            removeRoom(remove);
        }
        // At most one room is added per tick.
        if (playerX > farthestObjectX - roomWidth/2.0f) {
            addRoom();
            StartCoroutine(ScanPathfinding());
        }

        yield return new WaitForSeconds(0.5f);

        // Each tick starts a fresh coroutine instead of looping inside this one.
        StartCoroutine(RoomUpdate());
    }

    /// <summary>
    /// Waits one frame so the new room is in place before scanning. The graph centre moves to the
    /// centre of all active rooms only when that lies further right, then the whole graph is
    /// rescanned.
    /// </summary>
    private IEnumerator ScanPathfinding() {

        yield return null;

        Vector3 newCenter = Utils.GetCenter(activeRooms);
        if (newCenter.x > graph.center.x) {
            graph.center = newCenter;
        }
        AstarPath.active.Scan();
    }

    /// <summary>
    /// Falls back to a random set when none is tagged with this level, e.g. past the highest
    /// defined one. Only rooms added afterwards use the new set.
    /// </summary>
    private void levelUp(int level) {
        currentLevel = level;
        LevelRooms levelSet = null;
        foreach (LevelRooms level_it in levelRooms) {
            if (level_it.Level == currentLevel) {
                levelSet = level_it;
                break;
            }
        }
        if (levelSet == null) {
            levelSet = levelRooms[Random.Range(0, levelRooms.Length)];
        }

        levelToUse = levelSet;
    }


    private Vector3 addRoom() {
        // The width is read from the new room before it is positioned, so its gap from the last
        // room uses the new room's width rather than the previous one's.
        GameObject room = Instantiate(levelToUse.Rooms[Random.Range(0, levelToUse.Rooms.Length)]);
        room.transform.SetParent(activeParent);
        activeRooms.Add(room);
        roomWidth = getRoomWidth(room);
        room.transform.position = getNextRoomPosition();
        setUpNewRoom(room);
        return room.transform.position;
    }

    /// <summary>
    /// Records this room as the chain's end, so it has to run after the room is positioned. Extras
    /// are always placed; NPCs, item pickups and new equipment only outside the tutorial.
    /// </summary>
    private void setUpNewRoom(GameObject room) {
        roomCount++;
        lastRoomPosition = room.transform.position;
        room.GetComponent<Room>().Enable();
        addRandomRoomElements(room, "Extra Spawnpoint", availableExtras, ElementPlacement.Rand);
        if (!GameManager.InTutorial) {
            addRandomRoomElements(room, "Patrol Waypoints", availableNpcs, ElementPlacement.ScaleUp);
            addRandomRoomElements(room, "Item Spawnpoint", pickupPrefabs, ElementPlacement.ScaleDown);
            addRandomRoomElements(room, "New Equip Spawnpoint", pickupPrefabs, ElementPlacement.All);
        }
    }
    private void removeRoom(GameObject room) {
        activeRooms.Remove(room);
        Destroy(room);
    }    

    private GameObject createGameObject(GameObject prefab) {
        return GameObject.Instantiate(prefab);
    }

    /// <summary>
    /// The width comes from the collider on child Boundaries/Top. Without it, the main camera's
    /// visible width is used: 2 × orthographicSize × aspect, e.g. 2 × 6 × 16/9 ≈ 21.3.
    /// </summary>
    private float getRoomWidth(GameObject room) {
        Transform boundaries = room.transform.FindChild("Boundaries/Top");
        if (boundaries != null) {
            Collider2D boundCollider = boundaries.gameObject.GetComponent<Collider2D>();
            if (boundCollider != null) {
                return boundCollider.bounds.size.x;
            }
        }
        Camera cc = Camera.main;
        return 2.0f * cc.orthographicSize * cc.aspect;
    }

    private Vector3 getNextRoomPosition() {
        return new Vector3(lastRoomPosition.x + roomWidth, lastRoomPosition.y, lastRoomPosition.z);
    }

    /// <summary>
    /// Chooses toCreate distinct spawn points with the given tag and puts one random prefab from
    /// the pool on each. ScaleUp and ScaleDown pass Utils the stats level, a tunable setting that
    /// defaults to 15, 1, and the number of points.
    /// </summary>
    private void addRandomRoomElements(GameObject room, string tag, List<GameObject> pool, ElementPlacement placement = ElementPlacement.Rand) {
        if (pool.Count > 0) {
            List<GameObject> objects = Utils.FindGameObjectsByTag(room.transform, tag);
            
            if (objects.Count > 0) {
                int toCreate = 0;
                switch (placement) {
                    case ElementPlacement.Rand:
                        // The integer Random.Range excludes its upper bound, so with 3 points this
                        // yields 1, 2 or 3.
                        toCreate = Random.Range(0, objects.Count) + 1;
                        break;
                    case ElementPlacement.All:
                        toCreate = objects.Count;
                        break;
                    case ElementPlacement.ScaleUp:
                        // Enemy counts read their own setting key; other ScaleUp pools share
                        // scale_up_max.
                        if (tag == "Patrol Waypoints") {
                            toCreate = Utils.ScaleUp(StatsManager.instance.Level, StatsManager.GetSetting("scale_enemies_max", 15), 1, objects.Count);
                        }
                        else {
                            toCreate = Utils.ScaleUp(StatsManager.instance.Level, StatsManager.GetSetting("scale_up_max", 15), 1, objects.Count);
                        }
                        
                        break;
                    case ElementPlacement.ScaleDown:
                        toCreate = Utils.ScaleDown(StatsManager.instance.Level, StatsManager.GetSetting("scale_down_max", 15), 1, objects.Count);
                        break;
                }
                for (int i = 0; i < toCreate; i++) {
                    GameObject spawnPoint = objects[Random.Range(0, objects.Count)];

                    addRandomElement(spawnPoint.transform, pool);

                    // Each chosen point leaves the list, so no point gets two elements.
                    objects.Remove(spawnPoint);
                }
            }
        }
    }

    /// <summary>
    /// Spawns a random prefab from the pool at the parent and parents it there. An object tagged
    /// item gets a package chosen by the spawn point's tag, sent with the AddItem message; if the
    /// inventory offers none, the empty pickup is destroyed. An empty pool makes the indexing
    /// throw, which is caught and logged with the spawn tag.
    /// </summary>
    private void addRandomElement(Transform parent, List<GameObject> pool) {
        try {
            GameObject element = GameObject.Instantiate(pool[Random.Range(0, pool.Count)], parent.position, Quaternion.identity);
            element.transform.SetParent(parent);
            if (element.tag == "item") {
                ItemPackage pkg = InventoryManager.instance.GetRandomPickup(parent.gameObject.tag);
                if (pkg != null) {
                    element.BroadcastMessage("AddItem", pkg, SendMessageOptions.DontRequireReceiver);
                }
                else {
                    Destroy(element);
                }
            }
        }
        catch (System.ArgumentOutOfRangeException) {
            Debug.LogError("Argument out of range exception for " + parent.gameObject.tag);
        }
    }
}
