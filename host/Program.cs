// The start: does the engine's part. Loads SplashScene, steps frames and reads typed lines:
//   send <object> <method> [arg]   a tap on a handler; a handler that takes the tapped button gets the one arg names
//   key <KeyCode>                  a key (Escape is Android's Back)
//   wait <seconds>                 runs the game for that long
//   screen                         prints the active objects with their labels' text and sprites' names
//   quit
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "persistent");
		Engine.LevelLeaving = level => Console.Write(Screen());
		Start(Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "gameserver.json"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Command(line, Console.Out)) break;
		}
		return 0;
	}

	/// <summary>Registers the scene table and loads the first scene; the server keeps its players in the data file (none: in memory).</summary>
	public static void Start(string serverData = null)
	{
		Engine.Reset();
		GameServer.Start(MHConstant.mSERVER_URL, serverData);
		Scenes.Register();
		Application.LoadLevel("SplashScene");
		Engine.Step(FrameTime);
	}

	/// <summary>Carries out one typed line; false on quit.</summary>
	public static bool Command(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try
		{
			switch (words[0])
			{
				case "quit":
					return false;
				case "wait":
					Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), FrameTime);
					break;
				case "key":
					Input.PressKey(Enum.Parse<KeyCode>(words[1]));
					Engine.Step(FrameTime);
					break;
				case "send":
					GameObject go = GameObject.Find(words[1]);
					if (go == null) { output.WriteLine("no active object " + words[1]); break; }
					if (BillingCallbacks.Contains(words[2])) { output.WriteLine(words[2] + " is not a tap: only a paid price reaches it"); break; }
					object arg = words.Length > 3 ? words[3] : null;
					if (TakesButton(go, words[2]))
					{
						// the handler takes the tapped button: the typed argument names it
						arg = arg == null ? null : Button(go.transform, words[3]);
						if (arg == null) { output.WriteLine(words[2] + " needs an active button under " + words[1]); break; }
					}
					go.SendMessage(words[2], arg, SendMessageOptions.DontRequireReceiver);
					Engine.Step(FrameTime);
					break;
				case "screen":
					output.Write(Screen());
					break;
				default:
					output.WriteLine("unknown command " + words[0]);
					break;
			}
		}
		catch (Exception e)
		{
			output.WriteLine("exception: " + e);
		}
		return !Application.isQuitting;
	}

	/// <summary>The payment callbacks the billing side alone calls once paid, and the grants that only they and a paid price reach.</summary>
	static readonly string[] BillingCallbacks = { "androidPaySuccess", "editorPaySuccess", "iphonePaySuccess", "paySuccess", "buySuccess", "startTurn", "draw6Rewards", "getReword", "give6Reward", "Resurrect" };

	static bool TakesButton(GameObject go, string method)
	{
		return go.GetComponents<Component>().Any(c => c.GetType().GetMethods().Any(m => m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(GameObject)));
	}

	/// <summary>The active object of that name under t.</summary>
	static GameObject Button(Transform t, string name)
	{
		foreach (Transform c in t)
		{
			if (!c.gameObject.activeSelf) continue;
			if (c.gameObject.name == name) return c.gameObject;
			GameObject found = Button(c, name);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>The active objects as text, with their labels' text and sprites' names.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder("== " + Application.loadedLevelName + "\n");
		foreach (GameObject root in Engine.Roots())
			Print(root.transform, 0, sb);
		return sb.ToString();
	}

	static void Print(Transform t, int depth, StringBuilder sb)
	{
		if (!t.gameObject.activeSelf) return;
		sb.Append(' ', depth * 2).Append(t.gameObject.name);
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is UILabel l && l.enabled) sb.Append(" \"").Append(l.text).Append('"');
			else if (c is UIFilledSprite f && f.enabled) sb.Append(" [").Append(f.spriteName).Append(' ').Append((int)Math.Round(f.fillAmount * 100)).Append("%]");
			else if (c is UISprite s && s.enabled) sb.Append(" [").Append(s.spriteName).Append(']');
		}
		sb.Append('\n');
		foreach (Transform c in t) Print(c, depth + 1, sb);
	}
}
