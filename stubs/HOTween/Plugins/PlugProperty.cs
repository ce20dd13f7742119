// Stand-in for HOTween's property plug-ins: reads, interpolates and writes one named field or property of a target.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	internal class PlugProperty
	{
		const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

		readonly string name;
		readonly object endValue;
		readonly bool relative;
		FieldInfo field;
		PropertyInfo prop;
		Type type;
		float[] start, change;
		string startText, endText;

		internal PlugProperty(string name, object endValue, bool relative)
		{
			this.name = name;
			this.endValue = endValue;
			this.relative = relative;
		}

		// Finds the member and reads the start value; false (with a warning) when it can't be tweened.
		internal bool Startup(object target)
		{
			for (Type t = target.GetType(); t != null && field == null && prop == null; t = t.BaseType)
			{
				prop = t.GetProperty(name, Flags);
				if (prop == null || !prop.CanWrite)
				{
					prop = null;
					field = t.GetField(name, Flags);
				}
			}
			if (field == null && prop == null)
				return Warn(target, "has no writable field or property");
			type = prop != null ? prop.PropertyType : field.FieldType;
			object current = prop != null ? prop.GetValue(target) : field.GetValue(target);
			if (type == typeof(string))
			{
				startText = (string)current ?? "";
				endText = relative ? startText + endValue : Convert.ToString(endValue);
				return true;
			}
			start = ToArray(current);
			float[] end = ToArray(endValue);
			if (start == null || end == null || start.Length != end.Length)
				return Warn(target, "can't be tweened to a " + (endValue == null ? "null" : endValue.GetType().Name));
			change = new float[start.Length];
			for (int i = 0; i < start.Length; i++)
			{
				change[i] = relative ? end[i] : end[i] - start[i];
				if (type == typeof(Quaternion) && !relative)
					change[i] = ((change[i] % 360) + 540) % 360 - 180; // the short way round
			}
			return true;
		}

		bool Warn(object target, string what)
		{
			Debug.LogWarning("HOTween: \"" + name + "\" of " + target.GetType().Name + " " + what);
			return false;
		}

		// Writes the value at eased position f of a loop, after loops whole changes (incremental loops).
		internal void Apply(object target, float f, int loops)
		{
			object value;
			if (startText != null)
			{
				// The end text replaces the start text from the left.
				int n = f >= 1 ? endText.Length : (int)(endText.Length * Math.Max(f, 0));
				value = endText.Substring(0, n) + (n < startText.Length && f < 1 ? startText.Substring(n) : "");
			}
			else
			{
				var a = new float[start.Length];
				for (int i = 0; i < a.Length; i++)
					a[i] = start[i] + change[i] * (loops + f);
				value = FromArray(a);
			}
			if (prop != null)
				prop.SetValue(target, value);
			else
				field.SetValue(target, value);
		}

		/// <summary>
		/// Only float, int, double, Vector3 and Quaternion values are turned into numbers here. A
		/// Color, Vector2 or any other type gives null, so Startup warns and the member is not
		/// tweened. HOTween itself also tweens types such as Color and Vector2.
		/// </summary>
		static float[] ToArray(object v)
		{
			if (v is float) return new[] { (float)v };
			if (v is int) return new[] { (float)(int)v };
			if (v is double) return new[] { (float)(double)v };
			if (v is Vector3) { var a = (Vector3)v; return new[] { a.x, a.y, a.z }; }
			if (v is Quaternion) { var a = ((Quaternion)v).eulerAngles; return new[] { a.x, a.y, a.z }; }
			return null;
		}

		object FromArray(float[] a)
		{
			if (type == typeof(float)) return a[0];
			if (type == typeof(int)) return (int)Math.Round(a[0]);
			if (type == typeof(double)) return (double)a[0];
			if (type == typeof(Vector3)) return new Vector3(a[0], a[1], a[2]);
			return Quaternion.Euler(a[0], a[1], a[2]);
		}
	}
}
