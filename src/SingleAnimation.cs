/*
 * ICharacterAnimation backed by one Animator, taken from the inspector or else from this object,
 * with each call passed straight through.
 */
using UnityEngine;

public class SingleAnimation : MonoBehaviour, ICharacterAnimation {
	[SerializeField]
	protected Animator anim;

	
	#region Monobehavior
	void Awake() {
		if(anim == null) {
			anim = GetComponent<Animator>();
		}
	}
	#endregion
	#region Animation controller
	public void SetBool(string name, bool value) {
		anim.SetBool(name, value);
	}
	public void SetFloat(string name, float value) {
		anim.SetFloat(name, value);
	}
	public void SetInteger(string name, int value) {
		anim.SetInteger(name, value);
	}
	#endregion
}
