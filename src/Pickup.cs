/*
 * A world pickup that shows an ItemPackage's sprite after AddItem, hands the package to
 * InventoryEvents when the Player touches it, and then clears the sprite. In the tutorial it also
 * highlights itself and reports a single tutorial result. The result is true if the item is
 * collected, or false if the player's x passes it first; the shared hit flag keeps only the first.
 */
using UnityEngine;
using System.Collections;

public class Pickup : MonoBehaviour
{
	[HideInInspector]
	public ItemPackage Package;
	[SerializeField]
	private GameObject highlightPrefab;

	private SpriteRenderer sprite;
    private GameObject highlight;
	private Transform player;
	private bool hit;

	private void Awake() {
		sprite = GetComponent<SpriteRenderer>();
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		if(p) {
			player = p.transform;
		}
	}
    public void AddItem(ItemPackage package) {
        Package = package;
        enable();
    }
    public void OnTriggerEnter2D(Collider2D col) {
        if(col.gameObject.tag == "Player")        
        {
			InventoryEvents.PickupPackage(Package);
			if(GameManager.InTutorial && !hit) {
				TutorialEvents.TargetResult(true);
				hit = true;
				disable();
			} else {
				disable();
			}
        }
    }
    private void disable() {
		sprite.sprite = null;
		HideHighlight();
    }
	private void enable() {
		sprite.sprite = Package.sprite;
		if(GameManager.InTutorial) {
			ShowHighlight();
			StartCoroutine(WatchPlayer());
		}
	}
    public void ShowHighlight() {
        if(!highlight) {
            // The highlight is created once, on first use, and reused afterwards.
            highlight = Instantiate(highlightPrefab);
            highlight.transform.SetParent(transform);
            highlight.transform.localPosition = new Vector3(0,0,0);
        }
        highlight.SetActive(true);
    }
    public void HideHighlight() {
        if(highlight) {
            highlight.SetActive(false);
        }
    }
	IEnumerator WatchPlayer() {
		// Rechecks every 0.1 s by starting a fresh coroutine whenever this check does not report.
		yield return new WaitForSeconds(.1f);
		if(player.position.x > transform.position.x && !hit) {
			hit = true;
			TutorialEvents.TargetResult(false);
			HideHighlight();
		} else {
			StartCoroutine(WatchPlayer());
		}
	}
}
