/*
 * Drives the game end to end through Program.Run, with the same text commands the console host
 * reads, and checks object positions, the stub Animator's triggers, the saved score and the
 * recorded ad calls. Each test begins with Menu or Start, which point PlayerPrefs at a fresh
 * temporary file seeded with a best score, set the platform, reset timeScale and call
 * Program.Start to load the menu; Start then taps StartGame. The engine, Input, Time and
 * PlayerPrefs are static and shared, so parallel test runs are turned off for the assembly. Ahead
 * moves a pickup or foe beside the hero so a test reaches it within a few frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job through the scenes that play/ builds, driven by the player's commands.
public class JobTests {
	/// <summary>
	/// Searches Engine.objects, inactive ones included; First throws when the name is absent,
	/// failing the test.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.First(g => g.name == name);
	static Vector3 At(string name) => Find(name).transform.position;
	static Player Hero => Find("Hero").GetComponent<Player>();
	static Movement Run => Find("Main Camera").GetComponent<Movement>();
	static List<string> Triggers => Find("HeroSprite").GetComponent<Animator>().triggers;
	static int Jumps => Triggers.Count(t => t == "jump");

	static void Play(params string[] lines) {
		foreach (var line in lines) Program.Run(line);
	}

	static void Menu(bool editor = false, int best = 0) {
		// A new temporary file per test, so a best score written by one test never reaches
		// another.
		PlayerPrefs.path = Path.GetTempFileName();
		PlayerPrefs.SetInt("Best Score", best);
		Application.platform = editor ? RuntimePlatform.OSXEditor : RuntimePlatform.Android;
		// Reset because the pause test leaves timeScale at 0.
		Time.timeScale = 1;
		Program.Start();
	}

	static void Start(bool editor = false, int best = 0) {
		Menu(editor, best);
		// Lands on StartGame at world (0, 1).
		Play("tap 400 288");
	}

	// Sets a pickup or foe on the hero's way, dx ahead of it.
	static void Ahead(string name, float dx = 1) {
		var hero = At("Hero");
		// The z is kept, since tests read z changes and OverlapPoint orders by z.
		Find(name).transform.position = new Vector3(hero.x + dx, hero.y, At(name).z);
	}

	[Fact]
	public void StartGameInTheMenuLoadsTheLevel() {
		Start();
		Assert.True(Find("Hero").activeSelf);
	}

	[Fact]
	public void CameraRunsRightEachStepUnlessStopped() {
		Start();
		float x = At("Main Camera").x;
		Play("frames 10");
		// 10 frames of 0.02 s at 5 units a second moves the camera 1 unit.
		Assert.Equal(x + 1, At("Main Camera").x, 3);
		Run.stop = true;
		Play("frames 10");
		Assert.Equal(x + 1, At("Main Camera").x, 3);
	}

	[Fact]
	public void TapJumpsOnceUntilTheHeroLandsOnTheFloor() {
		Start();
		// With the camera near x 0 this tap is at world (4.17, -2.92), on no button.
		Play("tap 600 100", "frames 10");
		Assert.True(At("Hero").y > -2.4f);
		Play("tap 600 100", "frames 80");
		Assert.Equal(1, Jumps);
		// -2.5 is the centre of a 1-high hero resting on the floor's top at -3.
		Assert.Equal(-2.5f, At("Hero").y, 2);
		Play("tap 600 100", "frames 2");
		Assert.Equal(2, Jumps);
	}

	[Fact]
	public void EditorJumpsOnClickOrSpace() {
		Start(editor: true);
		Play("tap 600 100", "frames 80", "space", "frames 2");
		Assert.Equal(2, Jumps);
	}

	[Fact]
	public void AxeArmsTheFireButtonWhichShootsInsteadOfJumping() {
		Start();
		Ahead("Axe");
		Play("frames 3");
		Assert.Equal(-10, At("Axe").z);
		Assert.True(Find("FireButton").activeSelf);
		Assert.Equal(At("Main Camera").x - 20 / 3f, At("FireButton").x, 2);
		Assert.Equal(0, At("FireButton").y, 2);
		// Tap 80 240 always maps to camera x - 6.67, y 0, the spot the button is asserted to hold.
		Play("tap 80 240");
		var axe = Find("BulletAxe(Clone)");
		float x = axe.transform.position.x;
		Play("frames 5");
		Assert.True(axe.transform.position.x > x);
		Assert.Equal(0, Jumps);
		Play("frames 25");
		// The bool conversion is false once the clone is destroyed.
		Assert.False(axe);
	}

	[Fact]
	public void AxeKillsOnlyTheEnemiesEnemyLists() {
		Start();
		Ahead("Axe");
		Play("frames 3");
		Ahead("Bee", 3);
		Play("tap 80 240", "frames 10");
		Assert.False(Find("Bee").collider2D.enabled);
		// -11 is the foe's z of -1 moved back 10.
		Assert.Equal(-11, At("Bee").z);
		Ahead("Fire", 3);
		Play("tap 80 240", "frames 10");
		Assert.True(Find("Fire").collider2D.enabled);
	}

	[Fact]
	public void KnightsShootTheirOwnBullets() {
		Start();
		Ahead("Axe");
		Play("frames 3");
		Ahead("EggDragonRed");
		Play("frames 55");
		Ahead("Fire", 3);
		Play("tap 80 240", "frames 10");
		Assert.False(Find("Fire").collider2D.enabled);
		Ahead("EggDragonBlue");
		Play("frames 55", "tap 80 240");
		Assert.True(Find("BulletBlue(Clone)"));
		Ahead("EggDragonBlack");
		Play("frames 55", "tap 80 240");
		// Prefabs are out of Engine.objects, so this checks only for fired copies.
		Assert.DoesNotContain(Engine.objects, g => g.name.StartsWith("Bullet"));
	}

	[Fact]
	public void BananaScoresAndTheBestScoreFollows() {
		Start();
		Play("frames 60");
		// After 60 frames the camera has moved 6, taking the hero from x -4 to 2, the Banana's x.
		Assert.Equal("Score: 1\nBest score: 1", Find("Score").guiText.text);
		Assert.Equal(-10, At("Banana").z);
	}

	[Fact]
	public void WingMakesAPlainHeroFlyUntilItTouchesTheFloor() {
		Start();
		Ahead("Wing");
		Play("frames 3");
		Assert.True(Hero.isFly);
		Assert.Equal(-10, At("Wing").z);
		Play("tap 600 100", "frames 5");
		Assert.True(At("Hero").y > -2.4f);
		Play("frames 60");
		Assert.False(Hero.isFly);
		Assert.Contains("Run", Triggers);
	}

	[Fact]
	public void EggsHaltTheRunThenMakeAKnight() {
		Start();
		Ahead("EggDragonRed");
		Play("frames 3");
		Assert.True(Run.stop);
		Assert.Equal(-100, At("EggDragonRed").z);
		Play("frames 50");
		Assert.False(Run.stop);
		Assert.Equal((true, 2), (Hero.isKnight, Hero.knightType));
		Assert.Contains("KnightRed", Triggers);
		Ahead("Wing");
		Play("frames 3");
		Assert.False(Hero.isFly);
		Ahead("EggDragonBlack");
		Play("frames 55");
		Assert.Contains("KnightRedToBlack", Triggers);
		Assert.Equal((3, true), (Hero.knightType, Hero.isFly));
		// The looper brings the egg back, as when its tile comes round again.
		Find("EggDragonBlack").collider2D.enabled = true;
		Ahead("EggDragonBlack", 2);
		Play("frames 70");
		Assert.Equal(1, Triggers.Count(t => t == "KnightBlack"));
	}

	[Fact]
	public void EnemiesKillAPlainHero() {
		Start();
		Ahead("Bee");
		Play("frames 3");
		Assert.Contains("Death", Triggers);
		Assert.True(Run.stop);
		Start();
		Ahead("Fire");
		Play("frames 3");
		Assert.Contains("DeathFire", Triggers);
	}

	[Fact]
	public void AKnightLosesItsFormAndTheRunGoesOn() {
		Start();
		Ahead("EggDragonBlue");
		Play("frames 55");
		Ahead("Bee");
		Play("frames 3");
		Assert.False(Hero.isKnight);
		Assert.Contains("KnightDead", Triggers);
		Assert.Equal(-11, At("Bee").z);
		Assert.True(Run.stop);
		Play("frames 30");
		Assert.False(Run.stop);
	}

	[Fact]
	public void OctopusRisesFromTheSeaNoFasterThan16() {
		Start();
		float rise = 0;
		for (int i = 0; i < 15; i++) {
			float y = At("Octopus").y;
			Play("frames 1");
			rise = Math.Max(rise, At("Octopus").y - y);
		}
		// 16 units a second is at most 16 * 0.02 = 0.32 a frame; the lower bound of 0.2 shows it
		// rose at all.
		Assert.InRange(rise, 0.2f, 16 * 0.02f);
	}

	[Fact]
	public void AKilledOctopusStopsCollidingAndHides() {
		Start();
		Ahead("EggDragonRed");
		Play("frames 55");
		Ahead("Octopus");
		float z = At("Octopus").z;
		Play("frames 2");
		Assert.False(Hero.isKnight);
		Assert.Equal(z - 10, At("Octopus").z);
		Assert.All(Find("Octopus").GetComponentsInChildren<Collider2D>(), c => Assert.False(c.enabled));
	}

	[Fact]
	public void FallingIntoTheSeaEndsTheRun() {
		Start();
		Play("frames 60");
		// The hero lands at x 72, past the last floor tile's end at 70, over tile 4's sea.
		Find("Main Camera").transform.position = new Vector3(76, 0, -10);
		Play("frames 40");
		Assert.Contains("DeathWate", Triggers);
		Assert.True(Run.stop);
		Assert.Equal(At("Main Camera").x, At("Retry").x, 2);
		Assert.Equal(At("Main Camera").x + 1, At("Back").x, 2);
		Assert.True(Find("Quit").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Best Score"));
		Assert.Contains("interstitial shown", Admob.admob.calls);
	}

	[Fact]
	public void EscapePausesAndContinueResumes() {
		Start();
		Play("escape");
		Assert.Equal(0, Time.timeScale);
		Assert.All(new[] { "Retry", "Back", "Quit", "Continue" }, b => Assert.True(Find(b).activeSelf));
		// While paused no FixedUpdate or physics runs; tap 400 384 maps to y 3, the Continue
		// button.
		Play("tap 600 100", "tap 400 384", "frames 2");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("Continue").activeSelf);
		Assert.Equal(0, Jumps);
		Play("tap 600 100", "frames 2");
		Assert.Equal(1, Jumps);
	}

	[Fact]
	public void EscapeDoesNotPauseOverTheDeathMenu() {
		Start();
		Ahead("Bee");
		Play("frames 3", "escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("Continue").activeSelf);
	}

	[Fact]
	public void RetryReloadsTheLevel() {
		Start();
		Ahead("Bee");
		Play("frames 3");
		var hero = Find("Hero");
		// Tap 400 336 maps to y 2, the Retry button.
		Play("tap 400 336");
		Assert.NotSame(hero, Find("Hero"));
	}

	[Fact]
	public void QuitEndsTheGameAndNoInterstitialShowsAfter() {
		Start();
		Ahead("Bee");
		// Tap 400 240 maps to y 0, the Quit button.
		Play("frames 3", "tap 400 240");
		Assert.True(Engine.quit);
		var calls = Admob.admob.calls;
		int before = calls.Count;
		Admob.admob.RequestInterstitial();
		Assert.DoesNotContain("interstitial shown", calls.Skip(before));
	}

	[Fact]
	public void MenuIgnoresATapOnNothingAndQuitQuits() {
		Menu();
		Quit.isContinue = false;
		// Tap 100 100 maps to world (-6.25, -2.92), where the menu has no box.
		Play("tap 100 100", "escape");
		Assert.True(Find("StartGame"));
		Assert.False(Engine.quit);
		Assert.True(Quit.isContinue);
		// Tap 400 192 maps to y -1, the menu's Quit box.
		Play("tap 400 192");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ScoreShowsTheBestScoreOfAnEarlierRun() {
		Start(best: 5);
		var score = Find("Score").guiText;
		Assert.Equal("Score: 0\nBest score: 5", score.text);
		// Integer division: 480 / 22 = 21.
		Assert.Equal(480 / 22, score.fontSize);
		Play("frames 60");
		Assert.Equal("Score: 1\nBest score: 5", score.text);
	}

	[Fact]
	public void LooperSendsTheNextTileOnOnceBG11IsReached() {
		Start();
		Play("frames 60");
		Find("Bee").collider2D.enabled = false;
		var looper = Find("Looper").transform;
		// Putting the looper on the last tile makes the first tile jump ahead: Sea11 is at 220, so
		// BG goes to 240.
		looper.position = At("BG11");
		Play("frames 1");
		Assert.Equal(At("Sea11").x + 20, At("BG").x, 2);
		Assert.Equal(At("BG").x, At("Floor").x, 2);
		Assert.Equal(At("BG").x, At("Ceiling").x, 2);
		Assert.Equal(-1, At("Banana").z);
		looper.position = At("BG");
		Play("frames 1");
		Assert.Equal(At("Floor").x + 20, At("BG1").x, 2);
		Assert.True(Find("Bee").collider2D.enabled);
	}

	[Fact]
	public void FollowCameraKeepsItsOffset() {
		Start();
		float offset = At("Sun").x - At("Main Camera").x;
		Play("frames 20");
		Assert.Equal(offset, At("Sun").x - At("Main Camera").x, 3);
	}

	[Fact]
	public void AdsShowABannerAtStartAndAnInterstitialOnceLoaded() {
		Start();
		var calls = Admob.admob.calls;
		// Exactly these three calls, in this order, with no interstitial yet.
		Assert.Equal(new[] { "banner created", "banner requested", "banner shown" }, calls);
		Ahead("Bee");
		// Tap 448 288 maps to world (1, 1), the Back button.
		Play("frames 3", "tap 448 288");
		Assert.True(Find("StartGame"));
		Assert.Equal(2, calls.Count(c => c == "interstitial shown"));
	}
}
