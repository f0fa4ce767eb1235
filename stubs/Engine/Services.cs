// Stand-in for the game engine's (Unity's) 2D triggers, PlayerPrefs, WWW and Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector2 Size { get { return new Vector2(1, 1); } }

		/// <summary>
		/// Overlap is tested as two axis-aligned boxes centred on the transforms and sized by Size
		/// times lossyScale. Rotation and offset are ignored, and edge contact counts. Unity tests
		/// the real shapes.
		/// </summary>
		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			Vector3 sa = Vector3.Scale(Size, transform.lossyScale), sb = Vector3.Scale(other.Size, other.transform.lossyScale);
			return Math.Abs(a.x - b.x) * 2 <= Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(a.y - b.y) * 2 <= Math.Abs(sa.y) + Math.Abs(sb.y);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size { get { return size; } }
	}

	/// <summary>Each frame, overlapping boxes where either is a trigger get OnTriggerEnter2D once and OnTriggerStay2D every frame.</summary>
	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// Unlike Unity, no Rigidbody2D is needed for trigger messages, and OnTriggerExit2D is
		/// never sent. A pair that stops overlapping simply drops out of touching.
		/// </summary>
		internal static void Step()
		{
			var all = Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy && Engine.Live(o))
				.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
			foreach (var pair in now)
			{
				string message = touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Notify(pair.Item1, pair.Item2, message);
				Notify(pair.Item2, pair.Item1, message);
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Notify(Collider2D self, Collider2D other, string message)
		{
			if (self.IsDestroyed || other.IsDestroyed || !self.gameObject.activeInHierarchy) return;
			foreach (var c in self.gameObject.components.ToList())
				if (c is Behaviour b && b.enabled) Messages.Send(c, message, other);
		}
	}

	/// <summary>The saved game: ints, floats and strings kept in the JSON file PREFS_FILE.</summary>
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
		static Store store;
		static bool dirty;

		static string FilePath
		{
			get
			{
				return Environment.GetEnvironmentVariable("PREFS_FILE") ??
					Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-prefs.json");
			}
		}
		static Store Data
		{
			get
			{
				if (store == null) store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}
		internal static void Reload() { store = null; dirty = false; }

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Data.floats.TryGetValue(key, out var v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; dirty = true; }
		public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; dirty = true; }
		static void Remove(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
		public static void Save() { dirty = true; Flush(); }

		internal static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
	}

	/// <summary>A GET done at once: hosts ending in .example go to GAME_SERVER, or fail as with no network when it is unset.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public string text { get; private set; } = "";
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public Texture2D texture { get { return Texture2D.FromBytes(bytes); } }

		/// <summary>
		/// Unity's WWW runs asynchronously and isDone starts false. Here the GET finishes inside
		/// the constructor, which can block up to the 5 s timeout.
		/// </summary>
		public WWW(string url)
		{
			var uri = new Uri(url);
			var server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (uri.Host.EndsWith(".example"))
			{
				if (string.IsNullOrEmpty(server)) { error = "Cannot resolve destination host"; return; }
				uri = new Uri(server.TrimEnd('/') + uri.PathAndQuery);
			}
			try
			{
				using var response = client.GetAsync(uri).GetAwaiter().GetResult();
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				text = System.Text.Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
		public void Dispose() { }
	}

	/// <summary>A stand-in Android device: the calls the scripts make, answered from ANDROID_ID and INSTALLED_APPS.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		/// <summary>
		/// Only these method names get an answer here, and any other gives null cast to T. Unity
		/// forwards every call to Java.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			object result = null;
			switch (methodName)
			{
				case "getContentResolver": result = new AndroidJavaObject("android.content.ContentResolver"); break;
				case "getPackageManager": result = new AndroidJavaObject("android.content.pm.PackageManager"); break;
				case "getLaunchIntentForPackage":
					var installed = (Environment.GetEnvironmentVariable("INSTALLED_APPS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
					if (installed.Contains((string)args[0])) result = new AndroidJavaObject("android.content.Intent", args[0]);
					break;
				case "getString":
					result = args.Contains("android_id") ? (Environment.GetEnvironmentVariable("ANDROID_ID") ?? "device1") : null; break;
			}
			return (T)result;
		}
		/// <summary>
		/// Only writes a log line, where Unity invokes the Java method.
		/// </summary>
		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a)) + ")");
		}
		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
			return default(T);
		}
		public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
