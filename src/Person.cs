/*
 * Plain data holder serialized to JSON by LitJsonTest through its public fields.
 */
using UnityEngine;

public class Person {

	public string Name;
	public int Age;
	public System.DateTime Birthday;
}
