/*
 * Tests game rules by driving the running game through the Game base class. Each test seeds
 * PlayerPrefs, starts the menu host or a race, and feeds text commands to run in order. It then
 * checks PlayerPrefs, UI text and component state read back through text and part. The looped
 * tests call clean at the start of each pass.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Game {
	[Fact]
	public void PurchasesNeedMoreCashThanThePrice () {
		PlayerPrefs.SetInt ("cash", 4000);
		Host.start ();
		// With 4000 cash, buying car 0 after two garage steps must fail: cash stays 4000, a "Can
		// not buy" popup shows and CarLockedStatus2 stays 0.
		run ("MainMenus.gurageNextBackCar true", "wait 2", "MainMenus.gurageNextBackCar true", "MainMenus.buyCar 0");
		Assert.Equal (4000, PlayerPrefs.GetInt ("cash"));
		Assert.StartsWith ("Can not buy", text ("popupMessageText"));
		Assert.Equal (0, PlayerPrefs.GetInt ("CarLockedStatus2"));
		// In nitro upgrade mode, levels 3 and 2 are refused while the car has no nitro level, so
		// cash stays 4000.
		run ("MainMenus.SetUpgradeMode NitroUpgradeLevel", "MainMenus.buyCarUpdate 3", "MainMenus.buyCarUpdate 2");
		Assert.Equal (4000, PlayerPrefs.GetInt ("cash"));
		// Level 1 costs 2000 (4000 → 2000) and sets Car2NitroUpgradeLevel to 1.
		run ("MainMenus.buyCarUpdate 1");
		Assert.Equal (2000, PlayerPrefs.GetInt ("cash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Car2NitroUpgradeLevel"));
		// Buying the owned level again charges nothing.
		run ("MainMenus.buyCarUpdate 1");
		Assert.Equal (2000, PlayerPrefs.GetInt ("cash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("upgradePurchased"));
	}

	[Fact]
	public void EachPlacePaysItsRewardAndKeepsTheBestStars () {
		// Indexed by finishing place: first pays 500 and 5 stars, fifth pays 100. Stars never drop
		// below the preset 3, and the expected cash is 300 plus the reward.
		int[] cash = { 500, 400, 300, 200, 100 }, stars = { 5, 4, 3, 3, 3 };
		for (int place = 0; place < 5; place++) {
			clean ();
			PlayerPrefs.SetInt ("Level0Stars", 3);
			race ();
			// The first place AI cars cross ahead of the player, so the player finishes at place +
			// 1.
			for (int ai = 0; ai < place; ai++) run ("enter FinishLine AICar" + ai);
			run ("enter FinishLine Player");
			Assert.Equal (cash[place].ToString (), text ("CashAward"));
			Assert.Equal (300 + cash[place], PlayerPrefs.GetInt ("cash"));
			Assert.Equal (stars[place], PlayerPrefs.GetInt ("Level0Stars"));
			Assert.Equal (place == 0 ? 1 : 0, PlayerPrefs.GetInt ("racesWon"));
			// Exactly 5 - place star images must be fully opaque.
			Assert.Equal (5 - place, part<GamePlayManager> ("GamePlayManager").playerStars.Count (s => s.color.a == 1));
		}
	}

	[Fact]
	public void RankingFollowsDistanceTravelled () {
		race ();
		Assert.Equal ("POS: 5/5", text ("gamePlayPlayerPositionText"));
		Assert.Equal (3, part<AIControll> ("AICar0").racePosition);
		// AICar0 at 50 leads and the player at 40 is second. The expected positions are 0, 4, 2
		// and 3 for AICar0 to AICar3.
		run ("move AICar0 0 0 50", "move AICar2 0 0 30", "move Player 0 0 40");
		Assert.Equal ("POS: 2/5", text ("gamePlayPlayerPositionText"));
		Assert.Equal (new[] { 0, 4, 2, 3 }, Enumerable.Range (0, 4).Select (i => part<AIControll> ("AICar" + i).racePosition));
	}

	[Fact]
	public void CrashesNeedSpeedAndWaitFiveSeconds () {
		race ();
		// Speed 10 into a car and 70 into a wall leave time scale at 1 and mass at 1000.
		run ("wait 1.1", "hit Player AICar0 10", "hit Player Wall 70");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1000, part<Rigidbody> ("Player").mass);
		// Speed 71 into a wall drops mass to 200 and disables the controller until the 3.1 second
		// wait.
		run ("hit Player Wall 71");
		Assert.Equal (200, part<Rigidbody> ("Player").mass);
		Assert.False (part<RCCCarControllerV2> ("Player").enabled);
		run ("wait 3.1");
		Assert.Equal (1000, part<Rigidbody> ("Player").mass);
		Assert.True (part<RCCCarControllerV2> ("Player").enabled);
		// Speed 30 into a car right after a crash leaves time scale at 1. After 5 seconds, even
		// 10.5 slows time to 0.1.
		run ("hit Player AICar0 30");
		Assert.Equal (1, Time.timeScale);
		run ("wait 5", "hit Player AICar0 10.5");
		Assert.Equal (0.1f, Time.timeScale);
	}

	[Fact]
	public void NitroIsCappedAtTenAndRunsOut () {
		race ();
		run ("playerSetupControlls.useNitro true");
		Assert.False (RCCCarCameraConfig.isNitroActive);
		// A nitro pickup and then a crash leave the boost capped at 10.
		run ("enter nitroPrefab(Clone) Player", "wait 1.1", "hit Player AICar0 30");
		Assert.Equal (10, playerSetupControlls.NitroBoostAvailable);
		// Ten seconds of nitro empties the bar and leaves maxspeed at 200.
		run ("wait 3.1", "playerSetupControlls.useNitro true", "wait 10.1");
		Assert.False (RCCCarCameraConfig.isNitroActive);
		Assert.Equal (0, part<Image> ("nitroBar").fillAmount);
		Assert.Equal (200, part<RCCCarControllerV2> ("Player").maxspeed);
	}

	[Fact]
	public void EachTrackLoadsItsScene () {
		// Tracks 0–1 load Track1, tracks 2–8 load Track2, and track 9 loads MainMenu and stores
		// selectedTrack 0.
		string[] scenes = { "Track1", "Track1", "Track2", "Track2", "Track2", "Track2", "Track2", "Track2", "Track2", "MainMenu" };
		for (int track = 0; track < 10; track++) {
			clean ();
			Host.start ();
			run ("MainMenus.loadLevel " + track);
			Assert.Equal (scenes[track], SceneManager.GetActiveScene ().name);
			Assert.Equal (track < 9 ? track : 0, PlayerPrefs.GetInt ("selectedTrack"));
		}
		Assert.False (find ("LoadingScreens").activeSelf);
	}

	[Fact]
	public void StageScrollbarStopsAndSeasons () {
		Host.start ();
		// Forward scrolling stops at 0.31, 0.64 and 0.95 and then stays. Backward scrolling
		// reaches 0 and then wraps to 0.95.
		float[] forward = { 0.31f, 0.64f, 0.95f, 0.95f }, back = { 0.64f, 0.31f, 0, 0.95f };
		foreach (float stop in forward) {
			run ("MainMenus.scrollStages true");
			Assert.Equal (stop, part<Scrollbar> ("StagesScrollbar").value);
		}
		Assert.Equal ("The Air port", text ("SeasonText"));
		foreach (float stop in back) {
			run ("MainMenus.scrollStages false");
			Assert.Equal (stop, part<Scrollbar> ("StagesScrollbar").value);
		}
		run ("set StagesScrollbar 0.1");
		Assert.Equal ("The Grean Land", text ("SeasonText"));
		run ("set StagesScrollbar 0.25");
		Assert.Equal ("The Grean Land", text ("SeasonText"));
		// A value of 2 is clamped to 1.
		run ("set StagesScrollbar 2");
		Assert.Equal (1, part<Scrollbar> ("StagesScrollbar").value);
	}
}
