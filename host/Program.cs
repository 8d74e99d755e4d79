// The host: does Unity's part for the game's scripts. It builds the scenes, runs frames and takes
// one typed command a line, then prints what the player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using ControlFreak2;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// quit ends the input loop; loaded tells Do that the frame it just ran built a scene, through
    /// the hook set in Start.
    /// </summary>
    static bool quit, loaded;

    public static void Main(string[] args)
    {
        // Unity Ads is initialized only when --unity-ads is followed by a value, and only the
        // first such flag is read.
        int option = Array.IndexOf(args, "--unity-ads");
        if (option >= 0 && option + 1 < args.Length) Advertisement.Initialize(args[option + 1]);
        // A script's Application.Quit raises quitting, so the loop ends after that command without
        // printing a state.
        Application.quitting += () => quit = true;
        Start("MainMenu");
        Console.WriteLine(State());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                // Any exception from a command is printed and the session goes on; frames the
                // command already ran stay run.
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            if (!quit) Console.WriteLine(State());
        }
    }

    /// <summary>Loads the named scene and runs its first frame.</summary>
    public static void Start(string scene)
    {
        // Set before the first load, so every later load, also one a script asks for mid-frame,
        // marks loaded for Do.
        Engine.build = name =>
        {
            Scenes.Build(name);
            loaded = true;
        };
        Engine.Load(scene);
        Engine.Step();
    }

    /// <summary>
    /// Runs one command, then one frame (wait: that much game time in frames), and the first frame
    /// of a scene that the last frame loaded.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        int frames = 1;
        switch (words[0])
        {
            case "tap": Tap(words[1], words.Length > 2 ? Find(words[2]) : null); break;
            case "toggle": UnityEngine.Object.FindObjectOfType<Toggle>().isOn ^= true; break;
            // Seconds become frames of fixedDeltaTime, rounded: with 0.02, wait 1 runs 50 frames
            // and wait 0.005 runs none. While timeScale is 0 the frames still run, but game time
            // and pending Invokes stand still.
            case "wait": frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.fixedDeltaTime); break;
            case "press": CF2Input.Press(Enum.Parse<KeyCode>(words[1], true)); break;
            case "release": CF2Input.Release(Enum.Parse<KeyCode>(words[1], true)); break;
            case "hit": Engine.Touch(Find(words[1]), Find(words[2])); break;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "quit": quit = true; return;
            // Unknown commands run no frame, but Main still prints the state.
            default: Console.WriteLine("unknown command: " + line); return;
        }
        for (int i = 0; i < frames; i++)
        {
            // Cleared before each frame, so after the loop it only tells whether the last frame
            // loaded a scene; an earlier load gets its first frame from the next pass.
            loaded = false;
            Engine.Step();
        }
        if (loaded) Engine.Step();
    }

    /// <summary>A button's click: the scene's public handler of that name, or the garage button.</summary>
    static void Tap(string handler, GameObject argument)
    {
        if (handler == "Garage")
        {
            UnityEngine.Object.FindObjectOfType<MenuManager>().garagePanel.SetActive(true);
            return;
        }
        // Checks only the first MonoBehaviour of each active object, in scene order; DeclaredOnly
        // skips inherited methods, and the first script declaring a public method of that name
        // wins.
        foreach (MonoBehaviour script in Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<MonoBehaviour>()).Where(s => s != null))
        {
            MethodInfo method = script.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null) continue;
            // DoNotWrapExceptions lets Main print the handler's own message; with no argument the
            // method gets none, so a handler that takes a parameter then throws.
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new object[] { argument }, null);
            return;
        }
        Console.WriteLine("no button calls " + handler);
    }

    /// <summary>The newest active object of that name (a copy counts too), or null.</summary>
    public static GameObject Live(string name) =>
        Engine.scene.LastOrDefault(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)"));

    static GameObject Find(string name) => Live(name) ?? throw new ArgumentException("no object " + name);

    public static string State()
    {
        var live = Engine.scene.Where(g => g.activeInHierarchy).ToList();
        var state = new StringBuilder("[" + Engine.sceneName + "]");
        if (Time.timeScale == 0) state.Append(" time stopped");
        state.Append(" volume " + AudioListener.volume + "; open: ");
        state.AppendJoin(", ", live.Where(g => g.name.EndsWith("Panel") || g.name == "ResultImage").Select(g => g.name));
        // The first text opens an indented line and later ones join with |; objects without text
        // leave the separator unchanged.
        string separator = "\n  ";
        foreach (GameObject obj in live)
        {
            if (obj.GetComponent<Text>() is Text text && text.text != "")
                state.Append(separator + obj.name + ": " + text.text + (text.color.Equals(Color.red) ? " (red)" : text.color.Equals(Color.green) ? " (green)" : ""));
            else continue;
            separator = " | ";
        }
        var extras = new StringBuilder();
        foreach (GameObject obj in live)
        {
            if (obj.GetComponent<Slider>() is Slider slider) extras.Append(" loading: " + slider.value.ToString("0.00"));
            if (obj.transform.parent?.name == "Guns" || obj.name.EndsWith("Nozzle")) extras.Append(" active: " + obj.name);
            if (obj.name == "HealthBar") extras.Append(" car health: " + obj.GetComponent<Image>().fillAmount.ToString("0.00"));
            if (obj.name == "Background") extras.Append(" background: " + obj.GetComponent<Image>().sprite?.name);
            if (obj.name == "Car" && obj.GetComponent<AudioSource>().enabled) extras.Append(" car sound on");
            if (obj.name != "Target") continue;
            Quaternion q = obj.transform.rotation;
            // About z, a rotation has z = sin(θ/2) and w = cos(θ/2), so twice atan2(z, w) in
            // degrees is θ, and +360 then % 360 maps it into 0..360: θ = -90 gives -90 + 360 =
            // 270.
            extras.Append(" target angle: " + ((Math.Atan2(q.z, q.w) * 360 / Math.PI + 360) % 360).ToString("0"));
        }
        if (extras.Length > 0) state.Append("\n " + extras);
        return state.ToString();
    }
}
