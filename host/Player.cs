// The example player's commands: runs frames at 60 a second and turns typed commands into the input the engine would give.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the game from typed text: each command line becomes calls, input state or queries on
/// scene objects, followed by one frame step, so a script of commands advances game time
/// predictably.
/// </summary>
public class Player
{
	/// <summary>
	/// Fixed step of one sixtieth of a second; every Engine.Step call here passes it, so N steps
	/// equal N/60 seconds of game time.
	/// </summary>
	const float Frame = 1f / 60f;
	/// <summary>
	/// Set by the quit command or reported by the engine; Run, wait and drag check it so no further
	/// frames are stepped once quitting.
	/// </summary>
	public bool Quit { get { return quit || Engine.QuitRequested; } }
	bool quit;

	/// <summary>
	/// Builders are registered before Start can be called, so LoadScene can find any scene by name.
	/// </summary>
	public Player() { Scenes.RegisterAll(); }

	public void Start(string scene)
	{
		Engine.LoadScene(scene);
		// One frame right after loading, so the first command meets a scene that has already run a
		// frame.
		Engine.Step(Frame);
	}

	/// <summary>Runs one command and one frame after it; returns what the command itself answers.</summary>
	public string Run(string line)
	{
		// Empty entries are dropped, so "  wait   2 " gives ["wait","2"]; a blank line gives no
		// words and returns "" without stepping a frame.
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string answer;
		// A missing argument (a[0] out of range), a bad number or an unknown object becomes an
		// "error: " answer rather than ending the loop, and the frame below is still stepped.
		try { answer = Do(words[0], words.Skip(1).ToArray()); }
		catch (Exception e) { answer = "error: " + e.Message; }
		if (!Quit) Engine.Step(Frame);
		return answer;
	}

	string Do(string command, string[] a)
	{
		switch (command)
		{
			case "wait":
				// Seconds times 60, rounded: "wait 0.5" gives 30. The loop starts at 1 because Run
				// steps one more frame after the command, so the total is exactly 30; "wait 0"
				// still steps that single frame.
				int frames = (int)Math.Round(float.Parse(a[0], CultureInfo.InvariantCulture) * 60);
				for (int i = 1; i < frames && !Quit; i++) Engine.Step(Frame);
				return "";
			case "click":
				var target = Active(a[0]);
				// Words after the method name are rejoined and parsed by Argument: "click Shop Buy
				// 3" calls Buy with the int 3.
				object arg = a.Length > 2 ? Argument(string.Join(" ", a.Skip(2))) : null;
				if (!Call(target, a[1], arg)) return "no method " + a[1] + " on " + a[0];
				return "";
			case "tap":
				var tapped = Active(a[0]);
				// The pointer is placed on the object's screen point first, so handlers reading
				// Input.mousePosition see the tap there.
				Input.mousePosition = Camera.main.WorldToScreenPoint(tapped.transform.position);
				// Non-short-circuit | tries all three handlers even when an earlier one exists;
				// failure is reported only when none is found.
				bool any = Call(tapped, "OnMouseDown", null) | Call(tapped, "OnMouseUp", null) | Call(tapped, "OnClick", null);
				return any ? "" : "nothing to tap on " + a[0];
			case "drag":
				var dragged = Active(a[0]);
				Vector3 from = dragged.transform.position, to = new Vector3(Float(a[1]), Float(a[2]), from.z);
				Input.mousePosition = Camera.main.WorldToScreenPoint(from);
				Call(dragged, "OnMouseDown", null);
				// Each pass steps a frame, then moves the pointer a tenth further, so the tenth
				// OnMouseDrag sees it at the target; the object moves only if its own handler
				// moves it.
				for (int i = 1; i <= 10; i++)
				{
					Engine.Step(Frame);
					Input.mousePosition = Camera.main.WorldToScreenPoint(Vector3.Lerp(from, to, i / 10f));
					Call(dragged, "OnMouseDrag", null);
				}
				Call(dragged, "OnMouseUp", null);
				return "";
			case "key":
				if (a[0] != "escape") return "unknown key " + a[0];
				Input.PressKey(KeyCode.Escape);
				return "";
			case "type":
				// Any finds inactive input objects too; the value is the remaining words joined by
				// single spaces, since Split has already collapsed repeated spaces.
				var input = Any(a[0]).GetComponent<UIInput>();
				if (input == null) return "no UIInput on " + a[0];
				input.value = string.Join(" ", a.Skip(1));
				return "";
			case "pause":
			case "resume":
				// Sends true for pause and false for resume to each active object; inactive ones
				// receive nothing.
				foreach (var go in Engine.SceneObjects.Where(o => o.activeInHierarchy))
					Call(go, "OnApplicationPause", command == "pause");
				return "";
			case "show": return Show(Any(a[0]));
			case "count": return GameObject.FindGameObjectsWithTag(a[0]).Length.ToString();
			case "pref":
				if (!PlayerPrefs.HasKey(a[0])) return "(none)";
				var s = PlayerPrefs.GetString(a[0], null);
				if (s != null) return s;
				// A null string is taken to mean the key holds a number; NaN as the float default
				// then marks a non-float, falling through to the int reading.
				return PlayerPrefs.GetFloat(a[0], float.NaN) is float f && !float.IsNaN(f) ? f.ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetInt(a[0]).ToString();
			case "scene":
				// Active scene name, then the names of its active root objects, comma-separated.
				return SceneManager.GetActiveScene().name + ": " + string.Join(", ", Engine.SceneObjects.Where(o => o.activeInHierarchy && o.transform.parent == null).Select(o => o.name));
			case "quit": quit = true; return "";
			default: return "unknown command " + command;
		}
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses whatever the machine locale; bad text throws and Run
	/// reports it.
	/// </summary>
	static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Argument(string text)
	{
		// Int is tried before float so "3" stays an int; then float, then a scene object by name,
		// else the raw text: "Shop" becomes a GameObject only if one matches.
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
		return (object)Any(text, false) ?? text;
	}

	/// <summary>An active object by name, path or tag.</summary>
	static GameObject Active(string name)
	{
		// Name or path first, then tag; no match throws, which Run turns into an error answer.
		return GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name) ?? throw new ArgumentException("no active object " + name);
	}

