// One test for each thing the scripts do, on the scenes that the example builds, then the rules they rest on.
// The engine stand-in is static state: the tests of this one class run one at a time, each from a clean state.
using System;
using System.IO;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// xUnit makes a new instance for each test, so the constructor runs before every test, as it must,
/// because the engine keeps objects, prefs, time and input in static fields.
/// </summary>
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    string Log => log.ToString();

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Input.axes.Clear();
        Scenes.Register();
        // Register first builds a fresh level list, undoing an added extension; loading a name
        // Build ignores then destroys the last test's objects and makes none, and their coroutines
        // are dropped when they come due, since the owner counts as null.
        SceneManager.LoadScene("");
        // Output is captured only from here on, so Assert.Contains sees just this test's ads,
        // OpenURL, Quit, sound and print lines.
        Console.SetOut(log);
    }

    static T Find<T>() => Object.FindObjectOfType<T>();

    static GameObject Player => GameObject.FindWithTag("Player");

    /// <summary>
    /// The score is saved before the load so the menu sees it, and one frame runs the menu's Awake
    /// and Start.
    /// </summary>
    static SpiderMenu Menu(int score)
    {
        PlayerPrefs.SetInt("TotalScore", score);
        SceneManager.LoadScene("Menu");
        Scenes.Run(0.1f);
        return Find<SpiderMenu>();
    }

    /// <summary>
    /// Loads through MadLevel so the current level and its arguments are set, then runs one frame
    /// for Awake and Start.
    /// </summary>
    static AnimalGameController Level(string name)
    {
        MadLevel.LoadLevelByName(name);
        Scenes.Run(0.1f);
        return AnimalGameController.ins;
    }

    static string[] Prices(SpiderMenu m) => new[] { m._Priceattack.text, m._PriceDefence.text, m._PriceHealth.text };

    /// <summary>
    /// Controls off means all four at once: mobile canvas disabled, unableToMove set, motor
    /// disabled and map hidden.
    /// </summary>
    static void AssertControls(AnimalGameController game, bool on)
    {
        Assert.Equal(on, game.MobileControl.enabled);
        Assert.Equal(!on, Player.GetComponent<PlayerInputControllerC>().unableToMove);
        Assert.Equal(on, Player.GetComponent<CharacterMotorC>().enabled);
        Assert.Equal(on, game.MapC.activeSelf);
    }

    [Fact]
    public void MenuStartSavesDefaultsOnFirstLaunchOnly()
    {
        var menu = Menu(70);
        Assert.Contains("Ads: initialize", Log);
        Assert.Equal(new[] { "$ 50", "$ 50", "$ 50" }, Prices(menu));
        Assert.Equal("70", menu._TotalScore.text);
        Assert.Equal(new[] { 0.1f, 0.1f, 0.1f }, new[] { menu._AttackBar.fillAmount, menu._DefenceBar.fillAmount, menu._HealthBar.fillAmount });
        // With prices already saved, the second load keeps them: 200 for attack and 0.5 for the
        // health bar, the others staying at 50.
        PlayerPrefs.SetInt("AttackPrice", 200);
        PlayerPrefs.SetFloat("HealthBar", 0.5f);
        menu = Menu(70);
        Assert.Equal(new[] { "$ 200", "$ 50", "$ 50" }, Prices(menu));
        Assert.Equal(0.5f, menu._HealthBar.fillAmount);
    }

    [Fact]
    public void BuyingUpgradesSpendsTheScoreAndDoublesThePrices()
    {
        // 150 pays three upgrades of 50: 150 − 3 × 50 = 0; each price doubles to 100 and each bar
        // goes from 0.1 to 0.3, compared to three decimals since float sums are not exact.
        var menu = Menu(150);
        menu.ButtonPriceAttack();
        menu.ButtonPriceDefence();
        menu.ButtonPriceHealth();
        Assert.Equal("0", menu._TotalScore.text);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalScore"));
        Assert.Equal(new[] { "$ 100", "$ 100", "$ 100" }, Prices(menu));
        Assert.Equal(100, PlayerPrefs.GetInt("HealthPrice"));
        Assert.Equal(0.3, menu._DefenceBar.fillAmount, 3);
        Assert.Equal(0.3, PlayerPrefs.GetFloat("AttackBar"), 3);
    }

    [Fact]
    public void PurchaseIsRefusedWhenScoreIsShortOrBarIsFull()
    {
        // 40 is short of the 50 price, so nothing changes; then a full health bar (1) refuses the
        // purchase even with 500.
        var menu = Menu(40);
        menu.ButtonPriceAttack();
        Assert.Equal(40, PlayerPrefs.GetInt("TotalScore"));
        Assert.Equal(0.1, menu._AttackBar.fillAmount, 3);
        PlayerPrefs.SetFloat("HealthBar", 1);
        menu = Menu(500);
        menu.ButtonPriceHealth();
        Assert.Equal(new[] { "$ 50", "$ 50", "$ 50" }, Prices(menu));
        Assert.Equal("500", menu._TotalScore.text);
    }

    [Fact]
    public void MenuButtonsAndSliders()
    {
        var menu = Menu(0);
        menu.MusicSlider.value = 0.25f;
        menu.VlumeSlider.value = 0.75f;
        Scenes.Run(0.1f);
        Assert.Equal(0.25f, menu.MusicSource.volume);
        Assert.Equal(0.75f, menu.VolumeSurce.volume);
        menu.LinkButton("https://example.com");
        menu.Exit();
        Assert.Contains("OpenURL https://example.com", Log);
        Assert.Contains("Quit", Log);
        menu.Play("Game");
        Assert.NotNull(Find<AnimalGameController>());
    }

    [Fact]
    public void LevelSelectionEnablesTheSavedActiveButton()
    {
        PlayerPrefs.SetInt("Active", 1);
        Menu(0);
        Assert.False(GameObject.Find("Level Button 0").GetComponent<Button>().interactable);
        Assert.True(GameObject.Find("Level Button 1").GetComponent<Button>().interactable);
    }

    [Fact]
    public void LevelStartPlacesThePlayerAndAsksForAds()
    {
        PlayerPrefs.SetInt("TotalScore", 70);
        Time.timeScale = 0;
        var game = Level("Level 2");
        Assert.Equal(2, Player.transform.position.x);
        Assert.True(game.Levels[2].activeSelf && game.LevelIns[2].activeSelf && !game.Levels[1].activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("70", game._SuccessScore.text);
        Assert.Equal("70", game._FailScore.text);
        Assert.Contains("ShowInterstitial(1)", Log);
        Assert.Contains("ShowBanner(4)", Log);
        Assert.DoesNotContain("ShowInterstitial(0)", Log);
        // Run(101) is 1010 frames; the second interstitial is expected only after this long wait,
        // not at the start.
        Scenes.Run(101);
        Assert.Contains("ShowInterstitial(0)", Log);
    }

    [Fact]
    public void HealthBarFollowsThePlayerAndOkRefillsIt()
    {
        var game = Level("Level 2");
        // Health 100 against slot 2's 150 gives a fill of about 0.667.
        Assert.Equal(100 / 150.0, game.Health.fillAmount, 3);
        game.OK();
        Scenes.Run(0.1f);
        Assert.Equal(150, Player.GetComponent<StatusC>().maxHealth);
        Assert.Equal(1, game.Health.fillAmount);
    }

    [Fact]
    public void LevelSuccessAddsTheBonusSavesAndLoadsTheNextLevel()
    {
        var game = Level("Level 1");
        game.LevelUp(true);
        AssertControls(game, false);
        // The success canvas is expected after 2.4 s and by 2.6 s; with no saved score the text
        // reads 50, and completion is saved under the level name plus _completed.
        Scenes.Run(2.4f);
        Assert.False(game._successCanvas.activeSelf);
        Scenes.Run(0.2f);
        Assert.True(game._successCanvas.activeSelf);
        Assert.Equal("50", game._SuccessScore.text);
        Assert.Equal("50", game._FailScore.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Level 1_completed"));
        // 4.9 s after LevelUp the current level is expected to be Level 2, the next in the Forest
        // group.
        Scenes.Run(2.3f);
        Assert.Equal("Level 2", MadLevel.currentLevelName);
    }

    [Fact]
    public void CompletedLevelGoesToItsExtensionBeforeTheNextLevel()
    {
        // Build makes nothing for Cutscene, and MadLevel's Continue loads an extension without
        // changing the current level, so Level 1 is expected to stay current.
        MadLevel.levels[0].extension = new[] { "Cutscene" };
        Level("Level 1").LevelUp(true);
        Scenes.Run(5);
        Assert.Contains("Scene Cutscene", Log);
        Assert.Equal("Level 1", MadLevel.currentLevelName);
    }

    [Fact]
    public void LevelFailOpensTheFailCanvasLater()
    {
        var game = Level("Level 1");
        game.LevelFail(true);
        AssertControls(game, false);
        Scenes.Run(2.4f);
        Assert.False(game._failCanvas.activeSelf);
        Scenes.Run(0.2f);
        Assert.True(game._failCanvas.activeSelf);
    }

    [Fact]
    public void PauseFreezesTimeOneSecondLaterAndResumeRestoresIt()
    {
        var game = Level("Level 1");
        game.Pause();
        Assert.Contains("HideBanner", Log);
        AssertControls(game, false);
        Assert.True(game._pauseCanvas.activeSelf);
        // The freeze comes between 0.9 s and 1.1 s after Pause; once the time scale is 0, Frame
        // adds nothing to Time.time.
        Scenes.Run(0.9f);
        Assert.Equal(1, Time.timeScale);
        Scenes.Run(0.2f);
        Assert.Equal(0, Time.timeScale);
        game.Resume();
        AssertControls(game, true);
        Assert.False(game._pauseCanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Resuming 0.5 s after a pause must leave time running: the delayed freeze is not expected
        // to fire a second later.
        game.Pause();
        Scenes.Run(0.5f);
        game.Resume();
        Scenes.Run(1f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelButtons()
    {
        var game = Level("Level 1");
        game.Destrbj();
        Assert.Null(GameObject.Find("Music Source"));
        game.LinkButton("https://example.com");
        Assert.Contains("OpenURL https://example.com", Log);
        game.LoadSceneNew("Menu");
        Assert.Contains("ShowInterstitial(2)", Log);
        Assert.NotNull(Find<SpiderMenu>());
    }

    [Fact]
    public void ReachingTheAllyRunsTheEndingOnce()
    {
        var game = Level("Level 1");
        var ally = Find<AllyDist>();
        // x = 8 is 1 unit from the ally at x = 9, inside the stop distance 2; the expected steps
        // fall by 1.7 s, 3.3 s, 6.9 s and 9.6 s after the move.
        Player.transform.position = new Vector3(8, 0, 0);
        Scenes.Run(1.4f);
        Assert.True(ally._MainCam.activeSelf);
        Scenes.Run(0.3f);
        Assert.False(ally._MainCam.activeSelf);
        Assert.True(ally.AllyCamera.activeSelf);
        Assert.False(ally.AllyParticales.activeSelf);
        Scenes.Run(1.6f);
        Assert.True(ally.AllyParticales.activeSelf);
        Assert.True(game.MobileControl.enabled);
        Scenes.Run(3.6f);
        Assert.False(game.MobileControl.enabled);
        Scenes.Run(2.7f);
        Assert.Equal(50, PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void HuntCountersStartEventAndTargetsEndTheLevelOnce()
    {
        PlayerPrefs.SetInt("Ant", 2);
        PlayerPrefs.SetInt("Fly", 4);
        Level("Level 2");
        var hunt = Find<LevelManager>();
        Scenes.Run(0.1f);
        Assert.Equal(new[] { "2", "0", "4" }, new[] { hunt.text1.text, hunt.text2.text, hunt.text3.text });
        // After the level frame and two more runs the clock has moved 1.0 s, too early for the
        // start event; 0.3 s later, past TimeDelayEvent = 1, it has printed.
        Scenes.Run(0.8f);
        Assert.DoesNotContain("Hunt", Log);
        Scenes.Run(0.3f);
        Assert.Contains("Hunt", Log);
        // Setting LevelTargets to TotalTargets (3) is expected to end the level: controls off and
        // 150 saved within a second, 250 two seconds later.
        hunt.LevelTargets = 3;
        Scenes.Run(1);
        Assert.False(AnimalGameController.ins.MobileControl.enabled);
        Assert.Equal(150, PlayerPrefs.GetInt("TotalScore"));
        Scenes.Run(2);
        Assert.Equal(250, PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void AttackPowerComesFromTheSavedBars()
    {
        // Loading without a frame lets the test set attack and defence to 7 before Start; with no
        // saved bars Start is expected to give 0, 0 and health 100.
        MadLevel.LoadLevelByName("Level 1");
        var status = Player.GetComponent<StatusC>();
        status.atk = status.def = 7;
        Scenes.Run(0.1f);
        Assert.Equal(new[] { 0, 0, 100, 100 }, new[] { status.atk, status.def, status.health, status.maxHealth });
        PlayerPrefs.SetFloat("AttackBar", 0.5f);
        PlayerPrefs.SetFloat("DefenceBar", 0.27f);
        PlayerPrefs.SetFloat("HealthBar", 0.5f);
        Level("Level 1");
        status = Player.GetComponent<StatusC>();
        // Bars 0.5, 0.27 and 0.5 are expected to give attack 5, defence 2 and health 185.
        Assert.Equal(new[] { 5, 2, 185, 185 }, new[] { status.atk, status.def, status.health, status.maxHealth });
    }

    [Fact]
    public void PatrolStopsBeyond25UnitsAndResumesInside()
    {
        Level("Level 1");
        var patrol = Find<PatrollingAiWaypointC>();
        // The wasp is at z = 20: z = −10 is 30 units off, z = 0 is 20, and z = −5 exactly 25,
        // which still counts as near.
        Player.transform.position = new Vector3(0, 0, -10);
        Scenes.Run(0.1f);
        Assert.False(patrol.enabled);
        Assert.Equal(2, patrol.idleDuration);
        Player.transform.position = new Vector3(0, 0, 0);
        Scenes.Run(0.1f);
        Assert.True(patrol.enabled);
        Assert.Equal(0, patrol.idleDuration);
        Player.transform.position = new Vector3(0, 0, -5);
        Scenes.Run(0.1f);
        Assert.True(patrol.enabled);
    }

    [Fact]
    public void PlayerSliderAndEatUpTrigger()
    {
        Level("Level 1");
        Player.GetComponent<StatusC>().health = 60;
        Player.GetComponent<StatusC>().maxHealth = 120;
        Scenes.Run(0.1f);
        Assert.Equal(0.5, Find<PlayerFunctions>().sl.value, 3);
        var food = new GameObject("Fly") { tag = "EatUp" }.AddComponent<Collider>();
        // SendMessage calls the method on every script of the spider; only the collider tagged
        // EatUp is expected to print, on entry and on exit.
        Player.SendMessage("OnTriggerEnter", food);
        Player.SendMessage("OnTriggerExit", new GameObject("Stone").AddComponent<Collider>());
        Assert.Contains("EatAble", Log);
        Assert.DoesNotContain("Exit EatAble", Log);
        Player.SendMessage("OnTriggerExit", food);
        Assert.Contains("Exit EatAble", Log);
    }

    [Fact]
    public void TargetCopiesItsAnimalsName()
    {
        Level("Level 2");
        Scenes.Run(0.1f);
        Assert.Equal("Ant", Find<Target>().Animalname);
    }

    [Fact]
    public void LookAtTurnsTowardItsTargetUntilCleared()
    {
        Level("Level 1");
        var wasp = Find<lookAt>();
        var ally = GameObject.Find("Ally Spider").transform;
        // After one frame facing the ally at (9, 0, 0), the target is cleared and the ally moved;
        // going forward by the distance to the old spot (√481 ≈ 21.93) must land there, so the
        // wasp did not turn again.
        wasp.SetTarget(ally);
        Scenes.Run(0.1f);
        wasp.SetTarget(null);
        ally.position = new Vector3(-9, 0, 0);
        Scenes.Run(0.1f);
        var allyWas = new Vector3(9, 0, 0);
        wasp.transform.Translate(0, 0, Vector3.Distance(wasp.transform.position, allyWas));
        Assert.True(Vector3.Distance(wasp.transform.position, allyWas) < 0.001f);
    }

    [Fact]
    public void PlaySoundCountsTheDelayInSamples()
    {
        Level("Level 1");
        var sound = Find<PlaySound>();
        // A string and a float delay are both accepted; 0.5 s and 0.25 s give 22050 and 11025
        // samples, 44100 a second.
        sound.PlayCompleteSound("0.5");
        sound.PlayCompleteSound(0.25f);
        Assert.Contains("Spider plays after 22050 samples", Log);
        Assert.Contains("Spider plays after 11025 samples", Log);
    }

    [Fact]
    public void PlayerMovesByTheAxes()
    {
        Level("Level 1");
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = -0.5f;
        // Ten 0.1 s frames from Start 1 at x = 1: the expected x = 4 and z = −1.5 match 3 units a
        // second times each axis value, with y untouched.
        Scenes.Run(1);
        var p = Player.transform.position;
        Assert.Equal(4, p.x, 3);
        Assert.Equal(0, p.y);
        Assert.Equal(-1.5, p.z, 3);
    }
}
