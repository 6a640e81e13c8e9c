// The host plays the Unity player's part: it registers the scenes (Scenes.cs), loads scene 0, runs frames
// and turns typed commands into touches, the back key, waiting and app pauses.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : null);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Engine.Print("> " + line);
			if (!Run(line))
				break;
		}
		// Unity writes PlayerPrefs to disk when the player quits.
		PlayerPrefs.Save();
	}

	/// <summary>A fresh engine with the game's scenes; scene 0 loads and the player runs a second.</summary>
	public static void Start(string prefsFile)
	{
		Engine.PrefsFile = prefsFile;
		Engine.Reset();
		Scenes.Register();
		Engine.LoadFirstLevel();
		Engine.Wait(1f);
	}

	/// <summary>Runs one command; false when the host should end.</summary>
	public static bool Run(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string argument = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "tap":
				Tap(argument);
				break;
			case "back":
				Engine.PressBack();
				break;
			case "wait":
				Engine.Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "pause":
			case "resume":
				Engine.SetPaused(parts[0] == "pause");
				Engine.Frame();
				break;
			case "alert":
				EtceteraAndroidManager.alertButtonClicked(argument);
				Engine.Frame();
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			case "":
				break;
			default:
				Engine.Print("Commands: tap NAME, back, wait SECONDS, pause, resume, alert BUTTON, show, quit");
				break;
		}
		return !Engine.QuitRequested;
	}

	/// <summary>The active object with that name, or whose parents end with the path's other parts.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy || go.name != names[names.Length - 1])
				continue;
			Transform t = go.transform;
			int i = names.Length - 2;
			for (; i >= 0 && t.parent != null && t.parent.name == names[i]; i--)
				t = t.parent;
			if (i < 0)
				return go;
		}
		return null;
	}

	static void Tap(string path)
	{
		GameObject go = Find(path);
		if (go == null)
		{
			Engine.Print("No active object " + path + ".");
			return;
		}
		// A touch reaches only what the screen shows: nothing scaled to zero or inside a widget of width 0.
		Transform hidden = HiddenBy(go);
		if (hidden != null)
		{
			Engine.Print(path + " is not shown (" + hidden.name + " is scaled to zero or 0 wide): not touched.");
			return;
		}
		go.SendMessage("OnMouseDown");
		go.SendMessage("OnMouseUp");
		go.SendMessage("OnClick");
		Engine.Frame();
	}

	/// <summary>The object or parent that hides go: scaled to zero, or a widget of width 0; null when it is shown.</summary>
	static Transform HiddenBy(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIWidget widget = t.GetComponent<UIWidget>();
			if (t.localScale.x == 0f || t.localScale.y == 0f || (widget != null && widget.width == 0))
				return t;
		}
		return null;
	}

	/// <summary>Each object the screen shows, as parent/name, with its text, sprite or texture, value, button or music.</summary>
	static void Show()
	{
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy || HiddenBy(go) != null)
				continue;
			List<string> parts = new List<string>();
			foreach (UILabel label in go.GetComponents<UILabel>())
				parts.Add("\"" + label.text + "\"");
			foreach (UISprite sprite in go.GetComponents<UISprite>())
				parts.Add("[" + sprite.spriteName + "]");
			foreach (UITexture texture in go.GetComponents<UITexture>())
				parts.Add("[" + (texture.mainTexture != null ? texture.mainTexture.name : "") + "]");
			foreach (UIProgressBar bar in go.GetComponents<UIProgressBar>())
				parts.Add(bar.value.ToString("0.00"));
			foreach (UIButton button in go.GetComponents<UIButton>())
				parts.Add(button.enabled ? "button" : "button, disabled");
			foreach (AudioSource source in go.GetComponents<AudioSource>())
			{
				if (source.playOnAwake)
					parts.Add(source.mute || source.volume <= 0f ? "muted" : "playing");
			}
			if (parts.Count > 0)
				Engine.Print("  " + (go.transform.parent == null ? "" : go.transform.parent.name + "/") + go.name + ": " + string.Join(" ", parts));
		}
		foreach (string text in Engine.GuiLabels)
			Engine.Print("  GUI: " + text);
	}
}
