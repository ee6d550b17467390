// The host's part of the Unity engine: builds a scene by name in place of the scene files, presses
// buttons, types into input fields and prints what changed after each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	public static readonly Dictionary<string, Type[]> scripts = new Dictionary<string, Type[]> {
		{ "HCI_Menu", new[] { typeof(HCI_Menu) } },
		{ "HCI_Tools", new[] { typeof(HCI_Base), typeof(HCI_Tools) } },
		{ "HCI_Sensor", new[] { typeof(HCI_Base), typeof(HCI_Sensor) } },
		{ "HCI_Scanner", new[] { typeof(HCI_Base), typeof(HCI_Scanner) } },
		{ "SerialPortIni", new[] { typeof(SerialPortIni) } },
	};

	public static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
	static List<KeyValuePair<string, GameObject>> shown = new List<KeyValuePair<string, GameObject>> ();
	static Dictionary<string, string> printed = new Dictionary<string, string> ();

	/// <summary>
	/// The scene's scripts and an AudioSource on one GameObject; each empty public field gets a new
	/// object named after the field.
	/// </summary>
	public static void Build (string name)
	{
		behaviours.Clear ();
		shown.Clear ();
		printed.Clear ();
		GameObject root = new GameObject (name);
		root.AddComponent<AudioSource> ();
		foreach (Type type in scripts [name]) {
			MonoBehaviour script = (MonoBehaviour)root.AddComponent (type);
			behaviours.Add (script);
			foreach (FieldInfo field in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (field.GetValue (script) != null)
					continue;
				if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom (field.FieldType)) {
					GameObject go = new GameObject (field.Name);
					go.AddComponent<Image> ();
					if (field.FieldType == typeof(GameObject)) {
						go.AddComponent<Text> ();
						go.AddComponent<InputField> ();
						field.SetValue (script, go);
					} else {
						field.SetValue (script, go.AddComponent (field.FieldType));
					}
					shown.Add (new KeyValuePair<string, GameObject> (type.Name + "." + field.Name, go));
				} else if (typeof(UnityEngine.Object).IsAssignableFrom (field.FieldType)) {
					UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance (field.FieldType);
					o.name = field.Name;
					field.SetValue (script, o);
				}
			}
		}
		Console.WriteLine ("Scene " + name);
	}

	/// <summary>
	/// Presses the button whose handler has this name; false where no script has one.
	/// </summary>
	public static bool Press (string method)
	{
		MonoBehaviour script = behaviours.FirstOrDefault (b => b.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) != null);
		if (script == null)
			return false;
		PlayerLoop.Call (script, method);
		return true;
	}

	/// <summary>
	/// Types text into the input field of that name; false where there is none.
	/// </summary>
	public static bool Enter (string field, string text)
	{
		InputField input = Find (field)?.GetComponent<InputField> ();
		if (input == null)
			return false;
		input.text = text;
		return true;
	}

	public static GameObject Find (string field)
	{
		return shown.Where (s => s.Key == field || s.Key.EndsWith ("." + field)).Select (s => s.Value).FirstOrDefault ();
	}

	/// <summary>
	/// Runs one frame, with input after the new scripts' Start, and prints each text, input text,
	/// sprite and shown state that changed.
	/// </summary>
	public static void Frame (Action input = null)
	{
		PlayerLoop.RunFrame (input);
		foreach (KeyValuePair<string, GameObject> s in shown.ToList ()) {
			Print (s.Key, "", s.Value.activeSelf ? "shown" : "hidden");
			Print (s.Key, " text", s.Value.GetComponent<Text> ()?.text);
			Print (s.Key, " input", s.Value.GetComponent<InputField> ()?.text);
			Print (s.Key, " sprite", s.Value.GetComponent<Image> ().sprite?.name);
		}
	}

	static void Print (string label, string what, string value)
	{
		string key = label + what;
		string old;
		if (!printed.TryGetValue (key, out old))
			old = what == "" ? "shown" : what == " sprite" ? null : string.Empty;
		if (value == old || (value == null && what != " sprite"))
			return;
		printed [key] = value;
		if (!string.IsNullOrEmpty (old) && value != null && value.StartsWith (old))
			Console.WriteLine (key + " +: " + value.Substring (old.Length));
		else
			Console.WriteLine (key + ": " + value);
	}
}
