/*
 * ScriptableObject asset that pairs a level number with its array of room objects.
 */
using UnityEngine;

public class LevelRooms : ScriptableObject {

    public int Level;

    public GameObject[] Rooms;
}
