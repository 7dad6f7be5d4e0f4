/*
 * Builds a layered character. On Start it spawns one animatorPrefab child for each CharacterType
 * except None, tells each child its type through BroadcastMessage SetType, and collects their
 * Animators. Every Set call is then forwarded to all of them, so the layers stay on the same
 * animation frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultipleAnimation : MonoBehaviour, ICharacterAnimation {
	[SerializeField]
	private GameObject animatorPrefab;
	[SerializeField]
	private List<Animator> animators;

	private Player player;

	#region Monobehavior
	void Awake() {
		player = GetComponentInParent<Player>();
	}
	void Start () {
		foreach(CharacterType c in System.Enum.GetValues(typeof(CharacterType))) {
			if(c!= CharacterType.None) {
				GameObject newCharacter = Instantiate(animatorPrefab);
				newCharacter.transform.SetParent(this.gameObject.transform);
				newCharacter.transform.localPosition = Vector3.zero;
				newCharacter.BroadcastMessage("SetType", c);
				// Appends to the serialized list, so any animators assigned in the inspector are
				// driven as well.
				animators.Add(newCharacter.GetComponent<Animator>());
			}
		}
	}
	#endregion
	#region Animation Controller 
	public void SetBool(string name, bool value) {
		foreach(Animator animator in animators) {
			animator.SetBool(name, value);
		}
	}
	public void SetFloat(string name, float value) {
		foreach(Animator animator in animators) {
			animator.SetFloat(name, value);
		}
	}
	public void SetInteger(string name, int value) {
		foreach(Animator animator in animators) {
			animator.SetInteger(name, value);
		}
	}
	#endregion
}
