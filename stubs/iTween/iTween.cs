// Stand-in for the iTween tweening library: each tween is a component on its target that really
// moves, scales, rotates or fades it over the given time, frame by frame (loopType none, loop or
// pingPong; easeType is taken as a smooth in-out curve, or linear).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each call adds an iTween component to the target that interpolates position, scale, Y rotation
/// or renderer alpha in Update from values captured at launch, and Stop destroys the target's
/// running tweens. Here every easeType other than "linear" gets the same smoothstep curve p²(3−2p),
/// whereas iTween itself offers many named curves.
/// </summary>
public class iTween : MonoBehaviour {
	enum Kind { MoveTo, MoveBy, ScaleTo, RotateBy, FadeTo }

	Kind kind;
	float duration;
	float elapsed;
	string loopType;
	bool smooth;
	Vector3 from;
	Vector3 to;
	float fromAngle;
	float byAngle;
	float fromAlpha;
	float toAlpha;
	bool stopped;
	static readonly List<iTween> running = new List<iTween>();

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static float Get(Hashtable args, string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		running.RemoveAll(r => r == null);
		running.Add(tween);
		tween.kind = kind;
		tween.duration = Math.Max(Get(args, "time", 1), 1e-4f);
		tween.loopType = args.ContainsKey("loopType") ? (string)args["loopType"] : "none";
		tween.smooth = !args.ContainsKey("easeType") || (string)args["easeType"] != "linear";
		Transform t = target.transform;
		switch (kind) {
			case Kind.MoveTo:
				tween.from = t.position;
				tween.to = new Vector3(Get(args, "x", t.position.x), Get(args, "y", t.position.y), Get(args, "z", t.position.z));
				break;
			case Kind.MoveBy:
				tween.from = t.position;
				tween.to = t.position + new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
				break;
			case Kind.ScaleTo:
				tween.from = t.localScale;
				tween.to = new Vector3(Get(args, "x", t.localScale.x), Get(args, "y", t.localScale.y), Get(args, "z", t.localScale.z));
				break;
			case Kind.RotateBy:
				tween.fromAngle = (float)(2 * Math.Atan2(t.rotation.y, t.rotation.w) * 180 / Math.PI);
				tween.byAngle = Get(args, "y", 0) * 360;
				break;
		}
		return tween;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }

	public static void FadeTo(GameObject target, float alpha, float time) {
		var tween = Launch(target, Kind.FadeTo, Hash("time", time));
		var r = target.GetComponent<Renderer>();
		tween.fromAlpha = r != null && r.material != null ? r.material.color.a : 1;
		tween.toAlpha = alpha;
	}

	public static void Stop(GameObject target) {
		foreach (var tween in running.ToArray())
			if (tween.gameObject == target) {
				running.Remove(tween);
				tween.stopped = true;
				Destroy(tween);
			}
	}

	void Update() {
		if (stopped) return;
		elapsed += Time.deltaTime;
		float p = elapsed / duration;
		if (loopType == "loop") p %= 1;
		else if (loopType == "pingPong") {
			p %= 2;
			if (p > 1) p = 2 - p;
		} else if (p >= 1) p = 1;
		float e = smooth ? p * p * (3 - 2 * p) : p;
		Transform t = transform;
		switch (kind) {
			case Kind.MoveTo:
			case Kind.MoveBy:
				t.position = from + (to - from) * e;
				break;
			case Kind.ScaleTo:
				t.localScale = from + (to - from) * e;
				break;
			case Kind.RotateBy:
				t.rotation = Quaternion.AroundY(fromAngle + byAngle * e);
				break;
			case Kind.FadeTo:
				var r = GetComponent<Renderer>();
				if (r != null && r.material != null) r.material.color.a = fromAlpha + (toAlpha - fromAlpha) * e;
				break;
		}
		if (loopType == "none" && elapsed >= duration) {
			running.Remove(this);
			Destroy(this);
		}
	}
}
