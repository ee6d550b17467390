using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds scenes as the example host does, with the saved settings in a file of the test's own.
/// </summary>
public abstract class Panel
{
	protected Panel ()
	{
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "hci-prefs-" + Guid.NewGuid () + ".txt");
		SceneManager.sceneBuilder = Scene.Build;
	}

	protected static void Load (string name)
	{
		if (HCI_Base.arduino)
			HCI_Base.arduino.Disconnect ();
		PlayerLoop.Unload ();
		Scene.Build (name);
		Scene.Frame ();
	}

	protected static void Press (string method)
	{
		Assert.True (Scene.Press (method), method);
		Scene.Frame ();
	}

	protected static void Enter (string field, string text)
	{
		Assert.True (Scene.Enter (field, text), field);
	}

	protected static T Script<T> () where T : MonoBehaviour
	{
		return Scene.behaviours.OfType<T> ().FirstOrDefault ();
	}

	protected static string Text (string field)
	{
		return Scene.Find (field).GetComponent<Text> ().text;
	}

	protected static string Input (string field)
	{
		return Scene.Find (field).GetComponent<InputField> ().text;
	}

	protected static string Sprite (string field)
	{
		return Scene.Find (field).GetComponent<Image> ().sprite.name;
	}

	protected static bool Shown (string field)
	{
		return Scene.Find (field).activeSelf;
	}

	/// <summary>
	/// Runs frames until the condition holds, for at most the given seconds.
	/// </summary>
	protected static bool Until (Func<bool> condition, double seconds = 5)
	{
		double end = PlayerLoop.Now + seconds;
		while (!condition ()) {
			if (PlayerLoop.Now > end)
				return false;
			Scene.Frame ();
			System.Threading.Thread.Sleep (10);
		}
		return true;
	}

	/// <summary>
	/// Lists the ports and opens the device stand-in's, /dev/ttyUSB0 (run through
	/// stubs/with-device.sh).
	/// </summary>
	protected static void Connect (string scene)
	{
		Load (scene);
		Open ("/dev/ttyUSB0");
		Assert.Equal ("Port connected.", Text ("ComText"));
	}

	/// <summary>
	/// Lists the ports and presses the Open_PortN button whose text is port.
	/// </summary>
	protected static void Open (string port)
	{
		Press ("ScanCOM_ports");
		int i = 1;
		while (Text ("c" + i + "Text") != port)
			i++;
		Press ("Open_Port" + i);
	}

	protected static bool Logged (string text)
	{
		return Until (() => Text ("HCI_Base.InfoText").Contains (text));
	}

	/// <summary>
	/// Hands a device line to the panel byte by byte, as the serial link does.
	/// </summary>
	protected static void Receive (string line)
	{
		foreach (char c in line)
			HCI_Base.HCI_CallBack (c);
		Scene.Frame ();
	}
}
