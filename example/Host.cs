// The headless host: does Unity's part for the game's scripts. It registers the scenes built in
// Scenes.cs, loads the menu and runs the player's commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Host
{
    /// <summary>
    /// The length of one frame, in seconds.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Arguments: --prefs FILE (where progress is kept; playerprefs.txt by default) and
    /// --video Finished|Skipped|Failed (what the player does with rewarded videos).
    /// </summary>
    public static void Main(string[] args)
    {
        // Enum.Parse ignores case here, so "skipped" works as well as "Skipped"; a name that is
        // not a ShowResult throws before Start, so the program stops instead of running commands.
        PlayerPrefs.Path = Option(args, "--prefs") ?? "playerprefs.txt";
        Advertisement.Outcome = Enum.Parse<ShowResult>(Option(args, "--video") ?? "Finished", true);
        Start();
        string line;
        // The loop ends when ReadLine returns null at the end of input.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // The host's own errors are InvalidOperationException and print only their
                // message; any other exception prints in full after "error: ", and the loop goes
                // on with the next line.
                Console.WriteLine(e is InvalidOperationException ? e.Message : "error: " + e);
            }
        }
    }

    private static string Option(string[] args, string name)
    {
        int i = Array.IndexOf(args, name);
        // The value is the word after the flag, so a flag given last or not at all yields null and
        // the caller's default applies.
        return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
    }

    public static void Start()
    {
        Scenes.Register();
        // LoadScene only records a pending scene that takes effect at the end of a frame, so one
        // frame runs here and the menu's objects exist before the first command.
        SceneManager.LoadScene("Menu");
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one command; one that is unknown, or names nothing on screen, throws
    /// InvalidOperationException and changes nothing.
    /// </summary>
    public static void Run(string line)
    {
        // RemoveEmptyEntries keeps repeated spaces from making empty words, and a blank line does
        // nothing.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                var tapped = Find(name);
                // Scripts that read Input.touchCount see one touch for the whole frame, and it is
                // cleared afterwards.
                Input.touchCount = 1;
                // Pointer-down handlers run before the click, and they run even on a button that
                // can't be tapped, which gets no onClick.
                foreach (var handler in tapped.GetComponents<IPointerDownHandler>())
                    handler.OnPointerDown(new PointerEventData());
                var button = tapped.GetComponent<Button>();
                if (button && button.interactable)
                    button.onClick.Invoke();
                Engine.Frame(FrameTime);
                Input.touchCount = 0;
                break;
            case "hold":
                // The virtual button takes the object's name and stays down across later commands
                // until release, so AttackSource's GetButton sees it every frame.
                CrossPlatformInputManager.SetButtonDown(Find(name).name);
                break;
            case "release":
                CrossPlatformInputManager.SetButtonUp(Find(name).name);
                break;
            // With a missing value, "slide" does not match and falls through to the
            // unknown-command error.
            case "slide" when words.Length == 3:
                Find(name).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "turn":
                // Find runs first, so a target that is not on screen is reported before a missing
                // player.
                var target = Find(name).transform.position;
                if (!PlayerController.Instance)
                    throw new InvalidOperationException("no player in this scene");
                var player = PlayerController.Instance.transform;
                player.rotation = Quaternion.LookRotation(target - player.position);
                break;
            case "wait" when words.Length == 2:
                // The seconds become whole frames: "wait 1" runs 1 / 0.02 = 50 frames, and
                // anything under half a frame runs none.
                for (int i = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
                    Engine.Frame(FrameTime);
                break;
            case "show":
                Console.WriteLine("scene " + Engine.Scene);
                // An object with both a Text and a Button prints two lines.
                foreach (var o in Engine.All.Where(o => o.activeInHierarchy))
                {
                    var text = o.GetComponent<Text>();
                    if (text)
                        Console.WriteLine("  " + o.name + ": " + text.text);
                    var b = o.GetComponent<Button>();
                    if (b)
                        Console.WriteLine("  [" + o.name + "]" + (b.interactable ? "" : " (can't tap)"));
                }
                break;
            default:
                throw new InvalidOperationException("unknown command: " + line);
        }
    }

    /// <summary>
    /// Only objects active in the hierarchy count; with several of the same name, such as
    /// Bot(Clone), the first in Engine.All wins.
    /// </summary>
    private static GameObject Find(string name) =>
        Engine.All.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
        ?? throw new InvalidOperationException("not on screen: " + name);
}
