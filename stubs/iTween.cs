// Stand-in for the iTween tweening plug-in: a small working replacement (MoveTo of x/y, ValueTo).
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutBack, easeOutCubic, easeOutExpo }

	// The MoveTo running on each target, so that a new MoveTo there replaces it.
	static readonly ConditionalWeakTable<GameObject, iTween> moves = new ConditionalWeakTable<GameObject, iTween>();

	bool is_move, local, has_x, has_y, begun, done;
	float from_x, from_y, to_x, to_y, duration, elapsed;
	string on_update;
	EaseType ease = EaseType.easeOutExpo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd last argument is dropped here, where iTween's Hash logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween old;
		if (moves.TryGetValue(target, out old) && !old.done) { old.done = true; Destroy(old); }
		iTween t = Make(target, args);
		t.is_move = true;
		// Only x, y, islocal, time and easetype are read, while iTween's delay, z and callbacks
		// are ignored.
		t.local = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		t.has_x = args.ContainsKey("x");
		t.has_y = args.ContainsKey("y");
		if (t.has_x) t.to_x = Convert.ToSingle(args["x"]);
		if (t.has_y) t.to_y = Convert.ToSingle(args["y"]);
		moves.AddOrUpdate(target, t);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Make(target, args);
		t.from_x = Convert.ToSingle(args["from"]);
		t.to_x = Convert.ToSingle(args["to"]);
		// Only float values are tweened here, always messaging this object, while iTween also
		// takes vectors, colours and onupdatetarget.
		t.on_update = args["onupdate"] as string;
	}

	static iTween Make(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
		return t;
	}

	// Penner's curves on 0..1; back overshoot 1.70158.
	static float Curve(EaseType type, float k)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.easeInBack: return k * k * ((s + 1) * k - s);
			case EaseType.easeOutBack: k -= 1; return k * k * ((s + 1) * k + s) + 1;
			case EaseType.easeOutCubic: k -= 1; return k * k * k + 1;
			case EaseType.easeOutExpo: return k >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * k);
			default: return k;
		}
	}

	static float Mix(float a, float b, float e, bool end) { return end ? b : a + (b - a) * e; }

	Vector3 Pos() { return local ? transform.localPosition : transform.position; }

	void Update()
	{
		if (done) return;
		if (!begun)
		{
			begun = true;
			if (is_move) { Vector3 p0 = Pos(); from_x = p0.x; from_y = p0.y; }
		}
		elapsed += Time.deltaTime;
		bool end = duration <= 0 || elapsed >= duration;
		float e = end ? 1f : Curve(ease, elapsed / duration);
		if (is_move)
		{
			Vector3 p = Pos();
			p = new Vector3(has_x ? Mix(from_x, to_x, e, end) : p.x, has_y ? Mix(from_y, to_y, e, end) : p.y, p.z);
			if (local) transform.localPosition = p; else transform.position = p;
		}
		else if (on_update != null) gameObject.SendMessage(on_update, Mix(from_x, to_x, e, end));
		if (end) { done = true; Destroy(this); }
	}
}
