// The engine's part: loads the scene, runs the frames and feeds the input file's steps as a player would; saves on quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project host -- <input file>");
			return 2;
		}
		Script.Run(File.ReadAllLines(args[0]), Console.Out);
		return 0;
	}
}

public static class Script
{
	const float Frame = 1f / 60f;

	// Steps, one a line ('#' starts a comment):
	//   wait <seconds> | tap <button object name> | touch <x,y> <x,y> ... (screen pixels, one point a frame, then lift)
	//   key <KeyCode> (Escape is the Back key) | pause | resume | show
	// tap on an object with a collider and no button touches the object's point on the screen.
	public static GameControl Run(string[] lines, TextWriter output)
	{
		GameControl gc = Scene.Build();
		Engine.Step(Frame);
		foreach (string raw in lines)
		{
			string line = raw.Split('#')[0].Trim();
			if (line.Length == 0)
				continue;
			output.WriteLine("> " + line);
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (w[0])
			{
				case "wait":
					for (float t = 0; t < Num(w[1]) && !Application.quitRequested; t += Frame)
						Engine.Step(Frame);
					break;
				case "tap":
					GameObject b = GameObject.Find(w[1]);
					UIButton button = b == null ? null : b.GetComponent<UIButton>();
					if (button != null)
						Tap(button);
					else if (b != null && b.GetComponent<Collider>() != null)
						Input.SetTouches(new UnityEngine.Touch(Camera.main.WorldToScreenPoint(b.transform.position), TouchPhase.Began));
					else
						output.WriteLine("no active button " + w[1]);
					Engine.Step(Frame);
					break;
				case "touch":
					Touch(w, output);
					break;
				case "key":
					Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
					Engine.Step(Frame);
					break;
				case "pause":
				case "resume":
					Engine.SendToAll("OnApplicationPause", w[0] == "pause");
					Engine.Step(Frame);
					break;
				case "show":
					Show(gc, output);
					break;
				default:
					output.WriteLine("unknown step: " + line);
					break;
			}
			if (Application.quitRequested)
				break;
		}
		Engine.SendToAll("OnApplicationQuit");
		PlayerPrefs.Save();
		return gc;
	}

	// A button's handler failing is logged, as the engine logs an exception in an event.
	static void Tap(UIButton b)
	{
		try
		{
			b.Tap();
		}
		catch (TargetInvocationException e)
		{
			Debug.LogError(e.InnerException);
		}
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// Touch down on the first point, move through the others one a frame, lift on the last, then a frame with no touch.
	static void Touch(string[] w, TextWriter output)
	{
		Vector2 prev = Vector2.zero;
		for (int i = 1; i < w.Length; i++)
		{
			string[] xy = w[i].Split(',');
			Vector2 p = new Vector2(Num(xy[0]), Num(xy[1]));
			TouchPhase phase = i == 1 ? TouchPhase.Began : i == w.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved;
			Input.SetTouches(new UnityEngine.Touch(p, phase, i == 1 ? Vector2.zero : p - prev, Frame));
			Engine.Step(Frame);
			prev = p;
		}
		Engine.Step(Frame);
	}

	// The number a digit-sprite display shows: its lit digits, highest first.
	static string Digits(GuiNewScore g)
	{
		string n = "";
		foreach (exSprite d in new[] { g.TenThousands, g.Thousands, g.Hundreds, g.Tens, g.Ones })
			if (d != null && d.renderer.enabled)
				n += d.index;
		return n;
	}

	// Whether an object is within the main camera's view and every panel it is in is brought in.
	static bool OnScreen(Transform t)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(t.position);
		if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height)
			return false;
		for (; t != null; t = t.parent)
			if (t.GetComponent<UIPanelBase>() != null && !t.GetComponent<UIPanelBase>().broughtIn)
				return false;
		return true;
	}

	// What a screen would show: the game state and every active text.
	static void Show(GameControl gc, TextWriter output)
	{
		output.WriteLine("state: " + gc.gameState);
		foreach (Component c in UnityEngine.Object.FindObjectsOfType(typeof(Component)))
		{
			PropertyInfo p = c.GetType().GetProperty("text");
			FieldInfo f = c.GetType().GetField("text");
			object text = p != null ? p.GetValue(c) : f != null ? f.GetValue(c) : null;
			if (text is string s && s.Length > 0 && c.gameObject.active && (c.renderer == null || c.renderer.enabled) && OnScreen(c.transform))
				output.WriteLine("  " + c.gameObject.name + ": " + s.Replace("\n", " / "));
			if (c is GuiNewScore g && c.gameObject.active)
				output.WriteLine("  " + c.gameObject.name + ": " + Digits(g));
		}
	}
}
