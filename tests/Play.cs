using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game's statics and the stand-in's time and PlayerPrefs are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host's commands. Each test starts with the game's statics as in a
/// new process and PlayerPrefs cleared; the host loads scene 0 on the first Start.
/// </summary>
public abstract class Play {
	protected Play() {
		foreach (System.Type type in typeof(Menu).Assembly.GetTypes()) {
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? System.Activator.CreateInstance(f.FieldType) : null);
			}
		}
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Starts the host, runs the commands and returns what it printed.
	/// </summary>
	protected static string Start(params string[] commands) {
		return Capture(() => { Host.Start(); Commands(commands); });
	}

	protected static string Run(params string[] commands) {
		return Capture(() => Commands(commands));
	}

	/// <summary>
	/// Opens the menu with the given levels unlocked.
	/// </summary>
	protected static string OpenMenu(params int[] open) {
		foreach (int level in open) PlayerPrefs.SetInt("level" + level, 4);
		return Start("wait 9");
	}

	protected static string OpenEndless() {
		OpenMenu();
		return Run("click Endless_Level", "wait 4");
	}

	static void Commands(string[] commands) {
		foreach (string command in commands) Host.Command(command);
	}

	static string Capture(System.Action play) {
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try {
			play();
		} finally {
			System.Console.SetOut(console);
		}
		Assert.DoesNotContain("error:", output.ToString());
		return output.ToString();
	}

	protected static GameObject Obj(string name) {
		return Engine.Objects().First(go => go.name == name);
	}

	protected static int Count(string output, string text) {
		return Regex.Matches(output, Regex.Escape(text)).Count;
	}

	/// <summary>
	/// The printed lines that start with the prefix, without it.
	/// </summary>
	protected static List<string> Lines(string output, string prefix) {
		return output.Split('\n').Where(line => line.StartsWith(prefix)).Select(line => line.Substring(prefix.Length)).ToList();
	}

	/// <summary>
	/// The last label that is a number: the countdown or the run's time.
	/// </summary>
	protected static float Clock(string output) {
		return Lines(output, "label: ").Where(label => Regex.IsMatch(label, @"^-?\d+\.\d\d$")).Select(label => float.Parse(label, System.Globalization.CultureInfo.InvariantCulture)).Last();
	}
}
