// Does Unity's part for the game: builds each scene in code from the project's scripts, runs frames,
// feeds typed mouse commands and prints what the game does.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the menu scene is loaded; the loop then reads commands until input ends
        // or Application.Quit sets Engine.quit.
        Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Sets the 800 x 480 screen, registers the scenes and loads the one named.</summary>
    public static void Load(string scene)
    {
        // Mouse flips y with Screen.height, and the tests' click positions assume this 800 x 480
        // screen.
        Screen.width = 800;
        Screen.height = 480;
        // A builder runs on every load of its scene, after Engine.Load has cleared all objects;
        // calling Load again only replaces the same dictionary entries.
        Engine.scenes["MainMenu"] = () =>
        {
            Add<MainMenu>(Audible("MainMenu"));
            Add<sound>(Audible("sound"));
            var ads = new GameObject("ads");
            Add<ChartBoosrAndroid>(ads);
            Add<adMobScript>(ads);
            Add<iad_lisner>(ads);
        };
        Engine.scenes["basketball"] = () =>
        {
            new GameObject("Main Camera").AddComponent<Camera>();
            var ball = Ball(new Vector3(0, 0, 5));
            ball.AddComponent<AudioSource>();
            // The GameController's ball field gets the ball2 script, which sits on the ball object
            // beside its Rigidbody, SphereCollider and AudioSource.
            Add<GameController>(Audible("GameController")).ball = Add<ball2>(ball);
            Add<ChartBoosrAndroid>(new GameObject("ChartBoost"));
            // These colliders are hit by no ray; they exist so the hit and enter commands can find
            // them by name.
            foreach (string name in new[] { "floor", "ring", "glass", "bascket_rimg", "bascket_hall", "plane", "WebCollider", "ScorePlaneBegin", "ScorePlaneEnd" })
                new GameObject(name).AddComponent<Collider>();
        };
        Engine.scenes["scene1"] = () =>
        {
            var start = new Vector3(18.99146f, 6.020391f, 0.06551455f);
            new GameObject("Main Camera").AddComponent<Camera>().transform.position = start - new Vector3(0, 0, 10);
            Add<Ball>(Ball(start));
        };
        Engine.scenes["start"] = () => Add<start>(new GameObject("start"));
        // LoadLevel only queues the scene; an unknown name logs an error and queues nothing, so
        // the next line then builds nothing.
        Application.LoadLevel(scene);
        // Builds the queued scene now rather than at the end of a frame, so the first command
        // already finds its objects.
        Engine.Load();
    }

    static GameObject Ball(Vector3 position)
    {
        var ball = new GameObject("ball");
        ball.transform.position = position;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>();
        return ball;
    }

    static GameObject Audible(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.AddComponent<AudioSource>();
        return gameObject;
    }

    /// <summary>
    /// Adds the script, and gives each public Texture2D, Font or AudioClip field left unset a blank
    /// placeholder named after the field (a clip one second long).
    /// </summary>
    static T Add<T>(GameObject gameObject) where T : MonoBehaviour, new()
    {
        // AddComponent has already called Awake, so Awake still sees these fields as null; the
        // placeholders come after it.
        var script = gameObject.AddComponent<T>();
        // GetFields gives public fields, static ones too; a field already holding an object is
        // kept, and value-type fields are never null, so they are skipped.
        foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(Texture2D)) field.SetValue(script, new Texture2D { name = field.Name });
            if (field.FieldType == typeof(Font)) field.SetValue(script, new Font { name = field.Name });
            // A length of 1 keeps AudioSource.isPlaying true for one second after Play.
            if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name, length = 1 });
        }
        return script;
    }

    /// <summary>Runs one typed command; a wrong one prints a line saying so.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Argument count per command; -1 marks an unknown word.
        int arguments = words[0] switch { "down" or "move" or "up" or "click" => 2, "wait" or "hit" or "enter" => 1, "show" => 0, _ => -1 };
        if (arguments < 0)
        {
            Console.WriteLine("unknown command: " + words[0] + " (down, move, up, click X Y; wait S; hit, enter NAME; show)");
            return;
        }
        if (words.Length - 1 != arguments)
        {
            Console.WriteLine($"{words[0]} takes {arguments} argument(s)");
            return;
        }
        var n = new float[arguments];
        // hit and enter take a name, so nothing is parsed for them and n stays all zeros.
        for (int i = 0; i < arguments && words[0] != "hit" && words[0] != "enter"; i++)
            if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
            {
                Console.WriteLine("not a number: " + words[i + 1]);
                return;
            }
        switch (words[0])
        {
            case "down": Mouse(n, true); break;
            // move keeps the button as it is, so a drag between down and up stays pressed.
            case "move": Mouse(n, Input.GetMouseButton(0)); break;
            case "up": Mouse(n, false); break;
            // A click takes two frames, one pressed and one released, and GUI.Button fires only on
            // the release frame.
            case "click": Mouse(n, true); Mouse(n, false); break;
            case "wait":
                // Runs S / 0.02 frames, rounded: wait 1 gives 50 frames, while wait 0.01 gives
                // 0.5, which Math.Round takes to 0, so no frame runs; a quit stops the loop early.
                for (int i = 0; i < Math.Round(n[0] / Time.deltaTime) && !Engine.quit; i++) Engine.Frame();
                break;
            case "hit":
            case "enter":
                // The ball is the first object with a Rigidbody, whatever its name.
                var ball = Engine.objects.FirstOrDefault(o => o.GetComponent<Rigidbody>() != null);
                // Null when no object has that name or the object has no Collider.
                var other = Engine.objects.FirstOrDefault(o => o.name == words[1])?.GetComponent<Collider>();
                // hit sends OnCollisionEnter with a Collision naming the collider's object, and
                // enter sends OnTriggerEnter with the collider itself; either goes to every script
                // on the ball that has the method.
                if (ball == null || other == null) Console.WriteLine(ball == null ? "no ball in this scene" : "no collider named " + words[1]);
                else if (words[0] == "hit") ball.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject });
                else ball.SendMessage("OnTriggerEnter", other);
                break;
            case "show":
                // Camera.main is the first object with a Camera, so a scene without one prints -.
                Console.WriteLine($"camera {Camera.main?.transform.position.ToString() ?? "-"} gravity {Physics.gravity}");
                foreach (var body in Engine.objects.Select(o => o.GetComponent<Rigidbody>()).Where(body => body != null))
                    Console.WriteLine($"{body.name} position {body.transform.position} velocity {body.velocity} useGravity {body.useGravity}");
                // These are the controls of the last frame run, since Frame clears the list just
                // before OnGUI.
                GUI.drawn.ForEach(Console.WriteLine);
                break;
        }
    }

    /// <summary>Moves the pointer, given in GUI pixels from the top left, and runs one frame.</summary>
    static void Mouse(float[] at, bool press)
    {
        // GUI y runs down from the top and Input y up from the bottom: y 115 on the 480 screen
        // becomes 365.
        Input.Mouse(at[0], Screen.height - at[1], press);
        // The frame is needed because Frame clears the down and up edges after OnGUI, so each edge
        // is seen in exactly one frame.
        Engine.Frame();
    }
}
