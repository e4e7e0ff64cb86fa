// Stand-in for iTween: not the real library. MoveTo/ScaleTo/MoveFrom/ScaleFrom move a GameObject's
// position or scale linearly after a delay, then send "oncomplete" to the object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween {
	internal class Tween {
		public GameObject target;
		public Hashtable args;
		public bool scale, started;
		public float elapsed;
		public Vector3 from, to;

		public float Get(string key, float value) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value; }
		public Vector3 Now { get { return scale ? target.transform.localScale : target.transform.position; } }
		public void Set(Vector3 v) { if (scale) target.transform.localScale = v; else target.transform.position = v; }
	}

	internal static List<Tween> tweens = new List<Tween>();

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static Tween Add(GameObject target, Hashtable args, bool scale) {
		Tween t = new Tween { target = target, args = args, scale = scale };
		tweens.Add(t);
		return t;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, args, true); }
	public static void MoveFrom(GameObject target, Vector3 position, float time) { From(Add(target, Hash("time", time), false), position); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { From(Add(target, Hash("time", time), true), scale); }

	static void From(Tween t, Vector3 start) {
		t.started = true;
		t.to = t.Now;
		t.from = start;
		t.Set(start);
	}

	public static void Stop(GameObject target) { tweens.RemoveAll(t => t.target == target); }
	public static void StopByName(string name) { tweens.RemoveAll(t => name.Equals(t.args["name"])); }

	internal static void Step() {
		foreach (Tween t in tweens.ToArray()) {
			if (t.target == null) { tweens.Remove(t); continue; }
			if (!tweens.Contains(t) || !t.target.activeInHierarchy) continue;
			t.elapsed += Time.deltaTime;
			float e = t.elapsed - t.Get("delay", 0), time = t.Get("time", 1);
			if (e < -1e-4f) continue;
			if (!t.started) {
				t.started = true;
				t.from = t.Now;
				// Only the x, y and z keys set the goal here; iTween's position and islocal
				// arguments are ignored.
				t.to = new Vector3(t.Get("x", t.from.x), t.Get("y", t.from.y), t.Get("z", t.from.z));
			}
			bool done = e >= time - 1e-4f;
			// Motion is linear here, unlike iTween, whose default ease is easeOutExpo.
			t.Set(done ? t.to : Vector3.Lerp(t.from, t.to, e / time));
			if (!done) continue;
			tweens.Remove(t);
			if (t.args.ContainsKey("oncomplete")) t.target.SendMessage((string)t.args["oncomplete"]);
		}
	}
}
