/*
 * Runs the game as a text session. Session points the engine's console at a buffer, registers the
 * menu and race builders, builds the prefabs, loads level 0 and runs one frame. Each typed line
 * then becomes a tap, slider move, key, axis, message-box answer or timed wait, usually followed
 * by a frame, and Do returns what the game printed. Program feeds standard input to Do until input
 * ends or the game quits, then sends quit if the game is still running.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Reign;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the levels as Unity would load them, runs frames, and turns
/// typed commands into the player's taps.
/// </summary>
public sealed class Session
{
	readonly StringWriter output = new StringWriter();

	public Session(string prefsFile)
	{
		Engine.console = output;
		PlayerPrefs.UseFile(prefsFile);
		Engine.RegisterLevel(0, MenuLevel.Build);
		Engine.RegisterLevel(Scenes.Race, RaceLevel.Build);
		Engine.Build(Prefabs.Build);
		Engine.LoadFirstLevel(0);
		// One frame runs at once, so the menu's first output is ready for the first Take.
		Frame();
	}

	public bool ended { get { return Engine.quit; } }

	/// <summary>What the game printed since the last call.</summary>
	public string Take()
	{
		string text = output.ToString();
		// Clearing after reading makes each Take return only text written since the previous call.
		output.GetStringBuilder().Clear();
		return text;
	}

	public string Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.FirstOrDefault() ?? string.Empty;
		string rest = string.Join(" ", words.Skip(1));
		// The words between the command and the last word: for "slide Gas Pedal 0.5", rest is "Gas
		// Pedal 0.5" and name is "Gas Pedal"; with one word, Take gets -1 and yields nothing.
		string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
		float value = 0f;
		// The invariant culture makes "0.5" parse the same in any locale.
		bool numberLast = words.Length > 1 && float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		KeyCode key;
		switch (command)
		{
			case "": break;
			case "click": Tap(rest, "OnClick", null); break;
			case "press": Tap(rest, "OnPress", true); break;
			case "release": Tap(rest, "OnPress", false); break;
			case "slide":
				GameObject target = numberLast ? Named(name) : null;
				UISlider slider = target == null ? null : target.GetComponent<UISlider>();
				// When the object is missing, Named has already printed; this message covers a
				// missing number or an object that has no slider.
				if (!numberLast || (target != null && slider == null)) output.WriteLine("slide takes a slider's name and a value");
				else if (slider != null)
				{
					slider.sliderValue = value;
					Frame();
				}
				break;
			case "wait":
				if (!numberLast) output.WriteLine("wait takes a number of seconds");
				// Runs value / step frames, rounded: with a step of 0.02, "wait 1" runs 50. A
				// missing number leaves value at 0, so no frames run, and the loop stops early if
				// the game quits.
				for (int i = 0; i < Math.Round(value / Engine.step) && !ended; i++) Engine.RunFrame();
				break;
			case "show": Show(); break;
			case "answer":
				if (rest != "ok" && rest != "cancel") output.WriteLine("answer takes ok or cancel");
				else if (!MessageBoxManager.Answer(rest == "ok" ? MessageBoxResult.Ok : MessageBoxResult.Cancel)) output.WriteLine("No message box is open");
				else Frame();
				break;
			case "key":
				if (!Enum.TryParse(rest, true, out key)) output.WriteLine("No key named " + rest);
				else
				{
					Engine.PressKey(key);
					Frame();
				}
				break;
			case "axis":
				if (!numberLast) output.WriteLine("axis takes a name and a value");
				else
				{
					Engine.SetAxis(name, value);
					Frame();
				}
				break;
			case "quit": Application.Quit(); break;
			default: output.WriteLine("Unknown command: " + command); break;
		}
		return Take();
	}

	GameObject Named(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) output.WriteLine("No active object named " + name);
		return target;
	}

	void Tap(string name, string message, object value)
	{
		GameObject target = Named(name);
		if (target == null) return;
		// The click passes a null value, while press and release pass true or false.
		target.SendMessage(message, value);
		Frame();
	}

	void Frame()
	{
		// No frames run after the game has quit.
		if (!ended) Engine.RunFrame();
	}

	/// <summary>Each active, enabled and visible label as "object name: text", then the GUI labels of the last frame.</summary>
	void Show()
	{
		foreach (GameObject o in Engine.activeObjects)
		{
			UILabel label = o.GetComponent<UILabel>();
			UnityEngine.UI.Text text = o.GetComponent<UnityEngine.UI.Text>();
			// A label is listed only when enabled, not fully transparent and non-empty.
			if (label != null && label.enabled && label.alpha > 0f && label.text.Length > 0) output.WriteLine(o.name + ": " + label.text);
			if (text != null && text.enabled && text.text.Length > 0) output.WriteLine(o.name + ": " + text.text);
		}
		foreach (string text in Engine.guiText) output.WriteLine("GUI: " + text);
	}
}

public static class Program
{
	/// <summary>The saved settings go to the file named as the first argument, or player.prefs here.</summary>
	public static void Main(string[] args)
	{
		Session session = new Session(args.Length > 0 ? args[0] : "player.prefs");
		Console.Write(session.Take());
		string line;
		while (!session.ended && (line = Console.ReadLine()) != null) Console.Write(session.Do(line));
		// When input ends first, quit is still sent so the game gets its shutdown.
		if (!session.ended) Console.Write(session.Do("quit"));
	}
}
