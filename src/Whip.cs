/*
 * Ammo that destroys itself once the tagged Player's Dead flag is set or EndWhip is called.
 */
using UnityEngine;

public class Whip : Ammo {

    private Player player;

	void Start () {
        GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
        player = playerGO.GetComponent<Player>();
	}
	
	void Update () {
        if(player.Dead) {
            Destroy(gameObject);
        }
	}

    public void EndWhip()
    {
        Destroy(gameObject);
    }
}
