// Stand-in for the Etcetera native Android alerts plug-in: alerts are printed, the host answers them.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string button)
	{
		Engine.Print("[alert] " + title + ": " + message + " [" + button + "]");
	}

	public static void showAlert(string title, string message, string button1, string button2)
	{
		Engine.Print("[alert] " + title + ": " + message + " [" + button1 + "] [" + button2 + "]");
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	static EtceteraAndroidManager()
	{
		Engine.OnReset += () => alertButtonClickedEvent = null;
	}

	/// <summary>
	/// The user pressed that button of the open alert (the host's alert command).
	/// </summary>
	public static void alertButtonClicked(string button)
	{
		alertButtonClickedEvent?.Invoke(button);
	}
}
