// The host example: does the engine's part for the game's scripts. It registers one builder per scene
// (the stand-in for the scene file), runs frames and takes the typed commands of the README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameHost
{
	public const float Step = 1f / 30f;
	/// <summary>Game seconds per real second: 1 for a player; tests run faster.</summary>
	public float Speed = 1f;
	public bool Quit => Engine.QuitRequested;

	public void Boot(string serverUrl)
	{
		SceneContent.Register();
		DataManager.URL = serverUrl;
		Engine.RegisterScene("Start", () => { UIRoot(); Engine.CreateBlank("StartManager").AddComponent<StartManager>(); });
		Engine.RegisterScene("Game", () =>
		{
			Engine.CreateBlank("MessageBox", UIRoot().transform);
			Engine.CreateBlank("Main Camera").AddComponent<Camera>().tag = "MainCamera";
			Engine.CreateBlank("GameManager").AddComponent<GameManager>();
			Engine.CreateBlank("CheckTimeManager").AddComponent<CheckTimeManager>();
			Engine.CreateBlank("EventManager").AddComponent<EventManager>();
		});
		Engine.RegisterScene("Bridge", () => Engine.CreateBlank("BridgeSceneManager").AddComponent<BridgeSceneManager>());
		SceneManager.LoadScene("Start");
	}

	static GameObject UIRoot()
	{
		GameObject root = Engine.CreateBlank("UI Root");
		Engine.CreateBlank("Camera", root.transform).AddComponent<UICamera>();
		return root;
	}

	/// <summary>Runs frames for the given seconds of game time, paced in real time at Speed.</summary>
	public void Run(float seconds)
	{
		DateTime start = DateTime.UtcNow;
		for (float t = 0; t < seconds && !Quit; t += Step)
		{
			Engine.Frame(Step);
			double ahead = (t + Step) / Speed - (DateTime.UtcNow - start).TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
		}
	}

	/// <summary>Carries out one typed command and returns what it prints.</summary>
	public string Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "wait": Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return "";
			case "key": Engine.PressKey(Enum.Parse<KeyCode>(arg)); Run(Step); return "";
			case "show": return Show(Find(arg));
			case "tap": return Tap(arg);
			case "quit": Application.Quit(); return "";
			default: return "unknown command: " + words[0];
		}
	}

	/// <summary>The n-th active instance of a class named "Class" or "Class#n".</summary>
	public static Component Find(string name)
	{
		string[] parts = name.Split('#');
		Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(parts[0])).FirstOrDefault(t => t != null);
		if (type == null) throw new ArgumentException("no class " + parts[0]);
		UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(type);
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
		if (n >= found.Length) throw new ArgumentException(string.Format("no active {0} #{1}", parts[0], n));
		return (Component)found[n];
	}

	string Tap(string arg)
	{
		string[] words = arg.Split(' ', 2);
		int dot = words[0].LastIndexOf('.');
		Component target = Find(words[0].Substring(0, dot));
		string methodName = words[0].Substring(dot + 1);
		MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.Where(m => m.Name == methodName).OrderBy(m => m.GetParameters().Length).First();
		object[] args = method.GetParameters().Select((p, i) =>
			i == 0 && words.Length > 1 ? Convert(words[1], p.ParameterType, target) : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
		method.Invoke(target, args);
		Run(Step);
		return "";
	}

	static object Convert(string text, Type type, Component target)
	{
		// A GameObject argument is the touched child of that name; a toggle there flips first, as NGUI's does.
		if (type == typeof(GameObject))
		{
			GameObject go = target.transform.Find(text).gameObject;
			if (go.GetComponent<UIToggle>() is UIToggle toggle) toggle.value = !toggle.value;
			return go;
		}
		if (type.IsEnum) return Enum.Parse(type, text);
		return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>The texts of the active labels under the object, each with its path.</summary>
	public static string Show(Component root)
	{
		StringBuilder sb = new StringBuilder();
		foreach (Component c in root.GetComponentsInChildren<Component>())
		{
			string text = c is UILabel label ? label.text : c is tk2dTextMesh mesh ? mesh.text : null;
			if (text == null || !c.gameObject.activeInHierarchy) continue;
			string path = c.name;
			for (Transform t = c.transform.parent; t != null && t != root.transform.parent; t = t.parent) path = t.name + "/" + path;
			sb.AppendLine(path + ": " + text);
		}
		return sb.ToString();
	}
}
