// Does the engine's part: builds the scenes, wires the scripts and runs a frame a line typed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public static class Program
{
    /// <summary>
    /// These fields are public so the tests, through using static Program, can reach the scene's
    /// objects. Each build of Level1 reassigns them, so an object from an earlier build is no
    /// longer in Engine.objects.
    /// </summary>
    public static GameObject player, legsBefore, legsAfter, camera, model, shadow, portal, pauseMenu, video, panel;
    static PauseScript pause;

    public static void Main()
    {
        Start();
        // The quit flag is checked before each read, so no line is read after a quit. The end of
        // input also ends the loop.
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Step(line));
        if (Application.quitting) Console.WriteLine("The game quit.");
    }

    public static void Start()
    {
        // The builder must be set first. LoadScene only records the scene name, and the first
        // Frame does the building, so nothing exists until Step has run once.
        Engine.build = Build;
        SceneManager.LoadScene("Loading");
    }

    public static string Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] buttons = { "OpenPause", "ClosePause", "QuitTheGame" };
        // Words that name PauseScript methods are called by reflection before the frame runs,
        // standing in for UI buttons. Intersect drops repeats, so a button typed twice runs once.
        foreach (var button in words.Intersect(buttons)) typeof(PauseScript).GetMethod(button).Invoke(pause, null);
        // Every other word must be a KeyCode name, matched case-sensitively, so "w" makes
        // Enum.Parse throw. Keys count as held for this one 0.1 s frame only.
        Engine.Frame(0.1f, words.Except(buttons).Select(Enum.Parse<KeyCode>));
        // Each object is reported by name, on or off, position and y angle, for example " Player
        // on (0, 0, 0) 0deg".
        return $"{Time.time:0.0}s {Engine.scene}" + string.Concat(Engine.objects.Select(o =>
            $" {o.name} {(o.activeSelf ? "on" : "off")} {o.transform.position} {o.transform.rotation.angle:0}deg"));
    }

    static GameObject Make(string name, float z = 0, string tag = "Untagged", float radius = 0, bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(0, 0, z);
        if (radius > 0) o.AddComponent<Collider>().radius = radius;
        o.SetActive(active);
        return o;
    }

    static void Build(string scene)
    {
        if (scene == "Loading") Make("LoadingScreen").AddComponent<LoadGame>().level = "Level1";
        // Any other scene name, such as Level2, builds nothing and leaves the scene empty.
        if (scene != "Level1") return;
        player = Make("Player", radius: 0.5f);
        player.AddComponent<Rigidbody>();
        var move = player.AddComponent<Player_Move>();
        (move.legsBefore, move.legsAfter, move.nextLevel) = (legsBefore = Make("LegsBefore"), legsAfter = Make("LegsAfter", active: false), "Level2");
        var projectile = Make("Shot", radius: 0.1f);
        projectile.GetComponent<Collider>().isTrigger = true;
        projectile.AddComponent<Projectile_Colls>().fireSpeed = 10;
        // Frame only visits objects in Engine.objects, so this template neither collides nor runs
        // its script. Copies made with Instantiate are added back by the GameObject constructor.
        Engine.objects.Remove(projectile); // a prefab: an asset, not in the scene
        var blaster = player.AddComponent<FireBlaster>();
        (blaster.projectile, blaster.spawnPosition, blaster.portal) = (projectile, player.transform, portal = Make("Portal", -2.4f, "Portal", 0.5f, false));
        var helper = player.AddComponent<Helper_Colls>();
        (helper.model, helper.shadow) = (model = Make("Model"), shadow = Make("Shadow"));
        camera = Make("Camera");
        camera.AddComponent<Camera_Follow>().player = player;
        // Walls are large spheres, so their near side is nearly flat: 3 ahead and 3 behind.
        Make("Wall", 23, "Wall", 20);
        Make("PortalWall", -23, "PortalWall", 20);
        pause = Make("Pause").AddComponent<PauseScript>();
        (pause.pauseMenu, pause.player) = (pauseMenu = Make("PauseMenu", active: false), player);
        var end = (video = Make("Video", active: false)).AddComponent<Cutscene_End>();
        (end.videoPlayerObj, end.player, end.cutscenePanel) = (video.AddComponent<VideoPlayer>(), player, panel = Make("Panel", active: false));
        // The stub VideoPlayer raises loopPointReached once its played time reaches this length,
        // which takes about 20 frames of 0.1 s.
        end.videoPlayerObj.length = 2;
        var lifetime = portal.AddComponent<Portal_Lifetime>();
        (lifetime.playCutscene, lifetime.cutscene, lifetime.cutscenePanel, lifetime.player) = (true, video, panel, player);
    }
}
