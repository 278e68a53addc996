// Stand-in for the iTween tweening library: each call adds an iTween component to the target that moves, scales or punches it over time (scaled, or real with "ignoretimescale"), after "delay", then sends "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeInCirc,
		easeOutCirc,
		easeOutExpo
	}

	enum Kind
	{
		Move,
		MoveBy,
		Scale,
		Punch
	}

	static readonly List<iTween> tweens = new List<iTween>();

	Kind kind;
	Hashtable args;
	float time, delay, elapsed, lastRealtime;
	EaseType easeType;
	bool realtime, isLocal, running, paused;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.MoveBy);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	public static void PunchPosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Punch);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in On(target))
		{
			tween.End();
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in On(target))
		{
			tween.paused = true;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in On(target))
		{
			tween.paused = false;
		}
	}

	static List<iTween> On(GameObject target)
	{
		tweens.RemoveAll(t => t == null);
		return tweens.FindAll(t => t.gameObject == target);
	}

	/// <summary>
	/// Only time, delay, easetype, ignoretimescale and islocal are read here, and position, scale,
	/// x, y, z, speed and the oncomplete keys later; other keys that iTween honours, such as
	/// looptype or onstart, are ignored in this stub.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.args = args;
		tween.time = args.Contains("time") ? Number(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? Number(args["delay"]) : 0f;
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.realtime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.lastRealtime = Time.realtimeSinceStartup;
		tweens.Add(tween);
	}

	static float Number(object value)
	{
		return Convert.ToSingle(value);
	}

	void Update()
	{
		float dt = realtime ? Time.realtimeSinceStartup - lastRealtime : Time.deltaTime;
		lastRealtime = Time.realtimeSinceStartup;
		if (paused)
		{
			return;
		}
		if (!running)
		{
			delay -= dt;
			if (delay > 0f)
			{
				return;
			}
			Begin();
		}
		elapsed += dt;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			End();
			if (args.Contains("oncomplete"))
			{
				GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// A newly started tween takes over from a running one of the same sort on the same object.
	void Begin()
	{
		foreach (iTween other in On(gameObject))
		{
			if (other != this && other.running && Sort(other.kind) == Sort(kind))
			{
				other.End();
			}
		}
		running = true;
		if (kind == Kind.Scale)
		{
			from = transform.localScale;
			to = args.Contains("scale") ? (Vector3)args["scale"] : from;
		}
		else
		{
			from = isLocal ? transform.localPosition : transform.position;
			to = kind == Kind.Punch ? Vector3.zero : (args.Contains("position") ? (Vector3)args["position"] : from);
		}
		// MoveBy's x/y/z are added to the start; PunchPosition's are the punch amount.
		Vector3 offset = kind == Kind.MoveBy ? from : Vector3.zero;
		if (args.Contains("x")) to.x = offset.x + Number(args["x"]);
		if (args.Contains("y")) to.y = offset.y + Number(args["y"]);
		if (args.Contains("z")) to.z = offset.z + Number(args["z"]);
		if (args.Contains("speed") && !args.Contains("time"))
		{
			time = Vector3.Distance(from, to) / Number(args["speed"]);
		}
	}

	static Kind Sort(Kind kind)
	{
		return kind == Kind.MoveBy ? Kind.Move : kind;
	}

	void Apply(float t)
	{
		Vector3 value;
		if (kind == Kind.Punch)
		{
			// This stub's punch swings through two full sine cycles whose size shrinks linearly to
			// zero at t = 1, which is not iTween's own decaying punch curve.
			value = from + to * (float)(Math.Sin(t * Math.PI * 4.0) * (1f - t));
		}
		else
		{
			value = Vector3.Lerp(from, to, Ease(t));
		}
		if (kind == Kind.Scale)
		{
			transform.localScale = value;
		}
		else if (isLocal)
		{
			transform.localPosition = value;
		}
		else
		{
			transform.position = value;
		}
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.linear:
				return t;
			case EaseType.easeInSine:
				return 1f - (float)Math.Cos(t * Math.PI / 2.0);
			case EaseType.easeOutSine:
				return (float)Math.Sin(t * Math.PI / 2.0);
			case EaseType.easeInOutSine:
				return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
			case EaseType.easeInCirc:
				return 1f - (float)Math.Sqrt(1f - t * t);
			case EaseType.easeOutCirc:
				return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
			default:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
		}
	}

	void End()
	{
		tweens.Remove(this);
		Destroy(this);
	}
}
