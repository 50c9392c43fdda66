// The start. It does Unity's part for the scripts: it lists the levels for MadLevel, builds each scene
// that SceneManager hands over as its scene file would (objects, tags, the scripts' fields), and runs
// frames: the menu, the first level played to its end, the next level, and an upgrade bought.
using System;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Register has to run before the first LoadScene: it hands Build to SceneManager.build, and
// without it a load would only destroy the old objects and print the scene name.
Scenes.Register();
SceneManager.LoadScene("Menu");
// Objects built by a load get Awake and Start only in the next engine frame, so this one 0.1 s
// frame runs them after Build has filled in their fields.
Scenes.Run(0.1f);
ShowMenu("first launch");
MadLevel.LoadLevelByName("Level 1");
Scenes.Run(0.1f);
ShowLevel("level start");
Input.axes["Horizontal"] = 1;
// FindObjectOfType sees only components on active objects, so the ally script is found only once
// the level start has activated slot 1; the loop after it runs 0.1 s frames until istopDist turns
// true and has no other exit.
var ally = Object.FindObjectOfType<AllyDist>();
while (!ally.istopDist) Scenes.Run(0.1f);
Input.axes["Horizontal"] = 0;
// The loop below waits frame by frame for the success canvas to open, and the one after waits
// until MadLevel has moved off Level 1.
ShowLevel("ally reached");
while (!AnimalGameController.ins._successCanvas.activeSelf) Scenes.Run(0.1f);
ShowLevel("level success");
while (MadLevel.currentLevelName == "Level 1") Scenes.Run(0.1f);
// The scene change ends the loop above in the frame it happens; this extra frame lets the new
// scene's scripts run Awake and Start before ShowLevel reads them.
Scenes.Run(0.1f);
ShowLevel("next level");
AnimalGameController.ins.LoadSceneNew("Menu");
Scenes.Run(0.1f);
Object.FindObjectOfType<SpiderMenu>().ButtonPriceAttack();
ShowMenu("attack bought");

static void ShowMenu(string step)
{
    var m = Object.FindObjectOfType<SpiderMenu>();
    Console.WriteLine($"[{step}] score {m._TotalScore.text}; prices {m._Priceattack.text}, {m._PriceDefence.text}, " +
        $"{m._PriceHealth.text}; bars {m._AttackBar.fillAmount}, {m._DefenceBar.fillAmount}, {m._HealthBar.fillAmount}");
}

static void ShowLevel(string step)
{
    var g = AnimalGameController.ins;
    Console.WriteLine($"[{step}] {MadLevel.currentLevelName}: score {g._SuccessScore.text}; health {g.Health.fillAmount}; " +
        $"success canvas {(g._successCanvas.activeSelf ? "open" : "closed")}; controls {(g.MobileControl.enabled ? "on" : "off")}");
}

