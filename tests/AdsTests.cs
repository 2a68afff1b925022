/*
 * Tests of the ad-driven economy: AdsManager's events, the after-battle energy check and its video
 * panel, the DailyEvent scene's card prizes, and the rules on when an ad may show. Ads()
 * subscribes to AdsManager's four events before calling Initialize, so each event lands as one
 * letter in the shared events string, and a test checks a whole sequence with one string compare.
 * Outcomes are steered through Advertisement's settable ready and result values. Every test calls
 * Game() first and reaches Ads() after it, either directly or through DailyEvent.
 */
using System.IO;
using System.Linq;
using FenbeTec;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static GameScenes;

public class AdsTests : EconomyTest
{
	string events = "";

	/// AdsManager initialised from the server's data, as the Start scene's connection does; its events recorded.
	AdsManager Ads()
	{
		AdsManager ads = AdsManager.Instance;
		ads.OnInitialize += r => events += r ? "I" : "i";
		ads.OnAdShowComplete += () => events += "C";
		ads.OnAdShowSkip += () => events += "S";
		ads.OnAdShowFail += () => events += "F";
		ads.Initialize();
		// The wait ends on the first recorded event or on an exception line in the log, so an
		// initialisation that throws also ends it instead of leaving RunUntil to time out.
		RunUntil(() => events != "" || Host.Log.Exists(l => l.StartsWith("Exception: ")));
		return ads;
	}

	/// <summary>
	/// Builds the versus-mode after-battle screen under Canvas, after Checker(), and runs one frame
	/// before handing it back.
	/// </summary>
	GameObject AfterBattle()
	{
		Checker();
		UFE.gameMode = GameMode.VersusMode;
		GameObject screen = null;
		Host.Build(() => screen = Make("AfterBattle", GameObject.Find("Canvas").transform, typeof(DefaultVersusModeAfterBattleScreen)));
		Host.RunFrames(1);
		return screen;
	}

	/// <summary>
	/// The Video button under Options in whatever panel Panel() currently returns.
	/// </summary>
	static Button VideoButton() { return Panel().transform.Find("Options/Video").GetComponent<Button>(); }

	[Fact]
	public void AfterBattleSpendsEnergyOrOpensThePanelWhoseVideoPaysThenGoesOn()
	{
		Game();
		Ads();
		GameObject screen = AfterBattle();
		ResourcesManager.Energy = 3;
		screen.SendMessage("OnRepeatBattleClick");
		// A repeat battle costs 2 energy here: 3 goes to 1, and the loading screen opens at once.
		Assert.Equal(1, ResourcesManager.Energy);
		Assert.Equal("LoadingBattleScreen", UFE.currentScreenName);
		screen.SendMessage("OnCharacterSelectClick");
		Assert.Equal("CharacterSelectionScreen", UFE.currentScreenName);

		// With 1 energy left, stage select opens the energy panel instead, and its video button is
		// usable because an ad is ready.
		screen.SendMessage("OnStageSelectClick");
		Assert.True(VideoButton().interactable);
		Panel().SendMessage("OnWatchVideoPanelClick");
		Host.RunFrames(1);
		Assert.Null(Panel());
		// After the video the saved player data holds 3 energy while ResourcesManager.Energy still
		// reads 1, and the action that was waiting, stage select, then runs.
		Assert.Equal(3, PlayerDataManager.playerData.energy);
		Assert.Equal(1, ResourcesManager.Energy);
		Assert.Equal("StageSelectionScreen", UFE.currentScreenName);

		// Still short of energy, repeat battle opens the panel again; its shop button closes it
		// and opens the credits screen under CanvasGroup.
		screen.SendMessage("OnRepeatBattleClick");
		Panel().SendMessage("OnGoToShopPanelClick");
		Host.RunFrames(1);
		Assert.Null(Panel());
		Assert.Equal("CreditsScreen", UFE.currentScreenName);
		Assert.NotNull(GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)"));
	}

	[Fact]
	public void CloseDropsTheWaitingActionSoAVideoShowsTheEnergyRewardPanel()
	{
		Game();
		Ads();
		GameObject screen = AfterBattle();
		ResourcesManager.Energy = 1;
		Advertisement.ready = false;
		screen.SendMessage("OnRepeatBattleClick");
		// With no ad ready, the panel's video button starts out not interactable.
		Assert.False(VideoButton().interactable);
		bool closed = false;
		EnergyChecker.OnPanelClose = () => closed = true;
		Panel().SendMessage("OnClosePanelClick");
		Host.RunFrames(1);
		Assert.True(closed);
		Assert.Null(Panel());

		Advertisement.ready = true;
		// Opened directly, the panel has no waiting action: after the video, energy goes from 1 to
		// 3 (a reward of 2), no screen opens, and the reward panel lists a single Energy entry
		// reading 2.
		EnergyChecker.Instance.ShowEnergyPanel();
		Panel().SendMessage("OnWatchVideoPanelClick");
		Assert.Equal(3, ResourcesManager.Energy);
		Assert.Null(UFE.currentScreenName);
		Transform grid = GameObject.Find("Canvas/RewardPanel(Clone)").transform.Find("Frame/RewardsGrid");
		Assert.Equal("Energy", string.Join(" ", grid.GetComponentsInChildren<Text>().Select(t => t.transform.parent.name)));
		Assert.Equal("2", grid.Find("Energy/Text").GetComponent<Text>().text);
	}

