/*
 * Spawns every prefab listed in managers as this object wakes.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    [SerializeField]
    GameObject[] managers;

    void Awake () 
    {
        foreach (GameObject manager in managers) {
            Instantiate(manager);
        }
	}
}
