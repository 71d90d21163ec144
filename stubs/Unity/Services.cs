// Stand-in for Unity's platform services (not Unity): Application, PlayerPrefs, Resources, scenes,
// WWW, Social and the small static helpers the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { English = 10, Korean = 23, Unknown = 43 }

	public static class Application
	{
		// The game runs as its Android build: no editor shortcut is taken.
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always Android in this stub, unlike Unity, where the property reports the platform the
		/// player is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Taken from the LANG environment variable, so only values starting with ko or en
				// are recognised and anything else gives Unknown; Unity reports the operating
				// system's language instead.
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				if (lang.StartsWith("ko")) return SystemLanguage.Korean;
				if (lang.StartsWith("en")) return SystemLanguage.English;
				return SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Only prints the address here, while Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }

		public static void Quit()
		{
			// Unity closes the player, but this stub only prints and sets Engine.QuitRequested,
			// which the tests check.
			Engine.Print("Quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable fields here; Unity's Screen.width and height are read-only properties
		/// that give the real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		private static string _ID;

		// Stable per machine; the stand-in lets a test play a second device.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (_ID == null)
				{
					string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
					_ID = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed + Environment.UserName))).ToLowerInvariant();
				}
				return _ID;
			}
			set { _ID = value; }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// A plain field in this stub, not the system clipboard that Unity's property reads and
		/// writes.
		/// </summary>
		public static string systemCopyBuffer = string.Empty;
	}

	// The device's Java side is not here: a static setX call keeps its value for getX.
	public class AndroidJavaClass
	{
		private static readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
		private readonly string _Class;

		public AndroidJavaClass(string className) { _Class = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			if (methodName.StartsWith("set")) _Values[_Class + "." + methodName.Substring(3)] = args[0];
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			object value;
			return methodName.StartsWith("get") && _Values.TryGetValue(_Class + "." + methodName.Substring(3), out value) ? (T)value : default(T);
		}
	}

	// Saved to the JSON file at Path (the host sets it) on every change.
	public static class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> _Prefs = new Dictionary<string, JsonElement>();
		private static string _Path;

		public static string Path
		{
			get { return _Path; }
			set
			{
				_Path = value;
				_Prefs = value != null && File.Exists(value)
					? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(value))
					: new Dictionary<string, JsonElement>();
			}
		}

		public static bool HasKey(string key) { return _Prefs.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { JsonElement v; return _Prefs.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { JsonElement v; return _Prefs.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { JsonElement v; return _Prefs.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void DeleteAll() { _Prefs.Clear(); Save(); }

		public static void Save()
		{
			if (_Path != null) File.WriteAllText(_Path, JsonSerializer.Serialize(_Prefs));
		}

		private static void Set(string key, object value)
		{
			_Prefs[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
	}

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader with the requested name, whereas Unity returns null when no
		/// shader of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public static class Resources
	{
		private static readonly Dictionary<string, GameObject> _Prefabs = new Dictionary<string, GameObject>();

		// The folder the game's Resources were copied to.
		public static string Root = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		// Stand-in plumbing: each Instantiate of the prefab at path builds a fresh copy.
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			_Prefabs[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) { _Prefab = build };
		}

		// A text asset, a registered prefab, or a blank placeholder for missing art.
		public static Object Load(string path)
		{
			GameObject prefab;
			if (_Prefabs.TryGetValue(path, out prefab)) return prefab;
			string file = System.IO.Path.Combine(Root, path + ".txt");
			if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = path };
			if (path.StartsWith("Textures/")) return new Texture2D { name = path };
			return null;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> _Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { _Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// Posts the form for real over HTTP.
	public class WWW : IDisposable
	{
		private static readonly HttpClient _Client = new HttpClient();
		private static readonly List<Task> _Pending = new List<Task>();
		private readonly Task _Task;
		private string _Text = string.Empty;
		private string _Error;

		public WWW(string url, WWWForm form)
		{
			_Task = Post(url, form);
			lock (_Pending) _Pending.Add(_Task);
		}

		private async Task Post(string url, WWWForm form)
		{
			try
			{
				using (HttpResponseMessage response = await _Client.PostAsync(url, new FormUrlEncodedContent(form._Fields)))
				{
					_Text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) _Error = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
				}
			}
			catch (Exception e)
			{
				_Error = e.Message;
			}
		}

		public bool isDone { get { return _Task.IsCompleted; } }
		public string error { get { return isDone ? _Error : null; } }
		public string text { get { return isDone ? _Text : string.Empty; } }
		/// <summary>
		/// Does nothing here, so a request still in flight keeps running; disposing Unity's WWW
		/// aborts it.
		/// </summary>
		public void Dispose() { }

		// Stand-in plumbing: waits (up to 10 s) for the requests in flight.
		public static void WaitPending()
		{
			Task[] tasks;
			lock (_Pending)
			{
				_Pending.RemoveAll(t => t.IsCompleted);
				tasks = _Pending.ToArray();
			}
			if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(10));
		}
	}

	// Without a sign-in plugin the local user never authenticates.
	public static class Social
	{
		private class LocalPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }
			public string id { get { return "0"; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		public static ISocialPlatform Active { get; set; } = new LocalPlatform();
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.UI { internal class Placeholder { } }
namespace UnityEngine.Networking { internal class Placeholder { } }

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class SceneManager
	{
		private static readonly Dictionary<string, Action> _Scenes = new Dictionary<string, Action>();
		private static string _Active = string.Empty;
		private static string _Pending;
		private static AsyncOperation _Operation;

		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		// Stand-in plumbing: how the host builds each scene.
		public static void Register(string name, Action build) { _Scenes[name] = build; }

		public static Scene GetActiveScene() { return new Scene { name = _Active }; }

		// The scene swaps at the end of the frame.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			_Pending = sceneName;
			_Operation = new AsyncOperation();
			return _Operation;
		}

		internal static void LoadPending()
		{
			if (_Pending == null) return;
			string name = _Pending;
			_Pending = null;
			Action build;
			if (!_Scenes.TryGetValue(name, out build))
			{
				Engine.Print(string.Format("Scene '{0}' couldn't be loaded", name));
				return;
			}
			foreach (GameObject root in Engine._Roots.ToArray())
				if (!root._DontDestroy) Engine.DestroyNow(root);
			_Active = name;
			Engine.Build(build);
			_Operation.isDone = true;
			Engine.Print("Scene: " + name);
			if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			_Active = string.Empty;
			_Pending = null;
			sceneLoaded = null;
		}
	}
}
