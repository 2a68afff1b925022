using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the story-mode world map. Init splits UFE's completed-world count into a difficulty tier
/// and a world within it, sets up and locks the world panels, and scrolls to the current world. It
/// then fetches missing enemy portraits for that world one by one behind a loading panel. Arrow
/// buttons slide the grid one world width per press, and Play sets player 2's levels from story
/// progress before starting the mode.
/// </summary>
public class WorldStoryManager : MonoBehaviour {

	public GameObject nextButton;
	public GameObject lastButton;
	public UFEScreen endingScreen;

	/// <summary>
	/// Duration of each grid slide, and how long both arrows stay disabled.
	/// </summary>
	public float worldTransitionPanel = 0.5f;

	private RectTransform worldsGrid;
	private List<WorldPanel> worldPanels;
	private Texture2D temp;
	private Image portrait;
	private int[] charactersDefeated;
	private Image[] selectedEnemy;
	private int actualWorld;
	private GameObject worldContainer;
	private int enemyIndex;
	private bool checkSelectedEnemy;
	private int savedBattle;
	private int savedGroup;

	// counters
	private int totalWorlds = 6;
	private int enemyForWorld = 5;
	/// <summary>
	/// Grid x distance between neighbouring worlds.
	/// </summary>
	private float spaceBetweenWorlds = 1816f;
	// POSICION INICIAL
	private float firstWorldPosition = 4550f;

	private int completedWorldsInCurrentDifficulty;
	private List<Character> currentWorldCharacters;
	private GameObject loadingPanel;

	void Awake () {
		worldsGrid = (RectTransform)this.transform.FindChild("WorldsGrid");
		worldPanels = new List<WorldPanel>();

		// Panels follow WorldsGrid child order, which is also world order.
		for (int i = 0; i < worldsGrid.childCount; i++) {
			worldPanels.Add(worldsGrid.GetChild(i).GetComponent<WorldPanel>());
		}
	}

	void OnEnable ()
	{
	}

	void Start () {
		Init();
	}

	public void Init () {
		print(string.Empty + UFE.completedWorlds);
		print(string.Empty + UFE.defeatedCharactersInCurrentWorld);
		int defeatedCharactersInCurrentWorld = UFE.defeatedCharactersInCurrentWorld;

		// repite los mundos en funcion de la dificultad
		int difficultyLevel = UFE.completedWorlds/totalWorlds;
		// Worlds repeat in blocks of totalWorlds: with 8 completed and 6 worlds, the tier is 1 and
		// 2 worlds are done in it, so world 2 is current.
		completedWorldsInCurrentDifficulty = UFE.completedWorlds - (difficultyLevel*totalWorlds);

		print("difficulty level: "+difficultyLevel);
		print("completedWorldsInCurrentDifficulty: "+completedWorldsInCurrentDifficulty);


		// Every panel starts as fully cleared with 5 enemies; only the current world is set to its
		// real count below.
		for (int i = 0; i < worldPanels.Count; i++) {
			WorldPanel worldPanel = worldPanels[i];
			worldPanel.enemiesDefeated = 5;
			worldPanel.difficultyLevel = difficultyLevel;
		}

		// For non-negative counts the remainder is always below totalWorlds, so this holds, and
		// worldPanels needs at least totalWorlds entries.
		if (completedWorldsInCurrentDifficulty < totalWorlds) {
			WorldPanel worldPanel = worldPanels[completedWorldsInCurrentDifficulty];
			worldPanel.enemiesDefeated = defeatedCharactersInCurrentWorld;
		}

		for (int i = 0; i < worldPanels.Count; i++) {
			WorldPanel worldPanel = worldPanels[i];
			// Worlds up to the current one stay open; later ones are locked.
			worldPanel.isLocked = i > completedWorldsInCurrentDifficulty;
			worldPanel.Init();
		}

		FocusOnWorldFromStart(completedWorldsInCurrentDifficulty);
		CheckMissigPortraitsForCurrentWorldAndDownload();
	}

	void CheckMissigPortraitsForCurrentWorldAndDownload () {

		// Copies the list, so removing finished entries leaves the panel's own list intact.
		currentWorldCharacters = new List<Character>(worldPanels[completedWorldsInCurrentDifficulty].enemyCharacters);

		ShowLoadingPanel(true);
		DownloadPortraitForNextCharacter();
	}

