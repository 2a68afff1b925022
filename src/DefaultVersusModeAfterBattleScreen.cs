using UnityEngine;
using UnityEngine.UI;

public class DefaultVersusModeAfterBattleScreen : VersusModeAfterBattleScreen {
	public AudioClip onLoadSound;
	public AudioClip music;
	public AudioClip selectSound;
	public AudioClip cancelSound;
	public AudioClip moveCursorSound;
	public bool stopPreviousSoundEffectsOnLoad = false;
	public float delayBeforePlayingMusic = 0.1f;

	/// <summary>
	///   This function is called every fixed framerate frame.
	/// </summary>
	public override void DoFixedUpdate() {
		base.DoFixedUpdate();
		this.DefaultNavigationSystem(selectSound, moveCursorSound, new System.Action (GoToMainMenu), cancelSound);
	}

	/// <summary>
	///   Disables the stage selection button in story mode.
	/// </summary>
	void Start() {
		if (UFE.gameMode == GameMode.StoryMode) {
			GameObject.Find("Button_Stage_Selection_Screen").GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	///   Raises the show event.
	/// </summary>
	public override void OnShow() {
		base.OnShow();
		if (music != null) {
			UFE.DelayLocalAction (delegate {
				UFE.PlayMusic (music);
			}, delayBeforePlayingMusic);
		}
		// This runs at once while both clips wait delayBeforePlayingMusic, so old effects stop
		// before onLoadSound starts.
		if (stopPreviousSoundEffectsOnLoad) {
			UFE.StopSounds();
		}
		if(onLoadSound != null) {
			UFE.DelayLocalAction (delegate {
				UFE.PlaySound (onLoadSound);
			}, delayBeforePlayingMusic);
		}
	}

	/// <summary>
	///   Repeats the battle, spending the combat energy cost.
	/// </summary>
	public override void RepeatBattle()
	{
		// Deducts without checking the balance. Callers check first, or reach this through the
		// video reward.
		ResourcesManager.Energy -= EnergyChecker.combatCost;
		base.RepeatBattle();
	}

	/// <summary>
	///   Goes to the stage selection screen, spending the combat energy cost.
	/// </summary>
	public override void GoToStageSelectionScreen() {
		ResourcesManager.Energy -= EnergyChecker.combatCost;
		base.GoToStageSelectionScreen();
	}

	/// <summary>
	///   Raises the repeat battle click event.
	/// </summary>
	public void OnRepeatBattleClick() {		
		if (ResourcesManager.Energy >= EnergyChecker.combatCost) {
			RepeatBattle();
		} else {
			// Clear any handler left from an earlier click first, so repeated clicks keep one
			// subscription and the video reward runs the action, and charges its cost, only once.
			RemoveVideoCallbacks();
			EnergyChecker.OnVideoEnd += RepeatBattle;
			Singleton<EnergyChecker>.Instance.ShowEnergyPanel();
		}
	}

	/// <summary>
	///   Raises the reselect characters click event.
	/// </summary>
	public void OnCharacterSelectClick() {
		// Picking new fighters costs no energy, unlike a rematch or a change of arena.
		GoToCharacterSelectionScreen();
	}

	/// <summary>
	///   Raises the reselect stage click event.
	/// </summary>
	public void OnStageSelectClick() {
		if (ResourcesManager.Energy >= EnergyChecker.combatCost) {
			GoToStageSelectionScreen();
		} else {
			RemoveVideoCallbacks();
			EnergyChecker.OnVideoEnd += GoToStageSelectionScreen;
			Singleton<EnergyChecker>.Instance.ShowEnergyPanel();
		}
	}

	/// <summary>
	///   Removes the video callbacks.
	/// </summary>
	private void RemoveVideoCallbacks() {
		EnergyChecker.OnVideoEnd -= RepeatBattle;
		EnergyChecker.OnVideoEnd -= GoToCharacterSelectionScreen;
		EnergyChecker.OnVideoEnd -= GoToStageSelectionScreen;
	}

	/// <summary>
	///   This function is called when the MonoBehaviour will be destroyed.
	/// </summary>
	void OnDestroy() {
		Resources.UnloadUnusedAssets();
		// OnVideoEnd is reached through the type, so its handlers outlive this screen. Unsubscribe
		// so a later video end does not call into a destroyed screen.
		RemoveVideoCallbacks();
	}
}
