/*
 * A Unity MonoBehaviour that checks Serializer by round-tripping objects. Each test fills an
 * instance, encodes it with ObjectToBytes, decodes it with BytesToObject using the same type, and
 * compares fields. A mismatch is reported through Debug.LogError rather than an exception.
 * TestTypeB and TestTypeValue give the tests fields that reach every encoder branch: int, float,
 * string, DateTime, a nested object and an IList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SerializerTest : MonoBehaviour 
{
	/// <summary>
	/// Start runs two of the tests. Because failures are only logged, "test complete" prints
	/// whatever the outcome.
	/// </summary>
	void Start () 
	{
		TestDateOnly();
		TestEventInfo();
		Debug.Log("test complete");
	}
	
	/// <summary>
	/// Round-trips a midnight date through the 8-byte millisecond encoding, which must land on the
	/// same ticks.
	/// </summary>
	private void TestDateOnly()
	{
		TestTypeValue expectedValue = new TestTypeValue();
		
		expectedValue.timestamp = new DateTime(2012, 01, 02);
		var bytes = Serializer.ObjectToBytes(expectedValue);
		
		Type type = expectedValue.GetType();
		TestTypeValue result = (TestTypeValue)Serializer.BytesToObject(bytes, type);
		AssertEqual("date not correct", expectedValue.timestamp, result.timestamp);
	}
	
	/// <summary>
	/// Encodes a default instance: the int, float and date go out as fixed-size fields, while the
	/// null string, child and list go out as zero lengths.
	/// </summary>
	private void TestNull()
	{
		TestTypeValue expectedValue = new TestTypeValue();	
		
		var bytes = Serializer.ObjectToBytes(expectedValue);
		
		Type type = expectedValue.GetType();
		TestTypeValue result = (TestTypeValue)Serializer.BytesToObject(bytes, type);
		if( result.tInt != expectedValue.tInt)
		{
			Debug.LogError("tInt Error");
		}
		if( result.tString != expectedValue.tString)
		{
			Debug.LogError("tString Error");
		}
		if( result.list != expectedValue.list)
		{
			Debug.LogError("List Error");
		}
	}
	
	/// <summary>
	/// Covers every branch except the list: an int, a float, a 9-byte UTF-8 string of three
	/// characters, a date one day after the epoch (57,600,000 on the wire), and a nested TestTypeB.
	/// </summary>
	private void TestGeneral()
	{
		TestTypeValue expectedValue = new TestTypeValue();
		
        expectedValue.tInt = 2266;
        expectedValue.tFloat = 1.1f;
        expectedValue.tString = "今天我";
		
		expectedValue.timestamp = new DateTime(1970, 01, 02);
		TestTypeB child = new TestTypeB();
		child.id = 50000;
        child.name = "foobar";

        expectedValue.child = child;
		
		var bytes = Serializer.ObjectToBytes(expectedValue);
		
		Type type = expectedValue.GetType();
		TestTypeValue result = (TestTypeValue)Serializer.BytesToObject(bytes, type);
		if( result.tFloat != expectedValue.tFloat)
		{
			Debug.LogError("Float Error");
		}
		if( !result.tString.Equals(expectedValue.tString))
		{
			Debug.LogError("tString Error  acutal: "+result.tString);
		}
		if( result.tInt != expectedValue.tInt)
		{
			Debug.LogError("tInt Error");
		}
		
		if( result.child.id != expectedValue.child.id)
		{
			Debug.LogError("child id Error");
		}
		if( !result.child.name.Equals(expectedValue.child.name))
		{
			Debug.LogError("child name Error");
		}
		
		AssertEqual("date not correct", expectedValue.timestamp, result.timestamp);
	}
	
	/// <summary>
	/// Checks that a non-null child decodes correctly while the list field is null.
	/// </summary>
	private void TestNullListButNonNullChild()
	{
		TestTypeValue expectedValue = new TestTypeValue();
		
        
		TestTypeB child = new TestTypeB();
		child.id = 50000;
        child.name = "foobar";

        expectedValue.child = child;
		
		var bytes = Serializer.ObjectToBytes(expectedValue);
		
		Type type = expectedValue.GetType();
		TestTypeValue result = (TestTypeValue)Serializer.BytesToObject(bytes, type);
		if( result.list != expectedValue.list)
		{
			Debug.LogError("Float Error");
		}
		
		if( result.child.id != expectedValue.child.id)
		{
			Debug.LogError("child id Error");
		}
		if( !result.child.name.Equals(expectedValue.child.name))
		{
			Debug.LogError("child name Error");
		}
	}
	
	/// <summary>
	/// Each element takes 11 bytes (a 4-byte id, a 4-byte length and a 3-byte name), so the list
	/// total is 30. This exercises the decoder's countdown loop.
	/// </summary>
	private void TestList()
	{
		TestTypeValue expectedValue = new TestTypeValue();
		expectedValue.list = new List<TestTypeB>();
        
		TestTypeB child = new TestTypeB();
		child.id = 1000000;
        child.name = "foo";
        expectedValue.list.Add(child);
        
        TestTypeB child2 = new TestTypeB();
		child2.id = 1000001;
        child2.name = "bar";
        expectedValue.list.Add(child2);
		
		var bytes = Serializer.ObjectToBytes(expectedValue);
		
		Type type = expectedValue.GetType();
		TestTypeValue result = (TestTypeValue)Serializer.BytesToObject(bytes, type);

		AssertEqual("list contain 2 child", 2, result.list.Count);
		
		for(int i = 0; i < result.list.Count; ++i)
		{
			AssertEqual("child id not equal", expectedValue.list[i].id, result.list[i].id);
			AssertEqual("child name not equal", expectedValue.list[i].name, result.list[i].name);
		}
	}

    private void TestEventInfo() 
	{
		EventInfo info = new EventInfo();
		info.eventId = 1;
		info.name = string.Empty;
		info.desc = "hehehehehehehhehehe";
		DateTime now = DateTime.Now;
		// Drops sub-millisecond ticks because the encoder keeps only whole milliseconds, and the
		// dates would otherwise compare unequal.
		now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMillisecond));
		info.startDate = now;
		info.endDate = now.AddDays(1);
		info.eventType = 3;
		info.markType = "kk";
		info.eventLandMarkPrize = new List<EventLandMarkPrize>();
		EventLandMarkPrize prize = new EventLandMarkPrize();
		prize.eventId = 1;
		prize.markCount = 3000;
		prize.markPrize = new List<EventPrize>();
		EventPrize prizein = new EventPrize();
		prizein.type = "type1";
		prizein.count = 3;
		EventPrize prizein2 = new EventPrize();
		prizein2.type = "type2";
		prizein2.count = 5;
		prize.markPrize.Add(prizein);
		prize.markPrize.Add(prizein2);
		info.eventLandMarkPrize.Add(prize);
		info.eventBackGroundName = "test";
		
		
		var bytes = Serializer.ObjectToBytes (info);
		Type type = info.GetType();
		EventInfo result = (EventInfo)Serializer.BytesToObject(bytes, type);
		
		AssertEqual("child id not equal", info.eventId, result.eventId);
		// An empty string encodes as length zero and decodes as null, hence the coalescing.
		AssertEqual("child name not equal", info.name, result.name ?? string.Empty);
		AssertEqual("child id not equal", info.startDate, result.startDate);
		AssertEqual("child name not equal", info.endDate, result.endDate);
		AssertEqual("child id not equal", info.eventType, result.eventType);
		AssertEqual("child name not equal", info.markType, result.markType);
		AssertEqual("child id not equal", info.eventBackGroundName, result.eventBackGroundName);
	}

	/// <summary>
	/// Calls Equals on the boxed expected value, so ints and DateTimes compare by value. A mismatch
	/// is logged, not thrown.
	/// </summary>
	private void AssertEqual(string msg, System.Object expected, System.Object actual)
	{
		if (!expected.Equals (actual)) {
			Debug.LogError("assertion failed with msg " + msg + " expected " + expected+ " but actual " + actual);
		}
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
	}
}

/// <summary>
/// Implements Serializable so it can be a nested field or a list element. It encodes as a 4-byte id
/// followed by a length-prefixed name.
/// </summary>
public class TestTypeB : Serializable
{
	public int id;
	public string name;
}

/// <summary>
/// Does not implement Serializable, which Serializer allows for a top-level object; only nested
/// fields and list elements need it.
/// </summary>
public class TestTypeValue
{
	public int tInt;
	public float tFloat;
	public string tString;
	public DateTime timestamp;
	public TestTypeB child;
	
	public IList<TestTypeB> list;

}