	/// <summary>Any object of the scene, active or not, by name or path (active ones first).</summary>
	static GameObject Any(string name, bool required = true)
	{
		// Matches an exact name or a path suffix on a slash boundary: "Panel/Btn" matches "/UI
		// Root/Panel/Btn" but not "/UI Root/MyPanel/Btn". OrderBy is stable, so scene order holds
		// within active and inactive groups.
		var found = Engine.SceneObjects.Where(o => PathOf(o).EndsWith("/" + name.TrimStart('/')) || o.name == name)
			.OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (found == null && required) throw new ArgumentException("no object " + name);
		return found;
	}

	/// <summary>
	/// Always starts with a slash: child Btn under root "UI Root" gives "/UI Root/Btn".
	/// </summary>
	static string PathOf(GameObject go) { return (go.transform.parent == null ? "" : PathOf(go.transform.parent.gameObject)) + "/" + go.name; }

	/// <summary>Calls a method by name on each component that has it, converting the argument to its parameter.</summary>
	static bool Call(GameObject go, string method, object arg)
	{
		bool found = false;
		foreach (var c in go.GetComponents<Component>())
		{
			var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(x => x.Name == method).OrderBy(x => Math.Abs(x.GetParameters().Length - (arg == null ? 0 : 1))).FirstOrDefault();
			if (m == null) continue;
			found = true;
			var ps = m.GetParameters();
			// Conversion runs outside the try, so a failed conversion reaches Run; only exceptions
			// raised inside the method are unwrapped and reported, letting other components still
			// be called.
			object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Engine.ReportException(e.InnerException); }
		}
		return found;
	}

	static object Convert(object arg, Type type)
	{
		// A GameObject passed to a component parameter becomes that component; a string parameter
		// gets the object's name or invariant text; other types go through ChangeType, e.g. int 3
		// to float 3.
		if (arg == null || type.IsInstanceOfType(arg)) return arg;
		if (arg is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
		if (type == typeof(string)) return arg is GameObject g ? g.name : System.Convert.ToString(arg, CultureInfo.InvariantCulture);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static string Show(GameObject go)
	{
		var sb = new StringBuilder(PathOf(go).TrimStart('/') + (go.activeInHierarchy ? " active" : " inactive") + " tag=" + go.tag + " at " + go.transform.position + " turned " + go.transform.eulerAngles);
		foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			var type = c.GetType();
			// Public fields of every component; public declared properties only for types from the
			// engine's own assembly.
			var values = type.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => (f.Name, f.GetValue(c)))
				.Concat(type.Assembly == typeof(GameObject).Assembly
					? type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, p.GetValue(c)))
					: Enumerable.Empty<(string, object)>());
			sb.Append("\n  ").Append(type.Name).Append(':');
			foreach (var (name, value) in values) sb.Append(' ').Append(name).Append('=').Append(Text(value));
		}
		return sb.ToString();
	}

	static string Text(object value)
	{
		if (value == null) return "null";
		// Unity's bool test also reports destroyed objects as "null".
		if (value is UnityEngine.Object o) return o ? o.name : "null";
		if (value is string s) return "\"" + s + "\"";
		// Collections print at most 12 items, each through Text recursively.
		if (value is IEnumerable e && !(value is string)) return "[" + string.Join(",", e.Cast<object>().Take(12).Select(Text)) + "]";
		return System.Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
