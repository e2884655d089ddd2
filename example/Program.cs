// The start: does Unity's part for one level, one 0.1 s frame per line of input.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static fields hold the objects Load builds, so Step and the tests can read them after every
/// frame.
/// </summary>
public static class Level
{
    public static bool quit;
    public static Transform player, camera;
    public static Text crystals;
    public static TextMeshProUGUI dialogue;
    public static PauseMenu pause;

    /// <summary>
    /// This subscribes once per process and Load only resets the flag, so Application.Quit after
    /// any Load still ends Main's loop.
    /// </summary>
    static Level() => Application.quitting += () => quit = true;

    static void Main()
    {
        Load();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Step(line));
    }

    /// <summary>
    /// Every object made here gets a Collider2D, which Step passes as the other collider when a
    /// touch or leave names it.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.AddComponent<Collider2D>();
        return made;
    }

    public static void Load()
    {
        // Clearing the scene, the pending Invokes and timeScale first lets Load run again on a
        // fresh level, as each test does.
        Engine.Clear();
        quit = false;
        SceneManager.LoadScene(1);
        Gamepad.current = new Gamepad();
        // Ground is the only object on layer 8, and its 1000 by 1 box at y -1 has its top edge at
        // -0.5.
        var ground = new GameObject("Ground") { layer = 8 };
        ground.transform.position = new Vector3(0, -1, 0);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(1000, 1);
        var fallDetector = Make("FallDetector", "FallDetector");
        fallDetector.transform.position = new Vector3(0, -20, 0);
        Make("Crystal1", "crystal");
        Make("Crystal2", "crystal");
        Make("Checkpoint", "Checkpoint");
        var npc = Make("NPC");
        npc.AddComponent<DialogueText>();
        new GameObject("Square").transform.SetParent(npc.transform);
        dialogue = new GameObject("Bubble text").AddComponent<TextMeshProUGUI>();
        dialogue.transform.SetParent(npc.transform);
        Make("End").AddComponent<Endcheckscript>();
        var body = Make("Player", "Player");
        player = body.transform;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        var controller = body.AddComponent<PlayerController>();
        // The check point is the player itself: at y 0 the ground box is 0.5 below, inside the 0.6
        // radius, so OverlapCircle finds it, and the mask 1 << 8 is 256, which is layer 8 only.
        controller.groundCheck = player;
        controller.groundCheckRadius = 0.6f;
        controller.groundLayer = new LayerMask { value = 1 << 8 };
        controller.fallDetector = fallDetector;
        crystals = new GameObject("Crystal count").AddComponent<Text>();
        crystals.text = "Crystals:0";
        // Crystaltext is a non-public instance field, so reflection sets it; if GetField finds no
        // such field it gives null and SetValue throws.
        typeof(CrystalManager).GetField("Crystaltext", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(body.AddComponent<CrystalManager>(), crystals);
        var follower = new GameObject("Main Camera").AddComponent<CameraController>();
        camera = follower.transform;
        follower.Player = body;
        follower.offset = 2;
        follower.offsetSmoothing = 2;
        pause = new GameObject("Canvas").AddComponent<PauseMenu>();
        pause.Pausemenu = new GameObject("Pausemenu");
        // A zero-length frame runs every Start and the first Update before any input, and moves
        // nothing.
        Engine.Frame(0);
    }

    public static string Step(string line)
    {
        // Split with no arguments breaks on whitespace, so an empty line gives one empty word that
        // matches nothing, and the frame runs with no input.
        var words = line.Split();
        for (int i = 0; i < words.Length; i++)
        {
            var word = words[i];
            if (word == "left" || word == "right")
                Input.axes["Horizontal"] = word == "left" ? -1 : 1;
            else if (word == "jump" || word == "z" || word == "escape")
                Input.pressed.Add(char.ToUpper(word[0]) + word[1..]);
            else if (word == "a")
                Gamepad.current.aButton.wasPressedThisFrame = true;
            else if ((word == "touch" || word == "leave") && i + 1 < words.Length && GameObject.Find(words[++i]) is { } other)
            {
                var message = word == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                other.SendMessage(message, player.GetComponent<Collider2D>());
                player.gameObject.SendMessage(message, other.transform.GetComponent<Collider2D>());
            }
            else if (word == "menu" && pause.Pausemenu.activeSelf)
                PauseMenu.LoadMainMenu();
            else if (word == "quit" && pause.Pausemenu.activeSelf)
                PauseMenu.Quit();
        }
        Engine.Frame(0.1f);
        var scene = SceneManager.GetActiveScene();
        // A null scene name, as after LoadScene by index, prints the build index instead.
        return $"{player.position.x:0.##} {player.position.y:0.##} {camera.position.x:0.##} {crystals.text} {(dialogue.enabled ? dialogue.text : "-")} {Time.timeScale} {scene.name ?? scene.buildIndex + ""}";
    }
}
