/*
 * Drives the game from the console. It registers the scenes, loads Ready, then loops, stepping the
 * engine by the real elapsed time about every 15 ms while a background thread queues typed lines.
 * Each frame takes at most one queued line, and only after any wait has passed; Command runs it
 * and returns the delay before the next. The loop ends on quit, when the engine asks to quit, or
 * once input has closed and the queue is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays Unity's part. Starts the Ready scene, runs frames in real time, prints what the
/// engine tells it and reads typed commands, one a frame; the end of input quits.
/// </summary>
public static class Program
{
	const string Usage = "commands: tap PATH METHOD | set PATH VALUE | drag PATH DX DY | back | wait SECONDS | show [PATH] | quit";

	static bool _Quit;

	public static void Main(string[] args)
	{
		// Invariant culture keeps float.Parse and double.Parse the same on every machine; where a
		// comma is the decimal separator, "0.5" would otherwise parse as 5.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The first argument picks the prefs file, so separate runs keep separate saves.
		PlayerPrefs.Path = args.Length > 0 ? args[0] : "PlayerPrefs.json";
		if(args.Length > 1)
		{
			// A second device on this machine.
			SystemInfo.deviceUniqueIdentifier = args[1];
		}
		Scenes.Register();
		SceneManager.LoadSceneAsync("Ready");
		Console.WriteLine(Usage);

		BlockingCollection<string> lines = new BlockingCollection<string>();
		// ReadLine blocks, so input is read on its own thread and frames keep running while nobody
		// types.
		new Thread(() =>
		{
			string line;
			while((line = Console.ReadLine()) != null)
			{
				lines.Add(line);
			}
			// Marking the queue complete lets the loop below end once every queued line has run.
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double last = 0, waitUntil = 0;
		while(!_Quit && !Engine.QuitRequested)
		{
			double now = clock.Elapsed.TotalSeconds;
			// The step is the wall-clock time since the last step, so it includes the sleep and
			// the time the previous command took.
			Engine.Step((float)(now - last));
			last = now;

			string line;
			// One command a frame, so what a tap starts gets at least one frame before the next
			// command runs.
			if(now >= waitUntil && lines.TryTake(out line))
			{
				waitUntil = now + Command(line);
			}
			else if(now >= waitUntil && lines.IsCompleted)
			{
				break;
			}
			Thread.Sleep(15);
		}
	}

	// Runs one typed command; returns how long to wait before the next.
	static double Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			// A missing argument throws IndexOutOfRangeException from words[n], which the catch
			// turns into the usage line; other failures, such as a bad number or a missing
			// component, print their message.
			switch(words.Length > 0 ? words[0] : string.Empty)
			{
			case "":
				break;
			case "tap":
				string error = Scenes.Tap(words[1], words[2]);
				if(error != null)
				{
					Console.WriteLine(error);
				}
				break;
			case "set":
				GameObject target = Find(words[1]);
				string value = string.Join(" ", words, 2, words.Length - 2);
				if(target.GetComponent<UIInput>() != null)
				{
					target.GetComponent<UIInput>().value = value;
				}
				else
				{
					target.GetComponent<UISlider>().value = float.Parse(value);
				}
				break;
			case "drag":
				UIScrollView view = Find(words[1]).GetComponent<UIScrollView>();
				float dx = float.Parse(words[2]), dy = float.Parse(words[3]);
				// The axis the view cannot scroll is zeroed: on a vertical view, drag PATH 10 20
				// moves by (0, 20).
				view.MoveRelative(new Vector3(view.movement == UIScrollView.Movement.Vertical ? 0f : dx, view.movement == UIScrollView.Movement.Horizontal ? 0f : dy, 0f));
				break;
			case "back":
				Input.PressKey(KeyCode.Escape);
				break;
			case "wait":
				// Only wait returns nonzero; Main then holds later commands for that many seconds
				// while frames keep running.
				return double.Parse(words[1]);
			case "show":
				Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
				foreach(string text in Scenes.Labels(words.Length > 1 ? Find(words[1]) : null))
				{
					Console.WriteLine(text);
				}
				break;
			case "quit":
				_Quit = true;
				break;
			default:
				Console.WriteLine(Usage);
				break;
			}
		}
		catch(Exception e)
		{
			Console.WriteLine(string.Format("{0}: {1}", line, e is IndexOutOfRangeException ? Usage : e.Message));
		}
		return 0;
	}

	static GameObject Find(string path)
	{
		GameObject go = Scenes.Find(path);
		if(go == null)
		{
			throw new ArgumentException("no active object " + path);
		}
		return go;
	}
}