/// <summary>
/// Plays the part of the scene files and the player loop: Build makes a scene's objects and sets
/// their fields, and Run steps the engine.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.build = Build;
        // Both levels share the Game scene and the Forest group, so Level 2 is next in group after
        // Level 1 and nothing follows Level 2; the tests expect the arguments to pick the level
        // slot.
        MadLevel.levels = new List<MadLevel.Level>
        {
            new MadLevel.Level { name = "Level 1", scene = "Game", arguments = "1", group = "Forest" },
            new MadLevel.Level { name = "Level 2", scene = "Game", arguments = "2", group = "Forest" },
        };
    }

    public static void Run(float seconds)
    {
        // Runs Math.Round(seconds × 10) frames of 0.1 s: Run(2.4f) is 24 frames, Run(101) is 1010,
        // and anything under 0.05 s runs none.
        for (int i = 0; i < Math.Round(seconds * 10); i++) Engine.Frame(0.1f);
    }

    /// <summary>
    /// Any other name, such as the empty name or an extension scene, builds nothing and leaves an
    /// empty scene.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "Menu") Menu();
        if (scene == "Game") Game();
    }

    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Inactive objects are skipped by Find, FindObjectOfType and the frame loop, and their scripts
    /// get Awake only when SetActive(true) is called.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    static void Menu()
    {
        var menu = Make<SpiderMenu>("Menu");
        // These strings name PlayerPrefs keys: the tests save AttackPrice and HealthBar under them
        // and the menu shows those values.
        menu._StartGame = "StartGame";
        menu.atkPoints = "AttackPrice";
        menu.defPoints = "DefencePrice";
        menu.helthPoints = "HealthPrice";
        menu._atkBar = "AttackBar";
        menu._DefBar = "DefenceBar";
        menu._HelBar = "HealthBar";
        menu._AttackBar = Make<Image>("Attack Bar");
        menu._DefenceBar = Make<Image>("Defence Bar");
        menu._HealthBar = Make<Image>("Health Bar");
        menu._Priceattack = Make<Text>("Attack Price");
        menu._PriceDefence = Make<Text>("Defence Price");
        menu._PriceHealth = Make<Text>("Health Price");
        menu._TotalScore = Make<Text>("Total Score");
        menu.MusicSlider = Make<Slider>("Music Slider");
        menu.VlumeSlider = Make<Slider>("Sound Slider");
        menu.MusicSource = Make<AudioSource>("Music Source");
        menu.VolumeSurce = Make<AudioSource>("Sound Source");
        // Two level buttons, locked at first; the tests expect the one whose MyIndex equals the
        // saved Active value to become interactable.
        for (int i = 0; i < 2; i++)
        {
            var button = Make<Button>("Level Button " + i);
            button.interactable = false;
            button.gameObject.AddComponent<LevelSelection>().MyIndex = i;
        }
    }

    static void Game()
    {
        var player = new GameObject("Spider") { tag = "Player" };
        var status = player.AddComponent<StatusC>();
        status.characterName = "Spider";
        status.health = status.maxHealth = 100;
        var power = player.AddComponent<PAttackPower>();
        power.atkC = "AttackBar";
        power.DefC = "DefenceBar";
        power.HelthC = "HealthBar";
        player.AddComponent<PlayerFunctions>().sl = Make<Slider>("Health Slider");
        player.AddComponent<PlayerInputControllerC>();
        player.AddComponent<CharacterMotorC>();
        player.AddComponent<PlayerMovement>();
        player.AddComponent<AudioSource>();
        player.AddComponent<PlaySound>();
        new GameObject("Main Camera") { tag = "MainCamera" };
        Make<AudioSource>("Music Source");

        var game = Make<AnimalGameController>("Game Controller");
        game._player = player;
        game.MobileControl = Make<Canvas>("Mobile Controls");
        game.MapC = new GameObject("Map");
        game._successCanvas = Hidden("Success Canvas");
        game._failCanvas = Hidden("Fail Canvas");
        game._pauseCanvas = Hidden("Pause Canvas");
        game._SuccessScore = Make<Text>("Success Score");
        game._FailScore = Make<Text>("Fail Score");
        game.Health = Make<Image>("Health");
        // One entry per level slot (0 to 2); on Level 2 the tests expect the health bar to start
        // at 100 / 150 and OK to raise maxHealth to 150.
        game.playerhealth = new[] { 100, 100, 150 };
        game.playerhealthf = new[] { 100f, 100f, 150f };
        game.PlayerPositions = new Transform[3];
        game.Levels = new GameObject[3];
        game.LevelIns = new GameObject[3];
        // Slot i puts its start at x = i; the tests expect the chosen slot's two hidden objects to
        // be activated at the level start.
        for (int i = 0; i < 3; i++)
        {
            game.PlayerPositions[i] = new GameObject("Start " + i).transform;
            game.PlayerPositions[i].position = new Vector3(i, 0, 0);
            game.Levels[i] = Hidden("Level " + i);
            game.LevelIns[i] = Hidden("Level Objects " + i);
        }

        // Level 1: the spider walks to its ally.
        var ally = game.Levels[1].AddComponent<AllyDist>();
        ally.Spider = player.transform;
        ally.Ally_Spider = new GameObject("Ally Spider").transform;
        // The ally stands at x = 9, 8 units from Start 1 at x = 1, well outside the stop distance
        // of 2.
        ally.Ally_Spider.position = new Vector3(9, 0, 0);
        ally.StopDist = 2;
        ally.AllyCamera = Hidden("Ally Camera");
        ally.AllyParticales = Hidden("Ally Particles");

        // Level 2: the spider hunts three animals, counted under their names.
        var hunt = game.Levels[2].AddComponent<LevelManager>();
        hunt.TotalTargets = 3;
        hunt.TimeDelayEvent = 1;
        hunt.StartFunc = new UnityEvent();
        hunt.StartFunc.AddListener(() => MonoBehaviour.print("Hunt the ant, the bee and the fly"));
        hunt.text1 = Make<Text>("Ant Count");
        hunt.text2 = Make<Text>("Bee Count");
        hunt.text3 = Make<Text>("Fly Count");
        hunt.G1 = Animal("Ant");
        hunt.G2 = Animal("Bee");
        hunt.G3 = Animal("Fly");
        hunt.t1bool = hunt.t2bool = hunt.t3bool = true;
        game.Levels[2].AddComponent<Target>().Animalobj = hunt.G1;

        // A wasp that patrols while the spider is near, and faces it.
        var wasp = new GameObject("Wasp");
        // The wasp sits outside every slot, so it is active in both levels; at z = 20 it is 20
        // units from a spider at the origin, inside the 25 the patrol test uses.
        wasp.transform.position = new Vector3(0, 0, 20);
        wasp.AddComponent<PatrollingAiWaypointC>();
        wasp.AddComponent<PlayerAhead>();
        wasp.AddComponent<lookAt>().TargetActive = player.transform;
    }

    static GameObject Animal(string name)
    {
        var animal = new GameObject(name);
        animal.AddComponent<StatusC>().characterName = name;
        return animal;
    }
}
