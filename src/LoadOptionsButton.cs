/*
 * One category button in the customize menu, set up from a CharacterCategory through SetType. It
 * tracks the character's sex from Body choices and colours itself. The loaded category is active,
 * a category that fits the current sex or is Shared is enabled, and any other is disabled.
 * Clicking an enabled category raises LoadOptions, which recolours every button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadOptionsButton : MonoBehaviour {
	[SerializeField] private Color disabledColor;
	[SerializeField] private Color activeColor;
	private Color enabledColor;
	private Button button;
	private Image icon;
	private Text name;
	private CharacterSex currentSex;
	private CharacterCategory category;

	void Awake() {
		icon = GetComponentInChildren<Image>();
		name = GetComponentInChildren<Text>();
		button = GetComponent<Button>();
		button.onClick.AddListener(clickOption);
		// The Image's starting colour becomes the enabled colour, so Awake must run before any
		// setColor.
		enabledColor = icon.color;
	}

	//* Event Listener
	void OnEnable() {
		CharacterEvents.OnChooseItem += itemChanged;
		CharacterEvents.OnLoadOptions += typeChanged;
	}

	void OnDisable() {
		CharacterEvents.OnChooseItem -= itemChanged;
		CharacterEvents.OnLoadOptions -= typeChanged;
	}

	public void SetType(CharacterCategory cat) {
		category = cat;
		if(name) {
			name.text = category.DisplayName;
		}
		currentSex = StatsManager.instance.CharacterBuild.GetDefaultSex();
		setIcon();
		// Modal-created buttons never have type None, so each starts enabled or disabled, not
		// active.
		setColor(CharacterType.None);
	}

	//* Update icon and color based on other character item events
	void itemChanged(CharacterItem item) {
		if(item.Type == CharacterType.Body) {
			currentSex = item.Sex;
			setIcon();
			setColor(item.Type);
		}
	}

	void typeChanged(CharacterType type) {
		setColor(type);
	}

	void setColor(CharacterType type) {
		if(category.Type == type) {
			icon.color = activeColor;
			if(name) {
				name.color = activeColor;
			}
		} else if(category.Sex == currentSex || category.Sex == CharacterSex.Shared) {
			icon.color = enabledColor;
			if(name) {
				name.color = enabledColor;
			}
		} else {
			icon.color = disabledColor;
			if(name) {
				name.color = disabledColor;
			}
		}
	}

	//* Unique Female Category Icons Here
	void setIcon() {
		if(category.Sex == CharacterSex.Shared && category.FemaleIcon != null) {
			// A Shared category with a female icon shows it for every sex except Male.
			icon.sprite = currentSex == CharacterSex.Male ? category.Icon : category.FemaleIcon;
		} else {
			icon.sprite = category.Icon;
		}
	}

	//* Clicking on the Category
	void clickOption() {
		// Disabled categories ignore clicks.
		if(category.Sex == currentSex || category.Sex == CharacterSex.Shared) {
			icon.color = activeColor;
			CharacterEvents.LoadOptions(category.Type);
		}
	}
}
