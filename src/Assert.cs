/*
 * Static checks that report a failure through Debug.LogError instead of throwing, so the caller
 * keeps running after a failed assertion.
 */
using System;
using UnityEngine;


public class Assert
{
	public static void assertEquals(string msg, object expected, object actual)
	{
		if (!expected.Equals (actual)) {
			Debug.LogError("assertion failed with msg " + msg + " expected " + expected+ " but actual " + actual);
		}
	}
	
	public static void assertNull(string msg, object actual){
		if (actual != null){
			Debug.LogError("should be null: " + msg);
		}
	}
	
	public static void assertTrue(string msg, bool actual){
		if (!actual) {
			Debug.LogError("should be true: " + msg);
		}
	}
}
