// Stand-in for the game's server (not the real server).
// Runs GameServer with settings.json beside the exe (or the path given) until Ctrl+C or SIGTERM.
using System;
using System.IO;
using System.Threading;

static class Program
{
	static int Main(string[] _Args)
	{
		string _Path = _Args.Length > 0 ? _Args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
		GameServer _Server = new GameServer(_Path);
		_Server.Start();
		Console.WriteLine("GameServer listening on " + _Server.Url);

		// Not stdin: it is closed at once when started in the background
		ManualResetEvent _Quit = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) =>
		{
			e.Cancel = true;
			_Quit.Set();
		};
		AppDomain.CurrentDomain.ProcessExit += (s, e) => _Quit.Set();
		_Quit.WaitOne();
		_Server.Stop();
		return 0;
	}
}
