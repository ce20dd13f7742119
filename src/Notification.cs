using UnityEngine;
using System.Collections;

/// <summary>
/// What a posted notification carries to its observers' handlers.
/// </summary>
public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component sender, string name, Hashtable data)
	{
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