	[Theory]
	[InlineData(ShowResult.Skipped)]
	[InlineData(ShowResult.Failed)]
	public void ASkippedOrFailedVideoGivesNothing(ShowResult result)
	{
		Game();
		Ads();
		GameObject screen = AfterBattle();
		ResourcesManager.Energy = 1;
		screen.SendMessage("OnStageSelectClick");
		Advertisement.result = result;
		Panel().SendMessage("OnWatchVideoPanelClick");
		Host.RunFrames(1);
		// Neither a skipped nor a failed video adds energy, opens a screen or writes the guest
		// save, and the panel stays open.
		Assert.Equal(1, ResourcesManager.Energy);
		Assert.Null(UFE.currentScreenName);
		Assert.False(File.Exists(GuestSave));
		Assert.NotNull(Panel());
	}

	/// The DailyEvent scene loaded from the main menu (the portrait services and the ads kept from the Start scene); its cards.
	Transform[] DailyEvent(bool allUnlocked)
	{
		// ReadFromText is looked up by name in the assembly that holds DownloadImage; both are
		// added under Managers before the scene loads.
		Host.Build(() =>
		{
			Transform managers = GameObject.Find("Managers").transform;
			Make("ReadFromText", managers, typeof(DownloadImage).Assembly.GetType("ReadFromText"));
			Make("DownloadImage", managers, typeof(DownloadImage));
		});
		// Raising every character to level 3 is how these tests mark the whole roster as unlocked.
		if (allUnlocked) CharacterManager.Instance.characters.ForEach(c => c.level = 3);
		Ads();
		// Seeding makes the cards dealt the same on every run.
		Random.InitState(1);
		Host.LoadScene("DailyEvent");
		Host.RunFrames(2);
		// The cards are the children of Daily Event, in their order.
		return GameObject.Find("Daily Event").transform.Cast<Transform>().ToArray();
	}

	[Fact]
	public void WithEveryCharacterUnlockedThreePrizesAreOfferedGoldInHundreds()
	{
		Game();
		Transform[] cards = DailyEvent(true);
		Assert.Contains(cards, c => c.tag == "GoldCard");
		foreach (Transform card in cards)
		{
			int amount = card.GetComponent<DECardBehavior>().dragonSoulsForCard;
			// A gold card's amount must be a whole number of hundreds from 100 to 500 and any
			// other card's a value from 1 to 5: 300 gold gives 3 and a remainder of 0, while 4 of
			// another kind gives 4 and 4 % 100 = 4.
			Assert.Contains(card.tag == "GoldCard" ? amount / 100 : amount, new[] { 1, 2, 3, 4, 5 });
			Assert.Equal(card.tag == "GoldCard" ? 0 : amount, amount % 100);
			Assert.NotEqual("CharacterCard", card.tag);
		}
	}

