// The host's part: builds one handler's scene and runs it from commands on standard input.
using System.Globalization;
using System.Reflection;
using Stores;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Every object Build made, in order; Command and the tests find objects here by exact name,
    /// and the first match wins.
    /// </summary>
    public static List<GameObject> objects = new();
    /// <summary>
    /// Only public instance members declared on the handler's own class: inherited fields stay
    /// unfilled and inherited methods can't be clicked.
    /// </summary>
    const BindingFlags declared = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
    // Popups, dialogues, cutscene cameras and dummies are off when the scene opens.
    static string[] startOff = { "itemPurechesed", "lessCoins", "BuyAllGunsDialogue", "Loading", "Load_Screen", "unlockLevelsDialogue", "unlockAllChapter", "cutSceneCam", "dummyCriminals", "Bomb" };

    static void Main(string[] args)
    {
        // Build gives null for a name that is not a MonoBehaviour type, so only the usage line
        // prints.
        if (args.Length == 0 || Build(args[0]) == null)
        {
            Console.WriteLine("usage: dotnet run --project example -- <HandlerName>");
            return;
        }
        string line;
        // Ends at end of input or once Application.Quit sets hasQuit; a failing command prints its
        // message and the next one is read.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    // Null when no handler has that name.
    public static MonoBehaviour Build(string handlerName)
    {
        var type = typeof(SoundManager).Assembly.GetType(handlerName);
        if (type?.IsSubclassOf(typeof(MonoBehaviour)) != true) return null;
        // Reset comes first so the last scene's behaviours, coroutines and invokes stop running.
        PlayerLoop.Reset();
        objects.Clear();
        // This object is active, so SoundManager's Awake sets Instance at once; its AudioSource
        // takes the object's name, so clicks print as SoundManager.
        var sound = Add("SoundManager");
        sound.AddComponent<SoundManager>().click = sound.AddComponent<AudioSource>();
        var holder = Add(handlerName);
        // Off before the handler is added, so its Awake and OnEnable wait until the fields below
        // are filled.
        holder.SetActive(false);
        var handler = (MonoBehaviour)holder.AddComponent(type);
        foreach (var field in handler.GetType().GetFields(declared))
            field.SetValue(handler, Inspector(field, field.GetValue(handler)));
        if (handler is LevelsHandler levels)
        {
            levels.Mode2Btn.interactable = false;
            // The level select scene follows the menu, scene 1, where its back button and key lead.
            SceneManager.LoadScene(2);
        }
        // The screens are store listeners; cutscene triggers stay off until turned on.
        holder.SetActive(handler is IGSSInAppPurchases);
        return handler;
    }

    /// <summary>
    /// Fills a field by its exact type as a scene would: a GameObject[] named buses becomes buses0
    /// to buses4, and an int[] becomes 0 to 2000 in steps of 500; other types keep the handler's
    /// own value.
    /// </summary>
    static object Inspector(FieldInfo field, object value)
    {
        var type = field.FieldType;
        if (type == typeof(GameObject)) return Add(field.Name);
        if (type == typeof(GameObject[])) return Enumerable.Range(0, 5).Select(i => Add(field.Name + i)).ToArray();
        if (type == typeof(Sprite[])) return Enumerable.Range(0, 5).Select(i => new Sprite { name = field.Name + i }).ToArray();
        if (type == typeof(int[])) return new[] { 0, 500, 1000, 1500, 2000 };
        if (type == typeof(List<Button>)) return Enumerable.Range(0, 10).Select(i => Add(field.Name + i).AddComponent<Button>()).ToList();
        if (type.IsSubclassOf(typeof(Component))) return Add(field.Name).AddComponent(type);
        if (type == typeof(float)) return 5f;
        if (type == typeof(bool)) return true;
        return value;
    }

    static GameObject Add(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(!startOff.Contains(name));
        objects.Add(gameObject);
        return gameObject;
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Null when there is no second word or no object of that name.
        var target = objects.Find(gameObject => gameObject.name == words.ElementAtOrDefault(1));
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "wait":
                // Invariant culture reads "0.2" on any locale; Run rounds seconds over 0.02 into
                // frames, so 0.2 is 10 frames.
                PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "key":
                // Held for exactly one frame, so only that frame's GetKey calls see it.
                Input.held = Enum.Parse<KeyCode>(words[1]);
                PlayerLoop.Frame();
                Input.held = null;
                return;
            case "show":
                foreach (var gameObject in objects) Console.WriteLine(Describe(gameObject));
                Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
                return;
            case "click" or "on" or "off" when target == null:
                Console.WriteLine("no object: " + words.ElementAtOrDefault(1));
                return;
            case "on" or "off":
                target.SetActive(words[0] == "on");
                return;
            case "click":
                // "click <object> <method> [argument]" calls a method of the object's first
                // MonoBehaviour and converts the fourth word for every parameter, e.g. "PlayLevel
                // 4" passes 4 to an int parameter.
                var behaviour = target.GetComponent<MonoBehaviour>();
                var method = behaviour.GetType().GetMethod(words[2], declared);
                var arguments = method.GetParameters().Select(parameter => Convert.ChangeType(words[3], parameter.ParameterType)).ToArray();
                // Unwrapped, the method's own exception message is what Main prints.
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
    }

    /// <summary>
    /// Name, on or off, and the detail of the first Behaviour; handler objects match no case and
    /// add nothing.
    /// </summary>
    static string Describe(GameObject gameObject) =>
        gameObject.name + (gameObject.activeSelf ? " on" : " off") + gameObject.GetComponent<Behaviour>() switch
        {
            Text text => " text=" + text.text,
            Image image => " sprite=" + image.sprite?.name + " enabled=" + image.enabled,
            Slider slider => " value=" + slider.value,
            Button button => " interactable=" + button.interactable,
            _ => "",
        };
}
