/*
 * A UI color swatch that, when clicked, writes its stored color onto the character item it was
 * given and raises the color event with both the color and the item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomizeColorButton : MonoBehaviour,IPointerClickHandler {

	private	Image	image;
	private	Color 	myColor;

	private CharacterItem myItem;
	private CharacterSex  mySex;
	private	CharacterType myType;

	void Awake() {
		image = GetComponent<Image>();
    }

	/// <summary>
	/// Awake must have run first, since it caches the Image component that displays the swatch
	/// color.
	/// </summary>
	public void SetColor(Color color) {
		myColor 	= color;
		image.color = myColor;
    }

	public	void SetItem(CharacterItem item) {
		myItem = item;
    }

	public	void SetSex(CharacterSex sex) {
		mySex = sex;
    }

	public	void SetType(CharacterType type) {
		myType = type;
    }

	#region IPointerClickHandler implementation

	/// <summary>
	/// SetItem and SetColor must have been called before a click, because this handler reads the
	/// stored item and color.
	/// </summary>
	public	void OnPointerClick(PointerEventData eventData) {
		//apply this button's color to the item and notify listeners
		myItem.Color = myColor;
		CharacterEvents.SetColor(myColor,myItem);

	}

	#endregion
}
