using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>UIManager's character editor (avatar layers, category buttons, options and colours) and daily
		/// reward (the seven days and the reward shown), and the frame the player's outfit layers start on.</summary>
		static partial void OfficeCharacter(GameObject canvas) {
			var ui = canvas.GetComponent<UIManager>();
			GameObject panel = Panel(ui, "characterPanel", canvas, typeof(CharacterModal));
			var modal = panel.GetComponent<CharacterModal>();
			Set(modal, "avatarPartPrefab", EngineHost.Prefab("AvatarPart", typeof(Image), typeof(AvatarPart)));
			GameObject category = EngineHost.Prefab("LoadOptionsButton", typeof(Image), typeof(Button), typeof(LoadOptionsButton));
			UI("name", category.transform, typeof(Text));
			Set(category.GetComponent<LoadOptionsButton>(), "activeColor", Color.yellow);
			Set(category.GetComponent<LoadOptionsButton>(), "disabledColor", Color.gray);
			Set(modal, "typeLoadPrefab", category);
			Set(UI("OptionsGrid", panel.transform, typeof(OptionsGrid)).GetComponent<OptionsGrid>(), "itemPrefab", EngineHost.Prefab("CharacterItemDisplay", typeof(Image), typeof(CharacterItemDisplay)));
			Set(UI("CustomizeColor", panel.transform, typeof(CustomizeColor)).GetComponent<CustomizeColor>(), "colorPrefab", EngineHost.Prefab("CustomizeColorButton", typeof(Image), typeof(CustomizeColorButton)));

			GameObject reward = Panel(ui, "rewardPanel", canvas, typeof(DailyRewardModal));
			GameObject day = EngineHost.Prefab("DailyRewardItem", typeof(Image), typeof(DailyRewardItem));
			Set(day.GetComponent<DailyRewardItem>(), "background", day.GetComponent<Image>());
			Set(reward.GetComponent<DailyRewardModal>(), "rewardDayPrefab", day);
			UI("RewardDisplay", reward.transform, typeof(RewardDisplay));

			// The layers' clips show frames of the sprite strips; ChangeAnimation swaps each for the worn item's frame.
			GameObject layer = Get<GameObject>(GameObject.FindGameObjectWithTag("Player").GetComponent<MultipleAnimation>(), "animatorPrefab");
			layer.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Characters/Sprites/male_body")[0];
		}
	}
}
