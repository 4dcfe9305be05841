/*
 * Gives each test a fresh scene. The constructor points the save folder at a new temp directory,
 * resets the shared GameManager and the store's paid flag, and writes an optional starting save.
 * It then captures console output and builds the handler, so the handler finds that save and
 * everything printed from Build on is kept. Commands go through Host.Command, and this shared
 * static state is why parallel test runs are turned off.
 */
using Stores;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One handler's scene as the example builds it, on its own save folder, with what it prints kept.
public class Play
{
    public StringWriter output = new StringWriter();
    public MonoBehaviour handler;

    public Play(string handlerName, Action<GameData> save = null)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        GameManager.Instance = new GameManager();
        PELDERIXInAppPurchases.paid = false;
        if (save != null)
        {
            var data = new GameData();
            save(data);
            SaveLoadManager.SaveDate(data);
        }
        Console.SetOut(output);
        handler = Host.Build(handlerName);
    }

    public Play Run(params string[] commands)
    {
        foreach (var command in commands) Host.Command(command);
        return this;
    }

    public Play Click(params string[] calls) => Run(calls.Select(call => "click " + handler.name + " " + call).ToArray());

    public GameObject this[string name] => Host.objects.Find(gameObject => gameObject.name == name);

    public T Get<T>(string name) where T : Component => this[name].GetComponent<T>();

    public string States(string names) =>
        string.Join(" ", names.Split(' ').Select(name => this[name].activeSelf ? "on" : "off"));

    // Each step is "command => the states of names after it".
    public void Steps(string names, params string[] steps)
    {
        foreach (var step in steps)
        {
            // The whole step string is compared, so a failure shows the command with both the
            // expected and the actual states.
            var command = step.Split(" => ")[0];
            Run(command);
            Assert.Equal(step, command + " => " + States(names));
        }
    }
}
