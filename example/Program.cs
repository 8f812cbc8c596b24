// The example host: does what Unity's player does at start (loads the first scene, MainMenu),
// then plays the game by typed commands on standard input, one a line; each runs, then one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Scenes are registered before Start, which loads MainMenu by name.
		Scenes.Register();
		// The prefs file lives in the application's base directory, beside the executable.
		Host.UsePrefsFile(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Start();
		string line;
		// QuitRequested is tested before each read, so no line is taken from input once a command
		// has asked to quit; end of input also ends the loop.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Blank lines and lines whose first non-space character is # are skipped entirely: no
			// echo and no frame.
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				continue;
			// Each command is echoed after "> " so the output reads as a transcript of input and
			// answers.
			Console.WriteLine("> " + line);
			Run(line);
		}
	}

	public static void Start()
	{
		Application.LoadLevel("MainMenu");
		// Two frames pass after the load before the first command is read.
		Host.Frame();
		Host.Frame();
	}

	public static void Run(string line)
	{
		string answer = Execute(line);
		if (answer != null)
			Console.WriteLine(answer);
		// Once quit is requested no further frame runs.
		if (!Host.QuitRequested)
			Host.Frame();
	}

	/// <summary>Runs one command; what it has to say back, or null.</summary>
	public static string Execute(string line)
	{
		List<string> w = Words(line);
		string command = w.Count > 0 ? w[0] : "";
		// The expected count includes the command word: click, enter and exit take two arguments
		// (3), stick takes three (4), quit none (1), and every other word one (2). A misspelled
		// one-argument command passes this check and reaches the final return.
		int wanted = command == "click" || command == "enter" || command == "exit" ? 3
			: command == "stick" ? 4 : command == "quit" ? 1 : 2;
		if (w.Count != wanted)
			return "unknown command: " + line + " (click OBJECT HANDLER, press NAME, release NAME, stick NAME X Y, stickend NAME, enter TRIGGER OTHER, exit TRIGGER OTHER, wait SECONDS, show NAME, quit)";
		switch (command)
		{
		case "click":
			return Click(w[1], w[2]);
		case "press":
			// Press and Release report whether the touch was taken; Touched turns false into a
			// message.
			return Touched(w[1], EasyButton.Press(w[1]));
		case "release":
			return Touched(w[1], EasyButton.Release(w[1]));
		case "stick":
			return Touched(w[1], EasyJoystick.Move(w[1], new Vector2(Number(w[2]), Number(w[3]))));
		case "stickend":
			return Touched(w[1], EasyJoystick.MoveEnd(w[1]));
		case "enter":
		case "exit":
			return Contact(w[1], w[2], command == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
		case "wait":
			// Host.Run advances the game by the given seconds, and Run then adds one more frame.
			Host.Run(Number(w[1]));
			return null;
		case "show":
			return Show(w[1]);
		case "quit":
			Application.Quit();
			return null;
		}
		return "unknown command: " + line;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under any locale; a word that is not a number
	/// throws FormatException, which Execute does not catch.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static List<string> Words(string line)
	{
		List<string> words = new List<string>();
		for (int i = 0; i < line.Length; i++)
		{
			if (char.IsWhiteSpace(line[i]))
				continue;
			// A word that opens with a quote runs to the next quote, so "Idle Car" in quotes
			// becomes one word without its quotes; an unclosed quote takes the rest of the line.
			// Other words end at the next space or tab.
			int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOfAny(new[] { ' ', '\t' }, i);
			if (end < 0)
				end = line.Length;
			words.Add(line[i] == '"' ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
			// With i at the closing quote or the delimiter, the loop's i++ steps past it.
			i = end;
		}
		return words;
	}

	static string Touched(string name, bool touched)
	{
		if (touched)
			return null;
		// A touch that is refused on an object that exists is reported as hidden.
		return Host.Find(name) == null ? "no object " + name : name + " is hidden: the touch is refused";
	}

	/// <summary>A UI click: HANDLER(control, args) on the object's scripts.</summary>
	static string Click(string objectName, string handler)
	{
		GameObject go = Host.Find(objectName);
		if (go == null)
			return "no object " + objectName;
		if (!go.active)
			return objectName + " is inactive: the click is refused";
		dfControl control = go.GetComponent<dfControl>();
		bool handled = false;
		// GetComponentsInChildren finds child scripts as well, but the test below keeps only
		// scripts on the object itself.
		foreach (MonoBehaviour script in go.GetComponentsInChildren<MonoBehaviour>())
		{
			// The handler must take exactly (dfControl, dfMouseEventArgs). Every matching script
			// is invoked, not only the first.
			MethodInfo m = script.gameObject == go ? script.GetType().GetMethod(handler, new[] { typeof(dfControl), typeof(dfMouseEventArgs) }) : null;
			if (m == null)
				continue;
			handled = true;
			try
			{
				m.Invoke(script, new object[] { control, new dfMouseEventArgs(control) });
			}
			catch (TargetInvocationException e)
			{
				// An exception inside a handler is printed and the click still counts as handled.
				Console.WriteLine("Exception " + e.InnerException);
			}
		}
		return handled ? null : "no handler " + handler + " on " + objectName;
	}

	static string Contact(string triggerName, string otherName, string message)
	{
		GameObject trigger = Host.Find(triggerName), other = Host.Find(otherName);
		// When both objects are missing, only the trigger's name is reported.
		if (trigger == null || other == null)
			return "no object " + (trigger == null ? triggerName : otherName);
		Collider collider = other.GetComponent<Collider>();
		if (collider == null)
			return otherName + " has no collider";
		if (!trigger.active || !other.active)
			return (trigger.active ? otherName : triggerName) + " is inactive: no contact";
		// The trigger receives the other object's collider, as an engine trigger event would;
		// DontRequireReceiver keeps a trigger without the handler silent.
		trigger.SendMessage(message, collider, SendMessageOptions.DontRequireReceiver);
		return null;
	}

	static string Show(string name)
	{
		GameObject go = Host.Find(name);
		if (go == null)
			return "no object " + name;
		Renderer r = go.renderer;
		Animation a = go.animation;
		dfLabel label = go.GetComponent<dfLabel>();
		// Example answer: "Idle Car: active True, position ..., renderer none, animation none,
		// kinematic False".
		return name + ": active " + go.active + ", position " + go.transform.position + ", rotation " + go.transform.rotation
			+ ", renderer " + (r == null ? "none" : r.enabled ? "on" : "off")
			+ ", animation " + (a == null || a.currentClip == null ? "none" : a.currentClip)
			+ (label != null ? ", text \"" + label.Text + "\"" : "")
			+ (go.rigidbody != null ? ", kinematic " + go.rigidbody.isKinematic : "");
	}
}