	[Fact]
	public void DailyCardsGivePrizesAndACharacterOneCardPerVideoThenEndAndGoBack()
	{
		CharacterManager roster = Game();
		Transform[] cards = DailyEvent(false);
		// The three cards sit at x = -350, 0 and 350.
		Assert.Equal("-350 0 350", string.Join(" ", cards.Select(c => c.localPosition.x)));
		Transform hero = cards.Single(c => c.tag == "CharacterCard");
		int index = DECardGenerator.characterToUnlock;
		Assert.Equal("Hero" + index, hero.Find("FrontCard/bgName/txtName").GetComponent<Text>().text);
		Image portrait = hero.Find("FrontCard/Mask/Illustration").GetComponent<Image>();
		// The portrait arrives a few frames later, so the test waits until the image is enabled
		// and has a sprite.
		Assert.True(RunUntil(() => portrait.enabled && portrait.sprite != null));

		Transform prize = cards.First(c => c != hero);
		int amount = prize.GetComponent<DECardBehavior>().dragonSoulsForCard;
		Assert.StartsWith("+" + amount + " ", prize.Find("FrontCard/bgName/txtName").GetComponent<Text>().text);
		// Summing the three resources lets one check cover a prize of any kind.
		System.Func<int> balance = () => ResourcesManager.Plutonium + ResourcesManager.Gold + ResourcesManager.XP;
		prize.SendMessage("OnMouseDown");
		Assert.Equal(amount, balance());
		Assert.True(File.Exists(GuestSave));
		// A second card before any video gives nothing: the character stays below level 3.
		hero.SendMessage("OnMouseDown");
		Assert.NotEqual(3, roster.characters[index].level);

		GameObject video = GameObject.Find("Canvas").transform.Find("VideoPanel").gameObject;
		// Each later card needs a video: ChooseNext brings up the video panel, show_video hides
		// it, and then the card is clicked, first the hero and then the remaining prize.
		foreach (Transform card in new[] { hero, cards.Last(c => c != hero) })
		{
			prize.SendMessage("ChooseNext");
			Assert.True(RunUntil(() => video.activeSelf));
			Host.RunFrames(1);
			Assert.True(video.GetComponent<VideoLoginDiario>().b.interactable);
			video.SendMessage("show_video");
			Assert.False(video.activeSelf);
			card.SendMessage("OnMouseDown");
		}
		Assert.Equal(3, roster.characters[index].level);
		Assert.NotEqual(amount, balance());
		// With all three cards taken, the end-of-cards panel appears.
		Assert.True(RunUntil(() => GameObject.Find("EndOfCardsPanel") != null));

		GameObject.Find("Daily Event").SendMessage("OnBackToMainMenuClick");
		Host.RunFrames(1);
		// Going back from the daily event leaves SeleccionIdioma as the active scene.
		Assert.Equal("SeleccionIdioma", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AdsFollowTheServerDataCooldownsAndAdsFreeMode()
	{
		Game();
		AdsManager ads = Ads();
		Assert.Equal("I", events);
		Assert.Equal("1234567", Advertisement.gameId);
		// The server's data gives one entry in each of the video, interstitial and banner lists,
		// each with priority 1, the last two with the codes video and banner.
		Assert.Equal("1 video 1 banner 1", string.Join(" ", ads.VideoAdsSupports.Single().priority, ads.InterstitialSupports.Single().code,
			ads.InterstitialSupports[0].priority, ads.BannerSupports.Single().code, ads.BannerSupports[0].priority));

		GameObject interstitial = null;
		Host.Build(() => interstitial = Make("Interstitial", null, typeof(ShowInterstitial), typeof(Cheats)));
		// Switching the object off and on again is how the test makes ShowInterstitial act once
		// more.
		interstitial.SetActive(false);
		interstitial.SetActive(true);
		ads.ShowAvailableVideoAd();
		ads.ShowAvailableVideoAd();
		// The 30-second frame lets time pass between the two rounds of ad requests.
		Host.RunFrames(1, 30f);
		interstitial.SetActive(false);
		interstitial.SetActive(true);
		ads.ShowAvailableVideoAd();
		Assert.Equal("ICFCFCF", events);

		Host.RunFrames(1, 30f);
		// EnableAds(false) turns on ads-free mode; from here on no banner shows, while four more
		// letters are still recorded.
		interstitial.SendMessage("EnableAds", false);
		interstitial.SetActive(false);
		interstitial.SetActive(true);
		ads.ShowAvailableVideoAd();
		ads.ShowRewardedVideoAd();
		ads.ShowRewardedVideoAd();
		ads.ShowAvailableBanner();
		Assert.False(Advertisement.Banner.isShown);
		Assert.Equal("ICFCFCFFFCC", events);

		interstitial.SendMessage("EnableAds", true);
		ads.ShowAvailableBanner();
		Assert.True(Advertisement.Banner.isShown);
		ads.HideBanner();
		Assert.False(Advertisement.Banner.isShown);
		// A second Initialize is reported as a failure, i.
		ads.Initialize();
		Assert.EndsWith("i", events);
	}

	[Theory]
	[InlineData(ShowResult.Finished, "C")]
	[InlineData(ShowResult.Skipped, "S")]
	[InlineData(ShowResult.Failed, "F")]
	public void AVideoResultReachesItsEvent(ShowResult result, string raised)
	{
		Game();
		AdsManager ads = Ads();
		Advertisement.result = result;
		ads.ShowRewardedVideoAd();
		Assert.Equal("I" + raised, events);
		// Whatever the result was, a rewarded video is still reported as available afterwards.
		Assert.True(ads.IsRewardedVideoAdAvailable());
	}

	[Theory]
	[InlineData("Other", 1)]
	[InlineData("UnityAds", 2)]
	public void APlatformMissingFromTheDataStopsInitialisation(string name, int id)
	{
		Game();
		UnityAdsPlatform platform = Object.FindObjectOfType<UnityAdsPlatform>();
		// Either a name the server's data does not list, or UnityAds under id 2, makes Initialize
		// throw: no event fires, and the exception only shows up in the log.
		Set(platform, "platformName", name);
		Set(platform, "id", id);
		Ads();
		Assert.Equal("", events);
		Assert.Contains(Host.Log, l => l.StartsWith("Exception: Exception: "));
		Assert.False(Advertisement.isInitialized);
		Assert.False(AdsManager.Instance.IsRewardedVideoAdAvailable());
	}
}
