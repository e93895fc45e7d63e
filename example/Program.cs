/*
 * Builds a fixed test level in the stub engine and plays it from standard input. BuildLevel clears
 * the scene and sets up the camera, the player with its scripts, the home, the audio tracks, six
 * collectables and a patrolling triangle, filling private inspector fields through SetField. Main
 * reads each line and turns it into a held or released left mouse button through Play, which steps
 * the engine 1/60 s per frame. After every valid line it prints Status, which reads the game
 * scripts' shared static flags and the three music tracks back from the scene.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the host's part that a Unity scene would: builds the level, fills the inspector fields and
/// plays frames from mouse lines on standard input.
/// </summary>
public static class Program
{
    public static void BuildLevel()
    {
        Engine.NewScene();
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        // 800 by 600 pixels at orthographic size 5 gives 1/60 unit per pixel around the camera at
        // the origin, so screen pixel (460, 300) is world (1, 0).
        camera.pixelWidth = 800;
        camera.pixelHeight = 600;
        camera.orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);

        var player = new GameObject("Player");
        player.AddComponent<Rigidbody2D>();
        Circle(player, 0.5f, false);
        player.AddComponent<Movement>();
        player.AddComponent<Collector>().increaseAmount = 1;
        player.AddComponent<PlayerLight>();
        var lightPoint = new GameObject("Light Point") { tag = "LightPoint" };
        lightPoint.AddComponent<Light>();
        // FindGameObjectsWithTag skips inactive objects, so this switched-off template is never
        // counted as a LightPoint.
        lightPoint.SetActive(false);
        var trails = player.AddComponent<LightTrails>();
        trails.lightPoint = lightPoint;
        SetField(trails, "delayRange", new Vector2(0.2f, 0.5f));
        player.AddComponent<Dano_dos_Triangulos>();
        Place("Iluminação", 0, 0, player).AddComponent<Light>().spotAngle = 8;

        // Home is a trigger of radius 1 on the player's start at the origin, and 1 + 0.5 exceeds
        // their distance of 0, so the first frame's collision check sends the enter message.
        var home = new GameObject("Home") { tag = "Home" };
        Circle(home, 1, true);
        var animator = home.AddComponent<Animator>();
        // SetTrigger with one of these names sends the listed methods, in this order, to every
        // script on Home.
        animator.events["enterHomeUpgrade"] = new[] { "EventAction", "UpgradeEnd" };
        animator.events["enteredHome"] = new[] { "EventAction" };
        SetField(home.AddComponent<Home>(), "animator", animator);
        home.AddComponent<HomeAction>();

        var audio = new GameObject("AudioManager");
        Sound Track(string name, bool loop) => new Sound { name = name, clip = new AudioClip(), volume = 1, loop = loop };
        SetField(audio.AddComponent<AudioManager>(), "sounds", new[] { Track("music", true), Track("fadeMusic", true), Track("homeMusic", true), Track("effect", false) });
        audio.AddComponent<PlayMusic>();

        // Six collectables 2.5 units out, leaving the paths straight up and down free.
        foreach (float degrees in new[] { 0f, 45, 135, 180, 225, 315 })
        {
            var collectable = Place("Collectable", 2.5f * MathF.Cos(degrees * MathF.PI / 180), 2.5f * MathF.Sin(degrees * MathF.PI / 180));
            collectable.tag = "Collectable";
            Circle(collectable, 0.5f, true);
            collectable.AddComponent<Colectaveis>();
            Place("Glow", 0, 0, collectable);
        }

        // The triangle has no Rigidbody2D, so its collider can meet only the player, the one body
        // in the level, and being solid it gets OnCollisionEnter2D.
        var triangle = Place("Triangulo", -1, -3.2f);
        triangle.tag = "Triangulo";
        Circle(triangle, 0.5f, false);
        var patrol = new GameObject("Patrol").AddComponent<Esmaga_Triangulo>();
        patrol.triangulo = triangle;
        patrol.speed = 2;
        patrol.points = new[] { Place("Point A", -1, -3.2f).transform, Place("Point B", 1, -3.2f).transform };
    }

    public static void Play(bool held, int frames)
    {
        Input.mouseButtons[0] = held;
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(1f / 60);
        }
    }

    public static void Main()
    {
        // Invariant culture makes input like 2.5 parse, and status numbers print, with a decimal
        // point whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        BuildLevel();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line such as '460 300 30' holds the button over world (1, 0) for 30 frames; a
            // frame count of zero or less steps nothing but still prints the status.
            if (words.Length == 3 && float.TryParse(words[0], out float x) && float.TryParse(words[1], out float y) && int.TryParse(words[2], out int frames))
            {
                Input.mousePosition = new Vector3(x, y, 0);
                Play(true, frames);
            }
            else if (words.Length == 2 && words[0] == "-" && int.TryParse(words[1], out frames))
            {
                Play(false, frames);
            }
            else
            {
                Console.WriteLine("usage: 'X Y N' holds the left button at screen pixel (X, Y) for N frames; '- N' lets it go for N frames");
                continue;
            }
            Console.WriteLine(Status());
        }
    }

    static string Status()
    {
        var audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        Vector3 player = GameObject.Find("Player").transform.position;
        Vector3 triangle = GameObject.Find("Triangulo").transform.position;
        string Track(string name) => $" | {name} {audio.GetAudioSource(name).volume:0.00} {(audio.GetAudioSource(name).isPlaying ? "playing" : "paused")}";
        return $"t={Time.time:0.00} player=({player.x:0.00}, {player.y:0.00}) canMove={Movement.canMove} angle={PlayerLight.ilumination.spotAngle:0.0} iluminado={PlayerLight.iluminado} isAtHome={Home.isAtHome}"
            + $" collectables={GameObject.FindGameObjectsWithTag("Collectable").Length} lightPoints={GameObject.FindGameObjectsWithTag("LightPoint").Length} triangle=({triangle.x:0.00}, {triangle.y:0.00})"
            + Track("music") + Track("fadeMusic") + Track("homeMusic");
    }

    static GameObject Place(string name, float x, float y, GameObject parent = null)
    {
        var placed = new GameObject(name);
        // With no parent, the local position is the world position; with a parent, it is an offset
        // from that parent.
        placed.transform.parent = parent?.transform;
        placed.transform.localPosition = new Vector3(x, y, 0);
        return placed;
    }

    static void Circle(GameObject owner, float radius, bool isTrigger)
    {
        var collider = owner.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
    }

    public static void SetField(object target, string field, object value)
    {
        // GetField returns null for a name that is not a non-public instance field declared on the
        // object's own class, and the call then throws.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }
}