	/// <summary>
	/// Portraits are handled one at a time, and each callback starts the next. The loading panel is
	/// closed when the list is empty or a download fails.
	/// </summary>
	void DownloadPortraitForNextCharacter () {

		if (currentWorldCharacters.Count != 0) {
			int charIndex = currentWorldCharacters[0].index;

			if (!DownloadImage.Instance.ExistsPortraitInDisk(charIndex)) {
				StartCoroutine(DownloadImage.Instance.DownloadPortrait(charIndex, HandleMissingPortraitDownloaded));
			} else {
				// A portrait already on disk counts as success code 0 and moves straight to the
				// next one.
				HandleMissingPortraitDownloaded(0);
			}
		} else {
			ShowLoadingPanel(false);
		}

		Resources.UnloadUnusedAssets();
	}

	void HandleMissingPortraitDownloaded (int resultCode) {
		// On a non-zero result the chain stops and the loading panel closes; the rest wait for the
		// map's next start.
		if (resultCode == 0) {
			currentWorldCharacters.RemoveAt(0);
			DownloadPortraitForNextCharacter();
		} else {
			ShowLoadingPanel(false);
		}
	}

	public void ShowLoadingPanel (bool show) {
		if (show) {
			// Loads the LoadingPanel prefab under the Canvas; hiding destroys only the last panel
			// created.
			loadingPanel = Instantiate(Resources.Load ("LoadingPanel")) as GameObject;
			loadingPanel.transform.SetParent(GameObject.Find("Canvas").transform);
			loadingPanel.transform.localRotation = Quaternion.identity;
			loadingPanel.transform.localPosition = Vector3.zero;
			loadingPanel.transform.localScale = new Vector3(2,2,2);

			loadingPanel.transform.FindChild("FirstLoadText").gameObject.SetActive(false);

		} else {
			Destroy(loadingPanel);
		}
	}

	public void NextWorld () {
		StartCoroutine(WaitTime());

		// Moving the grid left by one spacing brings the next world into view.
		LeanTween.moveX(worldsGrid, worldsGrid.anchoredPosition.x - spaceBetweenWorlds, worldTransitionPanel).setEase(LeanTweenType.easeInOutCirc);
	}

	public void LastWorld () {
		StartCoroutine(WaitTime());

		LeanTween.moveX(worldsGrid, worldsGrid.anchoredPosition.x + spaceBetweenWorlds, worldTransitionPanel).setEase(LeanTweenType.easeInOutCirc);
	}
	
	public void FocusOnWorldFromStart (int world) {
		if (world > 0) {
			StartCoroutine(WaitTime());
	
			// Jumps world widths at once: world 2 moves the grid 2 × 1816 = 3632 to the left.
			LeanTween.moveX(worldsGrid, worldsGrid.anchoredPosition.x - spaceBetweenWorlds * world, worldTransitionPanel).setEase(LeanTweenType.easeInOutCirc);
		} else {
			CheckArrows();
		}
	}

	void CheckArrows () {
		// Next hides at or below 4550 - 1816 × 5 = -4530, the last world; Last hides at or above
		// 4550, the first.
		if (worldsGrid.anchoredPosition.x <= firstWorldPosition - (spaceBetweenWorlds * (totalWorlds - 1))) {
			nextButton.SetActive(false);
		} else {
			nextButton.SetActive(true);
		}

		if (worldsGrid.anchoredPosition.x >= firstWorldPosition) {
			lastButton.SetActive(false);
		} else {
			lastButton.SetActive(true);
		}
	}

	/// <summary>
	/// Blocks both arrows for the slide's duration, then rechecks which arrows the new position
	/// allows.
	/// </summary>
	IEnumerator WaitTime () {

		nextButton.GetComponent<Button>().interactable = false;
		lastButton.GetComponent<Button>().interactable = false;

		yield return new WaitForSeconds(worldTransitionPanel);

		nextButton.GetComponent<Button>().interactable = true;
		lastButton.GetComponent<Button>().interactable = true;

		CheckArrows();


	}

	public void OnPlayClick (WorldPanel worldPanel) {
		LoadStoryModeChamp.worldDesciptionCode = worldPanel.worldData.descriptionTextReference;

		MainMenuDificultad mainMenuDificultad = FindObjectOfType<MainMenuDificultad>();
		mainMenuDificultad.setModoHistoria(true);

		CharacterAttributes player2Attributes = new CharacterAttributes();
		// compute levels for player2 depending on story progress
		player2Attributes.SetLevelsForStoryProgress(UFE.completedWorlds*5 + UFE.defeatedCharactersInCurrentWorld);
		UFE.attributesPlayer2 = player2Attributes;

		mainMenuDificultad.loadModo();
	}
}
