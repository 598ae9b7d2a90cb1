// Stands in for the engine's scene and player loop: builds the level and plays a frame a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        Application.quitting += () => Environment.Exit(0);
        GameObject[] level = Load();
        // Reads frames until standard input ends, then exits; each line is one frame and prints
        // one status line.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Play(level, line);
            Console.WriteLine(Show(level));
        }
    }

    // Build index 1, between the menu and the credits.
    public static GameObject[] Load()
    {
        // Loading unloads every object made so far, so this must come before the Make calls below;
        // a repeated Load drops the previous level, whose objects then compare equal to null.
        SceneManager.LoadScene(1);
        // Time scale and keys are static and may still hold a paused game or the keys of a
        // previous run; the empty key set also makes the first key given next count as pressed.
        Time.timeScale = 1;
        Input.SetKeys([]);

        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.animator = player.AddComponent<Animator>();
        movement.slimeMove = player.AddComponent<AudioSource>();
        movement.slimeJump = player.AddComponent<AudioSource>();
        movement.rayOffset = new Vector3(0.4f, 0, 0);
        // Bit 8 matches the ground's layer 8, since Physics2D.Raycast tests layerMask & 1 <<
        // layer: 256 & 256 is nonzero.
        movement.groundLayer = 1 << 8;
        GameObject ground = Make("Ground", 0, -1);
        ground.layer = 8;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(200, 1);

        Make("GameManager").AddComponent<GameManager>();
        Make("Canvas").AddComponent<CanvasScript>();
        GameCanvas pause = Make("PauseCanvas").AddComponent<GameCanvas>();
        pause.gameCanvas = Make("PausePanel", active: false);
        pause.optionsMenu = Make("OptionsMenu", active: false);
        pause.volSlider = Make("Slider").AddComponent<Slider>();

        GameObject start = Make("StartPoint");
        Trigger<Checkpoint>("Checkpoint", 30);
        Trigger<Checkpoint>("Checkpoint2", 60);
        SpikeDeath spikes = Trigger<SpikeDeath>("Spikes", 10);
        spikes.popSound = spikes.gameObject.AddComponent<AudioSource>();
        spikes.player = player;
        spikes.respawnPoint = start;
        Trigger<LavaDeath>("Lava", 40);

        MovingPlatform platform = Make("Platform", 20, -3).AddComponent<MovingPlatform>();
        // Play moves only kinematic bodies, by their velocity each physics step, so the platform
        // needs this flag to travel from PointA to PointB.
        platform.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        platform.posA = Make("PointA", 20, -3).transform;
        platform.posB = Make("PointB", 22, -3).transform;
        platform.speed = 2;

        Make("CM vcam1");
        Make("Background").AddComponent<Parallax>().parallaxEffect = 0.5f;
        Trigger<RoomManager>("Room", 50).virCam = Make("CM vcam2", 50, 0, false);
        Trigger<GameOver>("LevelEnd", 80);

        // Holds every object made since LoadScene in creation order, inactive ones included;
        // objects made later are not in it and get no messages from Send.
        GameObject[] level = UnityEngine.Object.FindObjectsOfType<GameObject>();
        // Awake reaches every active object before any gets Start; objects inactive at this point
        // get neither, even if activated later.
        Send(level, "Awake");
        Send(level, "Start");
        return level;
    }

    // One frame: keys, the clicks and contacts named, a physics step unless paused, then Update.
    public static void Play(GameObject[] level, string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Words that are KeyCode names, matched case-sensitively, become this frame's held keys:
        // "RightArrow Escape" holds both and presses Escape unless it was held the frame before.
        // An empty line releases all keys.
        Input.SetKeys(words.Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>).ToArray());
        // Fetched before the messages run, so if one of them loads a scene, this reference is
        // unloaded and compares equal to null below.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Only words with a dot are messages: "Slider.value=0.25" splits into "Slider" and
        // "value=0.25", the limit of 2 keeping the decimal point in the second part.
        foreach (string[] word in words.Select(w => w.Split('.', 2)).Where(w => w.Length == 2))
        {
            GameObject target = GameObject.Find(word[0]);
            if (word[1].StartsWith("value="))
            {
                target.GetComponent<Slider>().value = float.Parse(word[1].Substring(6), CultureInfo.InvariantCulture);
                GameObject.Find("PauseCanvas").SendMessage("ChangeVol");
            }
            else if (!word[1].StartsWith("OnTrigger"))
            {
                target.SendMessage(word[1]);
            }
            else if (target.GetComponent<Collider2D>().enabled)
            {
                target.SendMessage(word[1], player.GetComponent<Collider2D>());
            }
        }

        if (Time.timeScale > 0)
        {
            Time.time += Time.fixedDeltaTime;
            Send(level, "FixedUpdate");
            // No physics is simulated, so only kinematic bodies move here; a velocity of (2, 0)
            // moves 0.04 per step.
            foreach (Rigidbody2D body in UnityEngine.Object.FindObjectsOfType<Rigidbody2D>().Where(b => b.isKinematic))
            {
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
        }
        Send(level, "Update");
        if (player != null)
        {
            GameObject.Find("CM vcam1").transform.position = player.transform.position;
        }
    }

    static string Show(GameObject[] level)
    {
        string scene = "scene " + SceneManager.GetActiveScene().buildIndex;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
        {
            return scene;
        }
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        string cameras = string.Join(" ", level.Where(g => g.activeSelf && g.name.StartsWith("CM vcam")).Select(g => g.name));
        return $"{scene} | player {(Vector2)player.transform.position} velocity {body.velocity} facing {(player.transform.rotation.eulerAngles.y == 180 ? "left" : "right")} gravity {body.gravityScale}"
            + $" | {(Time.timeScale == 0 ? "paused" : "running")} volume {AudioListener.volume} | platform {GameObject.Find("Platform").transform.position.x:0.##}"
            + $" background {GameObject.Find("Background").transform.position.x:0.##} | {cameras}";
    }

    static GameObject Make(string name, float x = 0, float y = 0, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        made.SetActive(active);
        return made;
    }

    static T Trigger<T>(string name, float x) where T : Component, new()
    {
        GameObject made = Make(name, x);
        made.AddComponent<BoxCollider2D>().isTrigger = true;
        return made.AddComponent<T>();
    }

    static void Send(GameObject[] level, string message)
    {
        // The null test uses the engine's overloaded equality, so unloaded objects are skipped;
        // because the filter is lazy, a scene load during one object's message stops the rest from
        // getting it.
        foreach (GameObject made in level.Where(g => g != null && g.activeSelf))
        {
            made.SendMessage(message);
        }
    }
}
