using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts a scene (HCI_Menu unless named) and reads typed lines: Method presses that button,
// Field=text types into that input field, "wait N" lets N seconds of frames run, quit ends.
public static class Program
{
	public static void Main (string[] args)
	{
		SceneManager.sceneBuilder = Scene.Build;
		Scene.Build (args.Length > 0 ? args [0] : "HCI_Menu");
		BlockingCollection<string> lines = new BlockingCollection<string> ();
		new Thread (() => {
			string line;
			while ((line = Console.ReadLine ()) != null)
				lines.Add (line);
			lines.CompleteAdding ();
		}) { IsBackground = true }.Start ();

		double waitUntil = 0;
		bool done = false;
		while (!done) {
			Scene.Frame (() => {
				string line;
				if (PlayerLoop.Now < waitUntil || !lines.TryTake (out line)) {
					done = lines.IsCompleted && PlayerLoop.Now >= waitUntil;
					return;
				}
				line = line.Trim ();
				if (Console.IsInputRedirected)
					Console.WriteLine ("> " + line);
				int eq = line.IndexOf ('=');
				if (line == "quit")
					done = true;
				else if (line.StartsWith ("wait "))
					waitUntil = PlayerLoop.Now + double.Parse (line.Substring (5), CultureInfo.InvariantCulture);
				else if (eq > 0 ? !Scene.Enter (line.Substring (0, eq), line.Substring (eq + 1)) : line != "" && !Scene.Press (line))
					Console.WriteLine ("No such button or input field: " + line);
			});
			Thread.Sleep (15);
		}
	}
}
