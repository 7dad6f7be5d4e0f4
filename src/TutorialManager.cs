/*
 * Runs the step-by-step in-game tutorial. Start and next-step events move through a fixed step
 * list, and each step opens with an intro modal while time is paused. The next button then opens
 * that step's panel, or resumes time and starts a coroutine that watches progress. The watchers
 * restart themselves every frame while their step is current and call nextStep once the goal from
 * the step's TutorialTarget is met. Hit and miss results come in through OnTargetResult and update
 * targetHits and the HUD counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using GameAnalyticsSDK;

public class TutorialManager : MonoBehaviour {
	public static bool InTutorial = false;

	[SerializeField] private GameObject equipItemModal;
	[SerializeField] private GameObject characterPanel;
	[SerializeField] private GameObject rewardPanel;

	[SerializeField] private GameObject modalPanel;
	[SerializeField] private GameObject hudPanel;
	[SerializeField] private Text modalSpeechBubble;
	[SerializeField] private Text hudSpeechBubble;
	[SerializeField] private Button nextButton;
	[SerializeField] private Button restartButton;
	[SerializeField] private Image nextIcon;

	[SerializeField] private GameObject fireArrow;

	[SerializeField] private Sprite playIcon;

	[SerializeField] private GameObject targetParent;
	[SerializeField] private Image targetIcon;
	[SerializeField] private Text targetCount;

	private List<TutorialStep> steps;
	/// <summary>
	/// nextStep finds this value's position with IndexOf, which returns -1 for a value not in the
	/// list, so the first advance lands on index 0.
	/// </summary>
	private TutorialStep currentStep;
	private Dictionary<TutorialStep, TutorialScript> scripts;
	private Dictionary<TutorialStep, TutorialTarget> targets;
	private Transform player;
	private Transform target;
	private float movementTime;
	/// <summary>
	/// Reset to zero at every step start and compared with the target's Count by the watchers.
	/// </summary>
	private int targetHits;
	/// <summary>
	/// True while a created target awaits its result, so the watchers don't spawn another one every
	/// frame.
	/// </summary>
	private bool targetLive;

	/// <summary>
	/// The item whose ammo the Ammo and TakeDown steps measure. It comes from inventory adds during
	/// the tutorial, or from the equipped shoot item when the Item step is skipped.
	/// </summary>
	private PlayerItem addedItem;
	
	private Sprite forwardIcon;

	private void Awake() {
		steps = new List<TutorialStep> {
			TutorialStep.Reward,
			TutorialStep.Character,
			TutorialStep.Movement,
			TutorialStep.Item,
			TutorialStep.Equip,
			TutorialStep.Ammo,
			TutorialStep.TakeDown,
			TutorialStep.End
		};

		TutorialScript[] scriptResources = Resources.LoadAll<TutorialScript>("Tutorial/Scripts/");

		scripts = new Dictionary<TutorialStep, TutorialScript>();

		foreach(TutorialScript script in scriptResources) {
			// Dictionary.Add throws on a repeated key, so each step may have at most one script
			// asset, and the same holds for targets below.
			scripts.Add(script.Step, script);
		}

		TutorialTarget[] targetResources = Resources.LoadAll<TutorialTarget>("Tutorial/Targets/");

		targets = new Dictionary<TutorialStep, TutorialTarget>();

		foreach(TutorialTarget target in targetResources) {
			targets.Add(target.Step, target);
		}

		modalPanel.SetActive(false);
		hudPanel.SetActive(false);
		equipItemModal.SetActive(false);
		characterPanel.SetActive(false);
		rewardPanel.SetActive(false);

		fireArrow.SetActive(false);

		restartButton.gameObject.SetActive(false);
		forwardIcon = nextIcon.sprite;
		nextButton.onClick.AddListener(closeStepIntro);
		restartButton.onClick.AddListener(restartTutorial);
	}

	private void OnEnable() {
		// Start and next-step events share one handler, so starting the tutorial is just the first
		// advance.
		TutorialEvents.OnTutorialStart += nextStep;
		TutorialEvents.OnNextStep += nextStep;

		TutorialEvents.OnTargetResult += targetResult;
		InventoryEvents.OnAddItem += addTutorialItem;

		TutorialEvents.OnEnemyFire += enemyInFiringRange;
		GameEvents.OnFireWeapon += fireWeapon;
	}

	private void addTutorialItem(PlayerItem item) {
		// Items added outside the tutorial are ignored here.
		if(GameManager.InTutorial) {
			addedItem = item;
		}
	}

	private void OnDisable() {
		TutorialEvents.OnTutorialStart -= nextStep;
		TutorialEvents.OnNextStep -= nextStep;

		TutorialEvents.OnTargetResult -= targetResult;
		InventoryEvents.OnAddItem -= addTutorialItem;

		TutorialEvents.OnEnemyFire -= enemyInFiringRange;
		GameEvents.OnFireWeapon -= fireWeapon;
	}

	private void targetResult(bool hit) {
		// Logs an event name such as "Tutorial:Movement:hit".
		GameAnalytics.NewDesignEvent("Tutorial:" + currentStep.ToString() + ":" + (hit ? "hit" : "miss"));

		if(hit) {
			targetHits++;

			// For ammo targets the counter shows the goal minus the ammo the item holds, so a
			// Count of 5 with 2 rounds shows 3. Other targets show Count minus hits so far.
			if(targets.ContainsKey(currentStep) && targets[currentStep].Type == TutorialTargetType.Ammo) {
				targetCount.text = (targets[currentStep].Count - InventoryManager.instance.GetItemAmmo(addedItem)).ToString();
			} else if(targets.ContainsKey(currentStep)) {
				targetCount.text = (targets[currentStep].Count - targetHits).ToString();
			}
		}

		// Hit or miss, the target is spent, so the watcher creates a new one on its next frame.
		targetLive = false;
	}
	
	private void nextStep() {
		int nextInd = steps.IndexOf(currentStep);
		nextInd++;

		currentStep = steps[nextInd];

		// Reward is skipped when no reward has been earned. Item jumps straight to Ammo when a
		// shoot item is already equipped, and that item becomes the one whose ammo is counted.
		if(currentStep == TutorialStep.Reward && !StatsManager.instance.SaveData.RewardEarned()) {
			nextInd++;

			currentStep = steps[nextInd];
		} else if(currentStep == TutorialStep.Item && InventoryManager.instance.GetEquippedItem(ItemType.Shoot) != null) {
			currentStep = TutorialStep.Ammo;
			addedItem = InventoryManager.instance.GetEquippedItem(ItemType.Shoot);
		}

		GameAnalytics.NewDesignEvent("Tutorial:" + currentStep.ToString());

		stepStart();
	}

	private void prevStep() {
		int nextInd = steps.IndexOf(currentStep);
		nextInd--;

		currentStep = steps[nextInd];

		stepStart();
	}

	private void restartTutorial() {
		GameManager.instance.LoadLevel(Scene.Office);
	}

	/// <summary>
	/// Every step begins paused, with a zero hit count and no live target, before its intro
	/// appears.
	/// </summary>
	private void stepStart() {
		GameEvents.PauseTime(true);
		targetHits = 0;
		targetLive = false;

		showStepIntro();
	}
	
	private void showStepIntro() {
		modalPanel.SetActive(true);
		hudPanel.SetActive(false);
		equipItemModal.SetActive(false);
		characterPanel.SetActive(false);
		rewardPanel.SetActive(false);

		// Each step reached needs a script, because this lookup throws on a missing key.
		modalSpeechBubble.text = scripts[currentStep].Intro;

		// On the final step the restart button appears and the next button's icon changes to the
		// play icon.
		if(currentStep == TutorialStep.End) {
			restartButton.gameObject.SetActive(true);
			nextIcon.sprite = playIcon;
		}
	}
	
	/// <summary>
	/// Runs when the next button is pressed. Reward, Character and Equip only open a panel and
	/// leave time paused, while the in-game steps resume time and start their watcher.
	/// </summary>
	private void closeStepIntro() {
		modalPanel.SetActive(false);

		switch(currentStep) {
			case TutorialStep.Reward:
				rewardPanel.SetActive(true);
				break;

			case TutorialStep.Character:
				characterPanel.SetActive(true);
				break;

			case TutorialStep.Equip: 
				equipItemModal.SetActive(true);

				if(addedItem != null) {
					equipItemModal.BroadcastMessage("SetFoundItem", addedItem);
				}

				break;

			case TutorialStep.Movement:
				hudPanel.SetActive(true);

				// Only the Movement step raises StartGame, so gameplay begins with it.
				TutorialEvents.StartGame();
				GameEvents.PauseTime(false);

				StartCoroutine(WatchMovement());
				break;

			case TutorialStep.Item:
				GameEvents.PauseTime(false);
				hudPanel.SetActive(true);

				StartCoroutine(WatchItems());
				break;

			case TutorialStep.Ammo:
				GameEvents.PauseTime(false);
				hudPanel.SetActive(true);

				StartCoroutine(WatchAmmo());
				break;

			case TutorialStep.TakeDown:
				GameEvents.PauseTime(false);
				hudPanel.SetActive(true);

				StartCoroutine(WatchTakedowns());
				break;

			case TutorialStep.End:
				TutorialEvents.TutorialEnd();
				break;
		}

		// Shows the first in-game line when there is one. The movement watcher and
		// enemyInFiringRange switch to the second line.
		if(scripts.ContainsKey(currentStep) && scripts[currentStep].InGame.Length > 0) {
			hudSpeechBubble.text = scripts[currentStep].InGame[0];
		}

		// The goal counter appears only for steps that have a target.
		targetParent.SetActive(targets.ContainsKey(currentStep));

		if(targets.ContainsKey(currentStep)) {
			targetIcon.sprite = targets[currentStep].Icon;

			if(currentStep == TutorialStep.Ammo) {
				targetCount.text = (targets[currentStep].Count - InventoryManager.instance.GetItemAmmo(addedItem)).ToString();
			} else {
				targetCount.text = targets[currentStep].Count.ToString();
			}
		}
	}

	/// <summary>
	/// Advances after Count point hits, and otherwise keeps one point target alive. A touch that
	/// begins shows the second script line and resets movementTime, each later frame of the touch
	/// adds 0.05, and releasing the touch brings back the first line.
	/// </summary>
	private IEnumerator WatchMovement() {
		if(targetHits >= targets[currentStep].Count) {
			nextStep();
		} else if(!targetLive) {
			targetLive = true;

			TutorialEvents.CreateTarget(TutorialTargetType.Point);
		}

		if(Input.touchCount > 0) {
			switch(Input.GetTouch(0).phase) {
				case TouchPhase.Began:
					movementTime = 0;

					if(scripts[currentStep].InGame.Length >= 2) {
						hudSpeechBubble.text = scripts[currentStep].InGame[1];
					}
					break;

				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					if(scripts[currentStep].InGame.Length >= 2) {
						hudSpeechBubble.text = scripts[currentStep].InGame[0];
					}
					break;
				
				default:
					movementTime += 0.05f;
					break;
			}
		}

		yield return null;

		// Each pass waits one frame and then starts a fresh copy only while the step is unchanged,
		// so a step change ends the chain.
		if(currentStep == TutorialStep.Movement) {
			StartCoroutine(WatchMovement());
		}
	}

	private IEnumerator WatchItems() {
		// This step needs a single hit whatever the target's Count is.
		if(targetHits >= 1) {
			nextStep();
		} else if(!targetLive) {
			targetLive = true;

			TutorialEvents.CreateTarget(TutorialTargetType.Item);
		}

		yield return null;

		if(currentStep == TutorialStep.Item) {
			StartCoroutine(WatchItems());
		}
	}

	private IEnumerator WatchAmmo() {
		// Advances once the item holds at least Count rounds, so hits are not what counts here.
		if(InventoryManager.instance.GetItemAmmo(addedItem) >= targets[currentStep].Count) {
			nextStep();
		} else if(!targetLive) {
			targetLive = true;

			TutorialEvents.CreateTarget(TutorialTargetType.Ammo);
		}

		yield return null;

		if(currentStep == TutorialStep.Ammo) {
			StartCoroutine(WatchAmmo());
		}
	}

	private IEnumerator WatchTakedowns() {
		if(targetHits >= targets[currentStep].Count) {
			nextStep();
		} else if(InventoryManager.instance.GetItemAmmo(addedItem) == 0) {
			InventoryManager.instance.AddTutorialAmmo();
		} else if(!targetLive) {
			targetLive = true;

			TutorialEvents.CreateTarget(TutorialTargetType.Enemy);
		}

		yield return null;

		if(currentStep == TutorialStep.TakeDown) {
			StartCoroutine(WatchTakedowns());
		}
	}

	/// <summary>
	/// An enemy in range freezes time and shows the fire arrow until the player fires.
	/// </summary>
	private void enemyInFiringRange() {
		GameEvents.PauseTime(true);
		fireArrow.SetActive(true);

		if(scripts[currentStep].InGame.Length >= 2) {
			hudSpeechBubble.text = scripts[currentStep].InGame[1];
		}
	}

	/// <summary>
	/// Any weapon type fired during the tutorial hides the arrow and resumes time.
	/// </summary>
	private void fireWeapon(ItemType type) {
		if(GameManager.InTutorial) {
			fireArrow.SetActive(false);
			GameEvents.PauseTime(false);
		}
	}
}
