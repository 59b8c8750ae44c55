// Replacement for the iTween plug-in: each tween is a component on the tweened object that runs in scaled
// game time (linear easing), reaches its target exactly, then sends oncomplete to oncompletetarget.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string method;
	Hashtable args;
	float delay, time, elapsed;
	bool running;
	Vector3 from, to;
	List<KeyValuePair<Renderer, float>> fades = new List<KeyValuePair<Renderer, float>>();

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "MoveBy", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "RotateTo", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "FadeTo", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "ValueTo", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "ShakeRotation", args); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, "ShakeScale", args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
	}

	static void Launch(GameObject target, string method, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.method = method;
		t.args = args;
		t.delay = t.Number("delay", 0);
		// Options such as speed and looptype are not read here. Only delay and time set the
		// timing, unlike the iTween plug-in.
		t.time = t.Number("time", 1);
	}

	float Number(string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

	Vector3 Axes(Vector3 v)
	{
		return new Vector3(Number("x", v.x), Number("y", v.y), Number("z", v.z));
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in gameObject.GetComponents<iTween>())
			if (other != this && other.running && other.method == method) other.Kill();
		Transform t = transform;
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		switch (method)
		{
			case "MoveTo":
				from = local ? t.localPosition : t.position;
				to = Axes(args.Contains("position") ? (Vector3)args["position"] : from);
				break;
			case "MoveBy": from = t.localPosition; to = from + Axes(Vector3.zero); break;
			case "ScaleTo": from = t.localScale; to = Axes(args.Contains("scale") ? (Vector3)args["scale"] : from); break;
			case "RotateTo": from = t.localEulerAngles; to = Axes(from); break;
			case "FadeTo":
				foreach (Renderer r in Renderers(gameObject)) fades.Add(new KeyValuePair<Renderer, float>(r, r.material.color.a));
				to.x = Number("alpha", 0);
				break;
			// Only float values are tweened here. The plug-in's ValueTo also takes vectors and
			// colours.
			case "ValueTo": from.x = Number("from", 0); to.x = Number("to", 0); break;
			default:
				from = method == "ShakeScale" ? t.localScale : t.localEulerAngles;
				to = Axes(args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero);
				break;
		}
	}

	static List<Renderer> Renderers(GameObject go)
	{
		var all = new List<Renderer>(go.GetComponents<Renderer>());
		foreach (Transform child in go.transform.children) all.AddRange(Renderers(child.gameObject));
		return all;
	}

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			Begin();
		}
		elapsed += Time.deltaTime;
		// Progress is linear. The easetype argument is never read, while the plug-in eases by
		// default.
		float k = time <= 0 ? 1 : Mathf.Clamp(elapsed / time, 0, 1);
		Apply(k);
		if (k < 1) return;
		Kill();
		if (args.Contains("oncomplete"))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (target != null) Player.Call(target, (string)args["oncomplete"], null, false);
		}
	}

	void Apply(float k)
	{
		Transform t = transform;
		Vector3 v = Vector3.Lerp(from, to, k);
		switch (method)
		{
			case "MoveTo":
				if (args.Contains("islocal") && (bool)args["islocal"]) t.localPosition = v; else t.position = v;
				break;
			case "MoveBy": t.localPosition = v; break;
			case "ScaleTo": t.localScale = v; break;
			case "RotateTo": t.localEulerAngles = v; break;
			case "FadeTo":
				foreach (var fade in fades)
					fade.Key.material.color = new Color(fade.Key.material.color.r, fade.Key.material.color.g, fade.Key.material.color.b, fade.Value + (to.x - fade.Value) * k);
				break;
			case "ValueTo":
				GameObject target = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
				if (args.Contains("onupdate") && target != null) Player.Call(target, (string)args["onupdate"], v.x, true);
				break;
			default:
				// Each frame picks a fresh random offset within amount with no fade-out, and k of
				// 1 snaps back to from. The plug-in's shake dies down over time.
				Vector3 shaken = k < 1 ? from + Vector3.Scale(to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) : from;
				if (method == "ShakeScale") t.localScale = shaken; else t.localEulerAngles = shaken;
				break;
		}
	}
}
