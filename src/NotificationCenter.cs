using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Hands each posted notification to the observers of its name, as a call of the method named by
/// the notification, the way SendMessage does without requiring a receiver: private methods too,
/// with no parameter or with the Notification, IEnumerator handlers started as coroutines.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter defaultCenter = new NotificationCenter();

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	private static Dictionary<KeyValuePair<Type, string>, MethodInfo> handlers = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

	public static NotificationCenter DefaultCenter
	{
		get { return defaultCenter; }
	}

	// The third argument is always null in the callers; notifications are not filtered by sender.
	public void AddObserver(Component observer, string name, Component sender = null)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Component>();
			observers[name] = list;
		}
		if (!list.Contains(observer))
		{
			list.Add(observer);
		}
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(new Notification(sender, name, null));
	}

	public void PostNotification(Component sender, string name, Hashtable data)
	{
		PostNotification(new Notification(sender, name, data));
	}

	public void PostNotification(Notification notification)
	{
		List<Component> list;
		if (!observers.TryGetValue(notification.name, out list))
		{
			return;
		}
		// Nothing ever removes an observer, so destroyed ones are dropped here.
		list.RemoveAll(o => o == null);
		foreach (Component observer in list.ToArray())
		{
			// Like SendMessage, an observer that is destroyed meanwhile or whose object is inactive
			// is not reached (lists moved off screen stay active for this reason).
			if (observer == null || !observer.gameObject.activeInHierarchy)
			{
				continue;
			}
			MethodInfo method = FindHandler(observer.GetType(), notification.name);
			if (method == null)
			{
				continue;
			}
			try
			{
				object[] args = method.GetParameters().Length == 0 ? null : new object[] { notification };
				object result = method.Invoke(observer, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (result is IEnumerator)
				{
					((MonoBehaviour)observer).StartCoroutine((IEnumerator)result);
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	/// <summary>
	/// The method of that exact name on the type or a base type, with no parameter or one that
	/// takes a Notification; the one with the parameter is preferred.
	/// </summary>
	private static MethodInfo FindHandler(Type type, string name)
	{
		KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
		MethodInfo found;
		if (handlers.TryGetValue(key, out found))
		{
			return found;
		}
		for (Type t = type; t != null && found == null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name != name)
				{
					continue;
				}
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(Notification)))
				{
					found = m;
					break;
				}
				if (ps.Length == 0 && found == null)
				{
					found = m;
				}
			}
		}
		handlers[key] = found;
		return found;
	}
}
