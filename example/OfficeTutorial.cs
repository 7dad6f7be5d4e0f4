using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>UIManager's tutorial panel: TutorialManager with its intro modal (speech bubble, next button with
		/// its icon, restart button), the speech bubble, target display and fire arrow shown over the run's HUD; the
		/// movement target RoomManager places; and the repeat tutorial button on the settings grid.</summary>
		static partial void OfficeTutorial(GameObject canvas) {
			var ui = canvas.GetComponent<UIManager>();
			GameObject panel = Panel(ui, "tutorialPanel", canvas, typeof(TutorialManager));
			var tutorial = panel.GetComponent<TutorialManager>();
			// The steps open the screens UIManager holds; in the run's steps the run's HUD shows.
			foreach (string field in new[] { "equipItemModal", "characterPanel", "rewardPanel", "hudPanel" }) {
				Set(tutorial, field, Get<GameObject>(ui, field));
			}

			GameObject modal = UI("modalPanel", panel.transform);
			Set(tutorial, "modalPanel", modal);
			Set(tutorial, "modalSpeechBubble", UI("modalSpeechBubble", modal.transform, typeof(Text)).GetComponent<Text>());
			GameObject next = UI("nextButton", modal.transform, typeof(Image), typeof(Button));
			Set(tutorial, "nextButton", next.GetComponent<Button>());
			Image icon = UI("nextIcon", next.transform, typeof(Image)).GetComponent<Image>();
			icon.sprite = Resources.Load<Sprite>("Tutorial/Icons/next");
			Set(tutorial, "nextIcon", icon);
			Set(tutorial, "playIcon", Resources.Load<Sprite>("Tutorial/Icons/play"));
			Set(tutorial, "restartButton", UI("restartButton", modal.transform, typeof(Image), typeof(Button)).GetComponent<Button>());

			Set(tutorial, "hudSpeechBubble", UI("hudSpeechBubble", panel.transform, typeof(Text)).GetComponent<Text>());
			GameObject target = UI("targetParent", panel.transform);
			Set(tutorial, "targetParent", target);
			Set(tutorial, "targetIcon", UI("targetIcon", target.transform, typeof(Image)).GetComponent<Image>());
			Set(tutorial, "targetCount", UI("targetCount", target.transform, typeof(Text)).GetComponent<Text>());
			Set(tutorial, "fireArrow", UI("fireArrow", panel.transform, typeof(Image)));

			GameObject point = EngineHost.Prefab("MovementTarget", typeof(CircleCollider2D), typeof(MovementTarget));
			point.GetComponent<CircleCollider2D>().isTrigger = true;
			Set(Object.FindObjectOfType<RoomManager>(), "movementTarget", point);

			UI("RepeatTutorial", canvas.transform.Find("slidersPanel/displayPanel/Settings"), typeof(RepeatTutorial));
		}
	}
}
