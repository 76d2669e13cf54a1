using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its own scene with the example's scene builders and drives it with the
// example's commands; what the code prints is caught here.
public abstract class SceneTest : IDisposable
{
	protected static readonly GameServer server = new GameServer();
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest()
	{
		Scenes.server = server;
		PlayerPrefs.DeleteAll();
		AdUtility.IsAd = true;
		Console.SetOut(output);
	}

	public void Dispose() => Console.SetOut(console);

	// Runs the commands and returns what was printed meanwhile.
	protected string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (var c in commands) Driver.Execute(c);
		return output.ToString();
	}

	protected GameManager Stage(int stage)
	{
		var gm = Scenes.Stage(stage);
		Run("wait 5");
		return gm;
	}

	protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
	protected static bool Active(string name) => Find(name).activeInHierarchy;
	protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();
	protected static string Text(GameManager gm) => gm.ui.text.obj.activeSelf ? gm.ui.text.label.text : null;
}
