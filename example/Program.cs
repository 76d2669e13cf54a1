// The start: loads a scene as Unity would, runs the frame loop and feeds it the input read from
// standard input, one command a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Driver
{
	static GameObject Find(string name) =>
		Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.Objects.FirstOrDefault(o => o.name == name);

	static Component Of(string type) => Engine.Objects.SelectMany(o => o.GetComponents<Component>())
		.FirstOrDefault(c => { for (var t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true; return false; });

	// The point on the screen where the object shows, or null when it is off the screen.
	static Vector3? ScreenPoint(GameObject o)
	{
		var p = o.transform.position - Camera.main.transform.position;
		return p.x < 0 || p.y < 0 || p.x > Scenes.Width || p.y > Scenes.Height ? (Vector3?)null : new Vector3(p.x, p.y, 0f);
	}

	static void Press(Vector3 at, float dx, float dy, int frames)
	{
		Input.mousePosition = at;
		Input.mouseDown = Input.mouseHeld = true;
		Engine.Step();
		for (int i = 1; i <= frames; i++)
		{
			Input.mousePosition = at + new Vector3(dx, dy, 0f) * ((float)i / frames);
			Engine.Step();
		}
		Input.mouseHeld = false;
		Engine.Step();
	}

	static Touch Finger(TouchPhase phase, float x) => new Touch { phase = phase, position = new Vector2(Scenes.Width / 2 + x, Scenes.Height / 2) };

	static object Convert(string text, Type type) =>
		type == typeof(string) ? text : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

	static object Show(object value) => value is UILabel label ? label.text : value is Component c ? c.name : value;

	public static void Execute(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "wait":
				Engine.Run(F(1));
				break;
			case "tap":
			case "drag":
				var target = Find(w[1]);
				var at = target == null ? null : ScreenPoint(target);
				if (at == null) Console.WriteLine("refused: " + w[1] + " is not on the screen");
				else if (w[0] == "tap") Press(at.Value, 0f, 0f, 0);
				else Press(at.Value, F(2), F(3), 10);
				break;
			case "pinch":
				Input.touches = new[] { Finger(TouchPhase.Began, -F(1) / 2), Finger(TouchPhase.Began, F(1) / 2) };
				Engine.Step();
				Input.touches = new[] { Finger(TouchPhase.Moved, -F(2) / 2), Finger(TouchPhase.Moved, F(2) / 2) };
				Engine.Step();
				Input.touches = new Touch[0];
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(1), 0f, 0f);
				Engine.Step();
				break;
			case "call":
				var c = Of(w[1]);
				var m = c?.GetType().GetMethods().FirstOrDefault(x => x.Name == w[2] && x.GetParameters().Count(p => !p.IsOptional) <= w.Length - 3);
				if (m == null) { Console.WriteLine("no method " + w[1] + "." + w[2]); break; }
				var args = m.GetParameters().Select((p, i) => i + 3 < w.Length ? Convert(w[i + 3], p.ParameterType) : p.DefaultValue).ToArray();
				if (m.Invoke(c, args) is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
				break;
			case "get":
				var owner = Of(w[1]);
				var member = owner?.GetType().GetMember(w[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault();
				var value = member is PropertyInfo pi ? pi.GetValue(owner) : member is FieldInfo fi ? fi.GetValue(owner) : "(none)";
				Console.WriteLine(w[1] + "." + w[2] + " = " + (value is IEnumerable list && !(value is string) ? string.Join(", ", list.Cast<object>().Select(Show)) : Show(value)));
				break;
			case "active":
				var o = Find(w[1]);
				Console.WriteLine(w[1] + (o == null ? " not in the scene" : o.activeInHierarchy ? " active" : " inactive"));
				break;
			case "pause":
			case "resume":
				Engine.Pause(w[0] == "pause");
				break;
			default:
				Console.WriteLine("commands: wait S | tap NAME | drag NAME DX DY | pinch D0 D1 | tilt X | call TYPE METHOD [ARG...] | get TYPE MEMBER | active NAME | pause | resume");
				break;
		}
	}
}

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : string.Empty;
		int stage = args.Length > 1 ? int.Parse(args[1]) : 0;
		if (scene != "stage" && scene != "minigame" && scene != "ending")
		{
			Console.WriteLine("usage: dotnet run --project example -- stage N | minigame | ending");
			return 2;
		}
		Scenes.server = new GameServer();
		if (scene == "stage") Scenes.Stage(stage);
		else if (scene == "minigame") Scenes.MiniGame();
		else Scenes.Ending();
		Console.WriteLine("scene " + scene + " loaded (stage " + GameEngine.stage_num + ")");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Driver.Execute(line); }
			catch (Exception e) { Console.WriteLine("exception: " + (e.InnerException ?? e).Message); }
		}
		Scenes.server.Stop();
		return 0;
	}
}
