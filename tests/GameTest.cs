// Test helpers: each test starts the host afresh (the engine stand-in reset, empty or given PlayerPrefs,
// the game's static fields back to their first values) and drives it with the host's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static List<KeyValuePair<FieldInfo, object>> firstValues;
	readonly string prefsFile = Path.GetTempFileName();

	protected GameTest()
	{
		RestoreStatics();
		Engine.Echo = false;
		File.WriteAllText(prefsFile, "");
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}

	/// <summary>The scripts' statics, as a new process has them (Unity's domain reload).</summary>
	protected static void RestoreStatics()
	{
		if (firstValues == null)
		{
			firstValues = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type type in typeof(Game).Assembly.GetTypes().Where(t => !t.Name.Contains("<") && !t.IsGenericTypeDefinition))
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly)
						firstValues.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in firstValues)
			pair.Key.SetValue(null, Copy(pair.Value));
	}

	static object Copy(object value)
	{
		Array array = value as Array;
		return array != null ? array.Clone() : value;
	}

	/// <summary>Starts the game as its start command does, on these saved PlayerPrefs (key, value pairs).</summary>
	protected void Boot(params object[] saved)
	{
		List<string> lines = new List<string>();
		for (int i = 0; i < saved.Length; i += 2)
		{
			object value = saved[i + 1];
			string type = value is int ? "int" : (value is float ? "float" : "string");
			lines.Add(type + "\t" + saved[i] + "\t" + value);
		}
		File.WriteAllLines(prefsFile, lines);
		Host.Start(prefsFile);
	}

	/// <summary>Runs host commands, as typed at its prompt.</summary>
	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	/// <summary>The moves that need no purchase.</summary>
	protected static readonly string[] FreeMoves = { "Spin01", "Spin02", "Spin03", "Extend01", "Extend02", "Extend03" };

	protected static GameObject Shown(string path)
	{
		return Host.Find(path);
	}

	protected static string Text(string path)
	{
		return Shown(path).GetComponent<UILabel>().text;
	}

	protected static bool Printed(string text)
	{
		return Engine.Lines.Any(line => line.Contains(text));
	}

	protected static void ForgetPrinted()
	{
		Engine.Lines.Clear();
	}

	/// <summary>From the main menu to the map with the first dancer.</summary>
	protected void OpenMap()
	{
		Run("tap Play", "wait 0.5", "tap 0", "wait 1");
	}

	/// <summary>The practice act, past the dancer's walk-in, with the tutorial already played.</summary>
	protected void StartPractice()
	{
		Boot("Tutorial On", 0, "Tutorial Played", 1);
		OpenMap();
		Run("tap Map/0", "wait 2.5");
	}

	/// <summary>Taps a new move as each one ends.</summary>
	protected void Dance(params string[] moves)
	{
		foreach (string move in moves)
			Run("tap " + move, "wait 1.1");
	}
}
