/*
 * Keeps a sprite drawn either in front of or behind the Player by comparing their heights every
 * 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class Extras : MonoBehaviour {
    //make these sit in front of player when closer to the camera/bottom of screen

    SpriteRenderer sprite;

    

    Transform player;

    void OnEnable()
    {
        if(sprite == null) {
            sprite = GetComponentInChildren<SpriteRenderer>();
        }
        player = GameObject.FindGameObjectWithTag("Player").transform;

        StartCoroutine(UpdateSortOrder());
    }

    IEnumerator UpdateSortOrder()
    {
        // With the player at y 2 and this object at y 1, the order becomes 10, drawing the sprite
        // over lower-ordered sprites; otherwise it gets -10.
        if(player.transform.position.y > transform.position.y) {
            setSpriteSortOrder(10);
        }
        else {
            setSpriteSortOrder(-10);
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(UpdateSortOrder());
    }

    void setSpriteSortOrder(int order)
    {
        sprite.sortingOrder = order;
    }
}
