using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DefaultVersusModeScreen : VersusModeScreen {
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
	///   Raises the show event.
	/// </summary>
	public override void OnShow() {
		base.OnShow();
		// Highlight the first selectable so keyboard or gamepad navigation has a starting point
		// when the screen opens.
		this.HighlightOption( this.FindFirstSelectable(), null );
		if (music != null) {
			UFE.DelayLocalAction (delegate {
				UFE.PlayMusic (music);
			}, delayBeforePlayingMusic);
		}
		// This stops earlier effects at once. The delayed onLoadSound below still plays.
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
	///   This function is called when the MonoBehaviour will be destroyed.
	/// </summary>
	void OnDestroy() {
		Resources.UnloadUnusedAssets();
	}
}
