/*
 * Turns one typed command into simulated player input and runs engine frames so the game reacts.
 * Do splits the line, reads every word after the command as a float (0 where it is not a number)
 * and resolves the second word with Find. Run then applies the input and ends with at least one
 * Frame. Frame keeps stepping the engine while frames end in a scene load. Unknown commands,
 * missing objects and exceptions are printed rather than thrown. Show, Members and Text print an
 * object's transform and the public fields and properties of its components.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's input: runs one typed line (click, press, release, key, swipe, touch, axis, hover, push,
/// wait, show), at least one frame a line. A NAME may be a path such as StopMenu/retryButton.
/// </summary>
public static class Player {
	/// <summary>
	/// The object last sent OnMouseEnter, kept across commands so the next hover can send it
	/// OnMouseExit first.
	/// </summary>
	static GameObject hovered;

	public static void Do(string line) {
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// n[i] holds word i+1: for "swipe 100 200 300 200" n is {100, 200, 300, 200}, and for
		// "push Car 1 2 3" n[0] is 0 from the name, so the velocity is n[1..3].
		float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
		GameObject g = w.Length > 1 ? Find(w[1]) : null;
		// These six commands act on the named object, so they stop here when Find gives null; key,
		// swipe, touch, axis and wait need no object.
		if ("click press release hover push show".Split(' ').Contains(w[0]) && g == null) {
			Console.WriteLine("no object " + (w.Length > 1 ? w[1] : ""));
			return;
		}
		// An exception from Run, such as a missing argument word or a missing component, is
		// printed, and the frames Run had not yet reached are skipped.
		try { Run(w, n, g); } catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
	}

	static void Run(string[] w, float[] n, GameObject g) {
		switch (w[0]) {
		case "click": g.GetComponent<tk2dUIItem>()?.Click(); break;
		case "press": g.GetComponent<tk2dButton>()?.Press(); break;
		case "release": g.GetComponent<tk2dButton>()?.Release(); break;
		case "key":
			if (!Enum.TryParse(w[1], out KeyCode key)) { Console.WriteLine("no key " + w[1]); return; }
			Input.keysDown.Add(key);
			// keysDown is filled for this one frame and keysUp for the closing Frame after the
			// switch, so a key is down for exactly one frame.
			Frame();
			Input.keysUp.Add(key);
			break;
		case "swipe":
		case "touch":
			for (int i = 0; i <= 10; i++) {
				// Eleven samples, i = 0 to 10, lie on the straight line between the two points:
				// for 100 200 to 300 200, i = 5 gives (200, 200). Each sample gets a frame, and
				// the end event gets the closing one.
				Vector2 p = new Vector2(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10);
				if (w[0] == "touch") Input.touchList.Add(new Touch(0, p, i == 0 ? TouchPhase.Began : TouchPhase.Moved));
				else { Input.mouseDown = i == 0; Input.mousePosition = p; }
				Frame();
			}
			if (w[0] == "touch") Input.touchList.Add(new Touch(0, new Vector2(n[2], n[3]), TouchPhase.Ended));
			else Input.mouseUp = true;
			break;
		case "axis": Input.axes[w[1]] = n[1]; break;
		case "hover":
			if (hovered != null) hovered.SendMessage("OnMouseExit");
			(hovered = g).SendMessage("OnMouseEnter");
			break;
		case "push": g.GetComponent<Rigidbody>().velocity = new Vector3(n[1], n[2], n[3]); break;
		case "wait":
			// Runs round(seconds / deltaTime) frames in all, counting the closing Frame, but at
			// least one: at 0.02 s a frame, wait 1 runs 49 here plus 1, and wait 0 runs 1.
			for (int i = 1; i < Math.Round(n[0] / Time.deltaTime); i++) Frame();
			break;
		case "show": Show(g); break;
		// Unknown commands return before the closing Frame, so no time passes.
		default: Console.WriteLine("unknown command " + w[0]); return;
		}
		Frame();
	}

	/// <summary>One frame, and after a scene load the frames until its objects have started, as a player sees it.</summary>
	internal static void Frame() {
		while (!Engine.quit && Engine.Frame()) { }
	}

	/// <summary>The scene's object by name or path, active ones first.</summary>
	public static GameObject Find(string path) {
		string[] parts = path.Split('/');
		Func<GameObject, bool> fits = g => {
			Transform t = g.transform;
			// Walks up from the object's own name, matching the path's parts from last to first. A
			// path need not start at a root, so StopMenu/retryButton matches any retryButton whose
			// parent is StopMenu.
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent) if (t == null || t.name != parts[i]) return false;
			return true;
		};
		var all = Engine.Objects.Where(fits).ToArray();
		// Among several matches the first active one in Engine.Objects order wins, then the first
		// inactive one; null when nothing matches.
		return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
	}

	public static void Show(GameObject g) {
		Transform t = g.transform;
		Console.WriteLine($"{g.name}: active {g.activeInHierarchy}, position {t.position}, rotation {t.eulerAngles}, scale {t.localScale}");
		// Transform is left out because its values are already in the header line.
		foreach (Component c in g.GetComponents(typeof(Component)).Where(c => !(c is Transform))) {
			Console.WriteLine($"  {c.GetType().Name}: {Members(c, true)}");
		}
	}

	static string Members(object o, bool deep) {
		var fields = o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => (f.Name, f.FieldType, (Func<object>)(() => f.GetValue(o))));
		var props = o.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
			.Where(p => p.GetIndexParameters().Length == 0 && p.GetMethod != null && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object))
			.Select(p => (p.Name, p.PropertyType, (Func<object>)(() => p.GetValue(o))));
		return string.Join(", ", fields.Concat(props).Select(m => {
			// A getter that throws shows as name=? and the listing goes on.
			try { return m.Name + "=" + Text(m.Item3(), deep); } catch (Exception) { return m.Name + "=?"; }
		}));
	}

	static string Text(object v, bool deep) {
		// A destroyed Unity object compares equal to null, so it prints null, not its old name.
		if (v is UnityEngine.Object o && o == null) return "null";
		if (v is GameObject || v is Component) return ((UnityEngine.Object)v).name;
		// Other Unity objects, such as a Material, are expanded one level when deep and only named
		// by type inside that expansion, which stops the recursion.
		if (v is UnityEngine.Object) return deep ? "{" + Members(v, false) + "}" : v.GetType().Name;
		if (v is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + Text(d[k], deep))) + "}";
		if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(x => Text(x, deep))) + "]";
		// Floats keep up to three decimals with a dot: 0.12345 prints 0.123 and 2 prints 2.
		if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
		return v == null ? "null" : v.ToString();
	}
}
