// What the game does, driven through the example's host and scenes as a player would. The engine state is
// static, so the tests of this one class run one at a time.
using System;
using System.IO;
using System.Linq;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Collects everything the game writes to the console, so Run can slice out the text produced
	/// by a single call.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Runs before every test. It redirects the console first so that whatever Game.Start prints is
	/// captured, clears stored prefs so the stored level starts unset, and resets the activity's
	/// skip answer to 0. Every test therefore begins at the menu from the same state.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		UnityPlayer.currentActivity.skip = 0;
		Game.Start();
	}

	/// <summary>
	/// Notes how long the captured text already is, runs each command in order through Game.Run,
	/// and returns only the text added since then. For example, with 40 characters already written
	/// and 25 added, the result is characters 40 to 64.
	/// </summary>
	string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (var command in commands) Game.Run(command);
		return output.ToString()[from..];
	}

	/// <summary>
	/// The build index of the active scene: 0 is the menu and 1 is the first level, as the
	/// assertions below expect.
	/// </summary>
	static int Scene => SceneManager.GetActiveScene().buildIndex;
	static UIMANAGER UI => UIMANAGER.inst;
	/// <summary>
	/// A level counts as lost exactly while LFPANEL is active in the hierarchy.
	/// </summary>
	static bool Failed => UI.LFPANEL.activeInHierarchy;

	[Fact]
	public void PlayOnTheFirstLaunchStoresLevel1AndLoadsIt()
	{
		Assert.Contains("(showInterAd)", Run("tap PlayBtn"));
		Assert.Equal(1, PlayerPrefs.GetInt("LEVEL"));
		Assert.Equal(1, Scene);
		Assert.Equal("关卡 1", UI.levelno.text);
	}

	[Fact]
	public void BeyondLevel19PlayAndNextPickAScene3To17()
	{
		// A stored level of 20 tests the Play path past level 19. A stored 19 tests the Next path,
		// because winning raises the stored level by one before Next is tapped, as in the level 1
		// to 2 case below.
		PlayerPrefs.SetInt("LEVEL", 20);
		Run("tap PlayBtn");
		Assert.InRange(Scene, 3, 17);
		PlayerPrefs.SetInt("LEVEL", 19);
		Run("click -10 10", "wait 3", "tap NextBtn");
		Assert.InRange(Scene, 3, 17);
	}

	[Fact]
	public void PrivacyShowsThePrivacyPage() => Assert.Contains("(showPrivacy)", Run("tap YinsiBtn"));

	[Fact]
	public void LevelStartSetsUpTheLabelSpriteAndBalls()
	{
		PlayerPrefs.SetInt("LEVEL", 19);
		Run("tap PlayBtn");
		Assert.Equal("关卡 19", UI.levelno.text);
		Assert.Null(GameObject.Find("LightRays2D"));
		var go = GameObject.Find("Go");
		Assert.NotNull(go.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(2, go.transform.localScale.x);
		var grey = GameObject.FindGameObjectWithTag("UNBALLS");
		Assert.Same(UI.physicss, grey.GetComponent<SphereCollider>().material);
		Assert.InRange(grey.transform.localScale.x, 0.12f, 0.22f);
		// Every coloured ball's material colour must come from gamemanager's palette.
		Assert.All(gamemanager.inst.colrdballs, b => Assert.Contains(b.GetComponent<MeshRenderer>().material.color, gamemanager.inst.colors));
		Assert.Equal(80, Camera.main.fieldOfView);
	}

	[Fact]
	public void Gate1FillsTheCupAndCompletesTheLevel()
	{
		Run("tap PlayBtn");
		var grey = GameObject.FindGameObjectWithTag("UNBALLS");
		Run("click -10 10", "wait 1");
		Assert.Equal("BALLS", grey.tag);
		Assert.False(grey.GetComponent<Rigidbody>().isKinematic);
		// These are ten steps of 0.1 seconds. The range check needs "cup 1/2" at or after index 0
		// and no later than "cup 2/2", so both messages must appear and in that order. A missing
		// "cup 2/2" gives an upper bound of -1 and fails.
		var log = Run(Enumerable.Repeat("wait 0.1", 10).ToArray());
		Assert.InRange(log.IndexOf("cup 1/2"), 0, log.IndexOf("cup 2/2"));
		Assert.Equal(2, PlayerPrefs.GetInt("LEVEL"));
		Assert.True(UI.PE.activeInHierarchy && UI.LCPANEL.activeInHierarchy && !UI.levelno.enabled && !gamemanager.inst.canvas.activeInHierarchy);
		Run("wait 4");
		// Four seconds later the panel's alpha must be 0.8 to three decimal places.
		Assert.Equal(0.8f, UI.LCPANEL.GetComponent<UnityEngine.UI.Image>().color.a, 3);
		Assert.InRange(Camera.main.transform.position.y, 8.9f, 9.1f);
		Assert.False(Failed);
	}

	[Fact]
	public void NextAfterWinningLevel1LoadsScene2()
	{
		var log = Run("tap PlayBtn", "click -10 10", "wait 3", "tap NextBtn");
		Assert.Contains("(showNextAd)", log);
		Assert.Contains("(showInterstitial)", log);
		Assert.Equal(2, Scene);
		Assert.Equal("关卡 2", UI.levelno.text);
	}

	[Fact]
	public void ABallOnTheBombExplodesItAndFailsHalfASecondLater()
	{
		Run("tap PlayBtn", "click 0 15");
		while (!GameObject.Find("Explosion(Clone)")) Run("wait 0.02");
		var ball = GameObject.Find("BallB").GetComponent<Rigidbody>();
		Assert.True(ball.velocity.y > 0 && ball.constraints == RigidbodyConstraints.None);
		// Still running at 0.4 seconds after the explosion, and lost by 0.5 seconds.
		Run("wait 0.4");
		Assert.False(Failed);
		Run("wait 0.1");
		Assert.True(Failed && !UI.LCPANEL.activeInHierarchy && GameObject.Find("Explosion(Clone)"));
		Run("wait 0.2");
		Assert.Null(GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void SpikesFailTheLevelOnlyWhenTheLastBallIsLost()
	{
		Run("tap PlayBtn");
		var spike = GameObject.FindGameObjectWithTag("spike").transform.position;
		// Loops over a copy of colrdballs, so the loop still works if the game changes the list as
		// balls are destroyed.
		foreach (var ball in gamemanager.inst.colrdballs.ToList())
		{
			Assert.False(Failed);
			ball.transform.position = spike;
			Run("wait 0.02");
			Assert.True(ball == null);
		}
		Assert.True(Failed);
	}

	[Fact]
	public void AFailZoneFailsTheLevel03SecondsAfterABallEnters()
	{
		Run("tap PlayBtn");
		GameObject.Find("BallA").transform.position = GameObject.Find("FailZone").transform.position;
		Run("wait 0.3");
		Assert.False(Failed);
		Run("wait 0.02");
		Assert.True(Failed);
	}

	[Fact]
	public void TouchingBombsExplodeInTurn()
	{
		Run("tap PlayBtn");
		// The second bomb is placed at (0, 13, 0) with its own collider and BOMBEXP. After 0.12
		// seconds both explosions exist while the original Bomb remains, and 0.05 seconds later
		// both bombs are gone.
		var bomb = new GameObject("Bomb2") { tag = "BOMB", transform = { position = new Vector3(0, 13, 0) } };
		bomb.AddComponent<SphereCollider>();
		bomb.AddComponent<BOMBEXP>();
		Run("wait 0.12");
		Assert.Equal(2, Engine.objects.Count(g => g.name == "Explosion(Clone)"));
		Assert.NotNull(GameObject.Find("Bomb"));
		Run("wait 0.05");
		Assert.Null(GameObject.Find("Bomb") ?? GameObject.Find("Bomb2"));
	}

	[Fact]
	public void ABallBreaksTheGroupsOpen()
	{
		Run("tap PlayBtn");
		var groups = GameObject.FindGameObjectsWithTag("GROUP");
		Run("click 10 20", "wait 1.1");
		Assert.False(groups[0].GetComponent<Rigidbody>().isKinematic);
		Assert.True(groups[1].GetComponent<MeshRenderer>().enabled);
		// No ball may appear twice in colrdballs once the groups have opened.
		Assert.Equal(gamemanager.inst.colrdballs.Distinct(), gamemanager.inst.colrdballs);
		Run("wait 1");
		Assert.All(groups, g => Assert.False(g.GetComponent<MeshRenderer>().enabled || g.GetComponent<SphereCollider>().enabled ||
			g.GetComponent<GROUP>().ball.Any(b => !b.activeInHierarchy || b.GetComponent<Rigidbody>().isKinematic)));
	}

	[Fact]
	public void AClickThroughABallStartsTheRocket02SecondsLater()
	{
		Run("tap PlayBtn");
		var rocket = Engine.objects.First(g => g.GetComponent<ROCKET>() != null).transform;
		// The click at height 10.4 passes through a ball. At 0.15 seconds the rocket is still at x
		// = -10, and 0.7 seconds after the click it has reached -15 to one decimal place.
		Run("click -10 10.4", "wait 0.15");
		Assert.Equal(-10, rocket.position.x);
		Run("wait 0.55");
		Assert.Equal(-15, rocket.position.x, 1);
	}

	[Fact]
	public void HoldingTurnsTheRotators()
	{
		Run("tap PlayBtn", "hold 20 0 1", "hold 25 0 0.5");
		Assert.Equal(40, GameObject.FindGameObjectWithTag("ROTATOR").transform.eulerAngles.z, 1);
		Assert.Equal(-30, GameObject.FindGameObjectWithTag("ROT2").transform.eulerAngles.z, 1);
	}

	[Fact]
	public void RetryAfterALossReloadsTheSameScene()
	{
		Run("tap PlayBtn", "click 0 15", "wait 2");
		// Keeps the lost scene's UIMANAGER. A different instance after Retry proves the scene was
		// really reloaded, not just left at the same build index.
		var failed = UI;
		Assert.Contains("(showInterstitial)", Run("tap RetryBtn"));
		Assert.Equal(1, Scene);
		Assert.NotSame(failed, UI);
	}

	[Fact]
	public void BackHomeLoadsTheMenuKeepingOneBridge()
	{
		// Captured before leaving. After the menu loads, exactly one object carries
		// CSharpCallAndroid, and it must be this same one.
		var bridge = CSharpCallAndroid.Instance.gameObject;
		Assert.Contains("(showMainAd)", Run("tap PlayBtn", "tap BackHomeBtn"));
		Assert.Equal(0, Scene);
		Assert.Same(bridge, Assert.Single(Engine.objects, g => g.GetComponent<CSharpCallAndroid>() != null));
	}

	[Fact]
	public void ResetReloadsTheSameScene()
	{
		Run("tap PlayBtn");
		// A new UIMANAGER after Reset shows that scene 1 was loaded again.
		var before = UI;
		Assert.Contains("(showRewardAd)", Run("tap ResetBtn"));
		Assert.Equal(1, Scene);
		Assert.NotSame(before, UI);
	}

	[Fact]
	public void SoundButtonsSwap()
	{
		Run("tap PlayBtn", "tap SoundOnBtn");
		// Tapping one sound button removes it and shows the other.
		Assert.Null(GameObject.Find("SoundOnBtn"));
		Run("tap SoundOffBtn");
		Assert.NotNull(GameObject.Find("SoundOnBtn"));
		Assert.Null(GameObject.Find("SoundOffBtn"));
	}

	[Fact]
	public void IsSkipReturnsTheActivitysAnswer()
	{
		Assert.Equal(0, CSharpCallAndroid.Instance.IsSkip());
		// IsSkip returns whatever skip value the activity currently holds.
		UnityPlayer.currentActivity.skip = 1;
		Assert.Equal(1, CSharpCallAndroid.Instance.IsSkip());
	}
}
