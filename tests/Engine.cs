using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world: tests that run it take turns.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>
/// Each test starts as a fresh start of the game would: the game's static fields are put back to
/// what they held when the process began, and time runs at normal speed.
/// </summary>
[Collection("Engine")]
public abstract class EngineTest
{
	static List<(FieldInfo Field, object Value)> s_initial;

	protected EngineTest()
	{
		if (s_initial == null)
			s_initial = typeof(ShopStats).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToList();
		else
			foreach ((FieldInfo field, object value) in s_initial) field.SetValue(null, Copy(value));
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		Host.FrameStep = 1f / 60f;
		Host.Exceptions.Clear();
	}

	/// <summary>Walks the player along the line it faces, W or S held until it is past that x.</summary>
	protected static void WalkTo(Player p, float x)
	{
		Transform me = GameObject.Find("Player").transform;
		bool on = me.position.x > x;
		p.Do(on ? "hold W" : "hold S");
		for (int i = 0; i < 500 && me.position.x > x == on; i++) Host.Frame();
		p.Do(on ? "release W" : "release S");
	}

	/// <summary>Turns the player toward a point with the right mouse button held, as the tutorial's look-around step teaches: 10 degrees a unit of "Mouse X" in a frame.</summary>
	protected static void Turn(Player p, Vector3 at)
	{
		Vector3 d = at - B.Get("Player").transform.position, f = B.Get("Player").transform.forward;
		float delta = ((Mathf.Atan2(d.x, d.z) - Mathf.Atan2(f.x, f.z)) * Mathf.Rad2Deg + 540) % 360 - 180;
		p.Do("mousedown 1");
		p.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "axis \"Mouse X\" {0}", delta / 10));
		p.Do("axis \"Mouse X\" 0");
		p.Do("mouseup 1");
	}

	/// <summary>The mouse onto the middle of the object's collider as the player sees it, and a left click if asked.</summary>
	protected static void Point(Player p, Component c, bool click = false)
	{
		Vector3 s = GameObject.FindGameObjectWithTag("PlayerCam").GetComponent<Camera>().WorldToScreenPoint(c.GetComponent<Collider>().bounds.center);
		p.Do(FormattableString.Invariant($"mouse {s.x} {s.y}"));
		if (click) { p.Do("mousedown 0"); p.Do("mouseup 0"); }
	}

	static object Copy(object value)
	{
		if (value == null || value is UnityEngine.Object || value is string || value is Delegate) return value;
		Type type = value.GetType();
		if (type.IsPrimitive || type.IsEnum) return value;
		if (value is Array a)
		{
			Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i)), i);
			return copy;
		}
		if (value is IList list && type.IsGenericType)
		{
			IList copy = (IList)Activator.CreateInstance(type);
			foreach (object item in list) copy.Add(Copy(item));
			return copy;
		}
		object result = type.IsValueType ? value : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			f.SetValue(result, Copy(f.GetValue(value)));
		return result;
	}
}
