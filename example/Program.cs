// The host example: does what Unity and the phone do for the game. It loads scene 0 through the
// stand-in engine, runs frames of 1/60 s and reads one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One frame of 1/60 s. Each command that changes input, keys, a click or the pause state runs
	/// one such frame after it (a swipe runs six), so the game has seen the change before the next
	/// line is read.
	/// </summary>
	const float Frame = 1f / 60f;

	public static void Main()
	{
		// The scene is booted and given one frame before the first line is read.
		GameStart.Boot();
		Host.Frame(Frame);
		string line;
		// QuitRequested is checked before each read, so no line after a quit command is taken. End
		// of input also ends the loop, and either way Host.Shutdown runs.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Only spaces separate words, and empty ones are dropped: "  down 3  4" gives down, 3,
			// 4.
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
			{
				continue;
			}
			// A missing word (IndexOutOfRangeException) or a bad number ends only this command. It
			// is printed as "? " and the message, and the next line is read.
			try
			{
				Run(w);
			}
			catch (Exception e)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
		Host.Shutdown();
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "wait":
				Host.Run(F(w[1]));
				break;
			case "down":
			case "move":
				Host.Pointer(true, F(w[1]), F(w[2]));
				Host.Frame(Frame);
				break;
			case "up":
				Host.Pointer(false, F(w[1]), F(w[2]));
				Host.Frame(Frame);
				break;
			case "swipe":
				// Five pressed frames at quarter steps, then a release at the end point. From
				// (0,0) to (0,100) the pointer sits at y 0, 25, 50, 75 and 100.
				float x1 = F(w[1]), y1 = F(w[2]), x2 = F(w[3]), y2 = F(w[4]);
				for (int i = 0; i <= 4; i++)
				{
					Host.Pointer(true, x1 + (x2 - x1) * i / 4f, y1 + (y2 - y1) * i / 4f);
					Host.Frame(Frame);
				}
				Host.Pointer(false, x2, y2);
				Host.Frame(Frame);
				break;
			case "key":
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Host.Frame(Frame);
				break;
			case "click":
				Click(w);
				Host.Frame(Frame);
				break;
			case "pause":
				Host.Pause(true);
				Host.Frame(Frame);
				break;
			case "resume":
				Host.Pause(false);
				Host.Frame(Frame);
				break;
			// mic, internet and cpu only set values. They act on the next frame that some other
			// command runs.
			case "mic":
				Host.MicLevel = F(w[1]);
				break;
			case "internet":
				// Any word but "off" turns the connection on.
				Host.InternetReachable = w[1] != "off";
				break;
			case "cpu":
				Host.ProcessorFrequency = int.Parse(w[1]);
				break;
			case "find":
				foreach (Transform t in Host.All<Transform>().Where(t => t.name == w[1]))
				{
					Console.WriteLine(PathOf(t) + ": " + (t.gameObject.activeInHierarchy ? "active at " + t.position : "inactive"));
				}
				break;
			case "answer":
				// With no words the answer is null. Otherwise the words are joined back with
				// single spaces.
				Host.DialogAnswer = w.Length > 1 ? string.Join(" ", w.Skip(1)) : null;
				break;
			case "show":
				foreach (UnityEngine.UI.Text t in Host.All<UnityEngine.UI.Text>())
				{
					if (t.isActiveAndEnabled)
					{
						Console.WriteLine(PathOf(t.transform) + ": " + t.text + (t.color.a < 1f ? " (alpha " + t.color.a.ToString("0.00", CultureInfo.InvariantCulture) + ")" : ""));
					}
				}
				break;
			case "prefs":
				foreach (string p in PlayerPrefs.Dump())
				{
					Console.WriteLine(p);
				}
				break;
			case "quit":
				Host.RequestQuit();
				break;
			default:
				Console.WriteLine("? unknown command " + w[0]);
				break;
		}
	}

	static string PathOf(Transform t)
	{
		// Names from the root down, joined with "/".
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// `click Type.Method [ARG]` calls that public method on the scene's component of that type, as a
	// UI button's listener does. `Type@Name.Method` picks the component on the object named Name.
	static void Click(string[] w)
	{
		// The method is the part after the last dot. With no dot, Substring throws and the main
		// loop prints the message.
		int dot = w[1].LastIndexOf('.');
		string typeName = w[1].Substring(0, dot), method = w[1].Substring(dot + 1), objName = null;
		int at = typeName.IndexOf('@');
		if (at >= 0)
		{
			objName = typeName.Substring(at + 1);
			typeName = typeName.Substring(0, at);
		}
		// Matches the short type name. The stable sort puts active objects first, so an inactive
		// match is used only when no active one exists.
		Component target = Host.All<Component>()
			.Where(c => c.GetType().Name == typeName && (objName == null || c.name == objName))
			.OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1)
			.FirstOrDefault();
		if (target == null)
		{
			Console.WriteLine("? no " + typeName + (objName != null ? "@" + objName : "") + " in the scene");
			return;
		}
		// A one-parameter method is looked for when an argument is given, otherwise a
		// parameterless one. The first by that name wins.
		MethodInfo m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (w.Length > 2 ? 1 : 0));
		if (m == null)
		{
			Console.WriteLine("? no method " + method);
			return;
		}
		object[] args = null;
		if (w.Length > 2)
		{
			Type p = m.GetParameters()[0].ParameterType;
			string a = string.Join(" ", w.Skip(2));
			// Enums parse ignoring case and strings pass as typed. Other types go through Convert
			// with the invariant culture, so "3" becomes 3 for an int parameter.
			args = new[] { p.IsEnum ? Enum.Parse(p, a, true) : p == typeof(string) ? a : Convert.ChangeType(a, p, CultureInfo.InvariantCulture) };
		}
		try
		{
			m.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine("Exception: " + e.InnerException);
		}
	}
}
