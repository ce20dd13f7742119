/*
 * Returns the input's strings trimmed of leading and trailing whitespace, dropping any that are
 * empty after trimming.
 */
using UnityEngine;
using System.Collections.Generic;//List<>命名空间

public class DeleteStringBlank : MonoBehaviour {

	public static string[] DeleteBlank(string[] array)
	{
		List<string>    stringArray =new List<string>();
		for(int i=0;i<array.Length;i++)
		{
			if(array[i].Trim().Length!=0)//trim()去掉首尾空格
			{
				stringArray.Add(array[i].Trim());
			}
		}
		array=stringArray.ToArray();
		return array;
	}

}
