/*
 * Converts objects to and from a compact big-endian byte format by reflecting over their public
 * instance fields, writing no names or type tags. ObjectToBytes encodes each field in GetFields
 * order and concatenates the pieces. BytesToObject walks the same field list of the target type
 * with one advancing cursor, so both sides must use the same type. Strings, nested objects
 * implementing an interface named Serializable, and IList<T> fields carry 4-byte length prefixes,
 * and these recurse for nested data. GetLengthFromBytes checks each prefix before it is used.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.Linq;

#region StateObject
/// <summary>
/// Bundles a socket with a fixed 256-byte receive buffer, a MemoryStream that grows as chunks are
/// appended, and a running byte total.
/// </summary>
public class StateObject
{
    // Size of buffer
    public const int BufferSize = 256;
    // Receive buffer.
    public byte[] buffer = new byte[BufferSize];

    public System.Net.Sockets.Socket workSocket;
    public System.IO.MemoryStream receivedStream = new System.IO.MemoryStream();

    public int totalBytesRead;
}

#endregion StateObject
public static class Serializer
{
	/// <summary>
	/// Every number is written big-endian: on little-endian hardware BitConverter's output is
	/// reversed before it is stored.
	/// </summary>
	public static byte[] ObjectToBytes(System.Object obj)
	{
#region collect field and set capacity
		Type objType = obj.GetType();
		FieldInfo[] objFields = objType.GetFields(BindingFlags.Public | BindingFlags.Instance);
		// One slot per field. A slot left null by an unknown type is skipped by Combine, so that
		// field contributes no bytes.
		byte[][] fieldBytes = new byte[objFields.Length][];
#endregion

		for( int fieldIndex = 0; fieldIndex < objFields.Length; ++fieldIndex)
		{
			var field = objFields[fieldIndex].GetValue(obj);

			if( objFields[fieldIndex].FieldType == typeof(int))
			{
				fieldBytes[fieldIndex] = BitConverter.GetBytes((int)field);
				if( BitConverter.IsLittleEndian ){ Array.Reverse(fieldBytes[fieldIndex]); }
				continue;
			}
			if( objFields[fieldIndex].FieldType == typeof(float))
			{
				fieldBytes[fieldIndex] = BitConverter.GetBytes((float)field);
				if( BitConverter.IsLittleEndian ){ Array.Reverse(fieldBytes[fieldIndex]); }
				continue;
			}

			if(objFields[fieldIndex].FieldType == typeof(DateTime))
			{
				DateTime dt = (DateTime) field;
				TimeSpan ts=new TimeSpan();
                ts=dt.Subtract(new DateTime(1970, 1, 1));
                
                // Whole milliseconds since 1970-01-01 minus 28,800,000 ms (eight hours), stored as
                // an 8-byte long; sub-millisecond ticks are dropped. Example: 1970-01-02 gives
                // 86,400,000 − 28,800,000 = 57,600,000.
                long shouldSend =(long) (ts.Ticks/10000-28800000);   //注意时差
				fieldBytes[fieldIndex] = BitConverter.GetBytes(shouldSend);
				if( BitConverter.IsLittleEndian ){ Array.Reverse(fieldBytes[fieldIndex]); }
				continue;
			}
			if( objFields[fieldIndex].FieldType == typeof(string))
			{
				// Null and empty strings both produce a bare zero length, so the decoder cannot
				// tell them apart and leaves the field null.
				if( field == null)
				{
					byte[] nullSize = BitConverter.GetBytes(0);
					if( BitConverter.IsLittleEndian ){ Array.Reverse(nullSize); }
					fieldBytes[fieldIndex] = nullSize;
				}
				else
				{
					// The prefix counts UTF-8 bytes, not characters: three CJK characters take 9
					// bytes.
					var stringField = Encoding.UTF8.GetBytes(field.ToString());
					var stringSize = BitConverter.GetBytes(stringField.Length);
					if( BitConverter.IsLittleEndian ){ Array.Reverse(stringSize); }
				
					fieldBytes[fieldIndex] = CombineBecomeOne(stringSize, stringField);
				}
				continue;
			}
			
			// A nested object is recognised by an interface named Serializable and written as a
			// 4-byte length followed by its own recursive encoding.
			if(objFields[fieldIndex].FieldType.GetInterface("Serializable") != null)
			{
				// A null child is written as zero length. A non-null child with no encodable
				// fields also yields zero and reads back as null.
				if( field == null)
				{
					byte[] nullSize = BitConverter.GetBytes(0);
					if( BitConverter.IsLittleEndian ){ Array.Reverse(nullSize); }
					fieldBytes[fieldIndex] = nullSize;
				}
				else
				{
					var childField = ObjectToBytes(field);
		
					var childSize = BitConverter.GetBytes(childField.Length);
					if( BitConverter.IsLittleEndian ){ Array.Reverse(childSize); }
					
					fieldBytes[fieldIndex] = CombineBecomeOne(childSize, childField);
				}
				continue;
				
			}
			
			// Only fields declared exactly as IList<T> match this check. A field typed List<T> or
			// as an array falls through to the unknown-type branch.
			if( objFields[fieldIndex].FieldType.IsGenericType && objFields[fieldIndex].FieldType.GetGenericTypeDefinition() == typeof( IList<>))
			{
				if( field == null)
				{
					byte[] nullSize = BitConverter.GetBytes(0);
					if( BitConverter.IsLittleEndian ){ Array.Reverse(nullSize); }
					fieldBytes[fieldIndex] = nullSize;
				}
				else
				{
					IList array = (IList)field;
					byte[][] subFieldBytes = new byte[array.Count][];
					int totalSize = 0;
					
					for(int index = 0; index < array.Count; ++index)
					{
						object element = array[index];
						// An element that doesn't implement Serializable is logged and skipped.
						// Its null slot is ignored by Combine and never added to totalSize.
						if( element.GetType().GetInterface("Serializable") == null)
						{
							Debug.LogError("list child is not Serializable!!!");
							continue;
						}
						
						var child = ObjectToBytes(element);
						var childSize = BitConverter.GetBytes(child.Length);
						
						if( BitConverter.IsLittleEndian ){ Array.Reverse(childSize); }
						
						subFieldBytes[index] = CombineBecomeOne(childSize, child);
						
						// Each element adds its payload plus its 4-byte prefix, so the outer
						// length is the sum of the element records. Example: two elements of 11
						// bytes each give 15 + 15 = 30.
						totalSize += (child.Length + 4);
						Debug.Log("child total length "+(child.Length + 4));
					}
					
					var combineSize = BitConverter.GetBytes(totalSize);
					if( BitConverter.IsLittleEndian ){ Array.Reverse(combineSize); }
					
					var sendBytes = Combine(subFieldBytes);
					fieldBytes[fieldIndex] = CombineBecomeOne(combineSize, sendBytes);
					
					Debug.Log("list total size "+totalSize);
				}
				continue;
			}
			// An unknown field type is logged and emits nothing. The decoder also reads nothing
			// for it, which keeps the two sides aligned.
			Debug.LogError("Unknown Type in serialization! "+objFields[fieldIndex].FieldType+" of name "+objFields[fieldIndex].Name);
			var list = field as IList;
			Debug.LogError("list "+list);
		}
		
		var bytes = Combine(fieldBytes);
		return bytes;
	}


	/// <summary>
	/// Needs a type with a public parameterless constructor for Activator.CreateInstance. Each
	/// branch advances i by exactly what the matching encoder branch wrote.
	/// </summary>
	public static System.Object BytesToObject(byte[] importBytes, Type importType)
	{
		
		
		// Empty input yields null, which is how a zero-length nested record becomes a null field.
		if( importBytes.Length == 0)
		{
			return null;
		}
		FieldInfo[] exportClassFields = importType.GetFields(BindingFlags.Public | BindingFlags.Instance);
		var returnValue = Activator.CreateInstance(importType);
		// Both field arrays come from the same type, so fieldId indexes them identically.
		FieldInfo[] returnValueFields = returnValue.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
		
		int i=0;
		for( int fieldId = 0; fieldId < exportClassFields.Length; ++fieldId)
		{	
			if( exportClassFields[fieldId].FieldType == typeof(int))
			{
				var sizeBytes = new byte[4];
				Array.Copy(importBytes, i, sizeBytes, 0, 4);
				if( BitConverter.IsLittleEndian ){ Array.Reverse(sizeBytes); }
				
				var integerValue = BitConverter.ToInt32(sizeBytes, 0);
				
				returnValueFields[fieldId].SetValue(returnValue, BitConverter.ToInt32(sizeBytes, 0));
				i += 4;
				continue;
			}
			if( exportClassFields[fieldId].FieldType == typeof(float))
			{
				var floatBytes = new byte[4];
				Array.Copy(importBytes, i, floatBytes, 0, 4);
				if( BitConverter.IsLittleEndian ){ Array.Reverse(floatBytes); }
				
				var floatValue = BitConverter.ToSingle(floatBytes, 0);
				
				returnValueFields[fieldId].SetValue(returnValue, BitConverter.ToSingle(floatBytes, 0));
				i += 4;
				continue;
			}
			

			if(exportClassFields[fieldId].FieldType == typeof(DateTime))
			{
				var longBytes = new byte[8];
				Array.Copy(importBytes, i, longBytes, 0, 8);
				if( BitConverter.IsLittleEndian ){ Array.Reverse(longBytes); }
				
				// Reverses the encoder: it adds back the 28,800,000 ms and scales milliseconds to
				// 100-ns ticks. For example, 57,600,000 becomes 864,000,000,000 ticks, one day
				// after 1970-01-01.
				long a =(BitConverter.ToInt64(longBytes, 0)+28800000)*10000;  //注意时间缩编
                TimeSpan b=new TimeSpan(a);
                DateTime deStartTime = new System.DateTime(1970, 1, 1);
                DateTime c= deStartTime.Add(b);
                
                returnValueFields[fieldId].SetValue(returnValue,c);
				i += 8;
				continue;
			}
			
			if( exportClassFields[fieldId].FieldType == typeof(string))
			{
				var length = GetLengthFromBytes(importBytes, i);
				i += 4;
				
				// The cursor has already moved past the prefix, so skipping here leaves the field
				// null without losing alignment.
				if( length == 0)
				{
					continue;
				}
			
				var stringBytes = new byte[length];
				Array.Copy(importBytes, i, stringBytes, 0,length);
				
				returnValueFields[fieldId].SetValue(returnValue, Encoding.UTF8.GetString(stringBytes));
				
				i += length;
				
								
				continue;
			}
			
			if(exportClassFields[fieldId].FieldType.GetInterface("Serializable") != null)
			{
				var length = GetLengthFromBytes(importBytes, i);
				i += 4;
				
				if( length == 0)
				{
					continue;
				}
			
				var childBytes = new byte[length];
				Array.Copy(importBytes, i, childBytes, 0,length);
				
				// The child's bytes are copied into their own array, so the recursive call reads
				// its offsets from zero.
				returnValueFields[fieldId].SetValue(returnValue, BytesToObject(childBytes, exportClassFields[fieldId].FieldType));
				
				i += length;
				continue;
				
			}
			
			if( exportClassFields[fieldId].FieldType.IsGenericType && exportClassFields[fieldId].FieldType.GetGenericTypeDefinition() == typeof( IList<>))
			{
				Type itemType = exportClassFields[fieldId].FieldType.GetGenericArguments()[0];
				
				IList list;
				
			#region IList initial
				if( itemType == typeof(int))
				{
					list = new List<int>();
				}
				else if( itemType == typeof(string))
				{
					list = new List<string>();
				}
				else
				{
					Type listType = typeof(List<>).MakeGenericType(new System.Type[] { itemType });
					list = (IList) listType.GetConstructor(Type.EmptyTypes).Invoke(null);
				}
				returnValueFields[fieldId].SetValue(returnValue, list); //IList不需要填充,不填充将认为是空的
			#endregion IList initial
			
				// Because the list was assigned above, a list that was null when encoded comes
				// back as an empty list, not null.
				var totalLength = GetLengthFromBytes(importBytes, i);
				i += 4;
				
				if( totalLength > 0)
				{
					// Reads element records until the declared total is used up. In the 30-byte
					// example, 30 drops to 15 and then to 0 after two items. A zero-length element
					// decodes to null and is still added.
					while( totalLength > 0)
					{
						var childLength = GetLengthFromBytes(importBytes, i);
					
						i += 4;
						
						var itemBytes = new byte[childLength];
						Array.Copy(importBytes, i, itemBytes, 0,childLength);
					
						var item = BytesToObject(itemBytes, itemType);
						i += childLength;
						list.Add(item);
					
						totalLength -= (4 + childLength);
					}
				}
				
				continue;
			}
			
			// This field consumes no bytes, matching the encoder, which wrote none for it.
			Debug.LogError("Unknown Type in deserialization! "+exportClassFields[fieldId].FieldType);
			
		}
		return returnValue;
	}
	
	/// <summary>
	/// Reads a 4-byte big-endian length at index and rejects a negative value or any length larger
	/// than the bytes left after the prefix. For example, a 10-byte array with index 2 allows at
	/// most 4. If fewer than four bytes remain at index, Array.Copy throws first.
	/// </summary>
	private static int GetLengthFromBytes(byte[] importBytes, int index)
	{
		var sizeBytes = new byte[4];
		Array.Copy(importBytes, index, sizeBytes, 0, 4);
		if( BitConverter.IsLittleEndian ){ Array.Reverse(sizeBytes); }
		
		
		var integerValue = BitConverter.ToInt32(sizeBytes, 0);
		if( integerValue < 0 || integerValue > importBytes.Length - index - 4)
		{
			throw new ArgumentException("length prefix " + integerValue + " at offset " + index + " exceeds available data", "importBytes");
		}
		return integerValue;
	}
	// send back byte array
	private static byte[] Combine(params byte[][] arrays)
	{
		// Concatenates the arrays in order. Null entries are skipped in both passes, so the
		// computed size matches the bytes copied.
		int size = 0;
		foreach (byte[] ba in arrays)
		{
		    if (ba == null) continue;
		    size += ba.Length;
		}
		byte[] ret = new byte[size];
		int offset = 0;
		foreach (byte[] ba in arrays)
		{
		    if (ba == null) continue;
		    Buffer.BlockCopy(ba, 0, ret, offset, ba.Length);
		    offset += ba.Length;
		}
		return ret;
	}
	
	/// <summary>
	/// Returns first followed by second in a new array; here it puts a length prefix in front of
	/// its payload.
	/// </summary>
	public static byte[] CombineBecomeOne(byte[] first, byte[] second)
    {
        byte[] ret = new byte[first.Length + second.Length];
        Buffer.BlockCopy(first, 0, ret, 0, first.Length);
        Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
        return ret;
    }
}
