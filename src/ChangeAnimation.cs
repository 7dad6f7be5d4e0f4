/*
 * Renders one body or clothing layer of a character. The layer's CharacterType picks an item from
 * the saved build on Start, on SetType and whenever CharacterEvents.OnSave fires; a layer with no
 * item or no sprites is hidden. Each LateUpdate swaps the sprite the Animator chose for the item's
 * sprite with the same frame suffix, so one shared animation drives every outfit. BlinkSprite
 * alternates the material with invincibleMaterial until a deadline.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeAnimation : MonoBehaviour {
	[SerializeField]
	private CharacterType type;
	[SerializeField]
	private Material invincibleMaterial;

	private SpriteRenderer sr;
	private Material spriteMat;
	private CharacterItem item;

	#region Monobehavior
	void Awake() {
		sr = GetComponent<SpriteRenderer>(); 
		spriteMat = sr.material;
	}	
	void Start() {
		if(type != CharacterType.None) {
			saveBuild(StatsManager.instance.CharacterBuild.GetDefault());
		}
	}
	#endregion

	#region Blinking functions
	public void BlinkSprite(float duration) {
		StartCoroutine(Blink(Time.time + duration));
	}
	IEnumerator Blink(float until, float delay = 0.1f) {
		// With under half a second left and a delay above 0.9 s, the delay is halved; the default
		// of 0.1 s never meets this.
		if(until - Time.time < 0.5f && delay > 0.9f) {
			delay = delay /2;
		}
		sr.material = invincibleMaterial;
			yield return new WaitForSeconds(delay);
		sr.material = spriteMat;
			yield return new WaitForSeconds(delay);
		// Each cycle starts a fresh coroutine with the same deadline, so a cycle that begins just
		// before until still runs both of its delays.
		if(Time.time < until) {
			StartCoroutine(Blink(until, delay));
		}
	}
	#endregion

	#region CharacterEvents
	void OnEnable() {
		CharacterEvents.OnSave += saveBuild;
		CharacterEvents.OnSaveColor += saveColor;
	}
	void OnDisable() {
		CharacterEvents.OnSave -= saveBuild;
		CharacterEvents.OnSaveColor -= saveColor;
	}
	#endregion
	void LateUpdate () {
		if(sr.enabled && item != null && item.Sprites != null && item.Sprites.Length >0) {
			// The frame suffix is the last underscore-separated part of the animated sprite's
			// name. With item ID hat, a sprite named base_walk_3 gives 3 and the lookup name
			// hat_3. If no item sprite has that name, the animated sprite stays.
			string[] nameList = sr.sprite.name.Split(new string[] { "_" }, System.StringSplitOptions.RemoveEmptyEntries);
			string update = nameList[nameList.Length-1];
			string filename = item.ID+"_"+update;
			Sprite newSprite = System.Array.Find(item.Sprites, 
			                                     delegate(Sprite sprite) {
				return sprite.name == filename;
			});
			if(newSprite) {
				sr.sprite = newSprite;
			} 
		}
	}

	public void SetType(CharacterType type) {
		this.type = type;
		sr.sortingOrder = getSortingOrder();
		saveBuild(StatsManager.instance.CharacterBuild.GetDefault());
	}
	private void saveBuild(Dictionary<CharacterType,CharacterItem> build) {
		if(build.ContainsKey(type) &&
		   build[type].Sprites.Length > 0) {
			   		item = build[type];
					sr.enabled = true;
					sr.color = item.Color;
		} else {
			item = null;
			sr.enabled = false;
		}
	}
	private void saveColor(CharacterItem item, Color color) {
	}

	/// <summary>
	/// A higher sortingOrder draws on top, so hair (100) covers neck (65), which covers dress and
	/// bottom (50). Types not listed fall back to 1.
	/// </summary>
	private int getSortingOrder() {
		switch(type) {
			case CharacterType.Body:
				return 1;
			case CharacterType.Glasses:
				return 20;
			case CharacterType.Hair:
				return 100;
			case CharacterType.Feet:
				return 45;
			case CharacterType.Dress:
				return 50;
			case CharacterType.Bottom:
				return 50;
			case CharacterType.Top:
				return 45;
			case CharacterType.Neck:
				return 65;
		}
		return 1;
	}
}
