/*
 * On Start, sums the character codes of two fixed words, stores each total in a dictionary keyed
 * by the word, and logs them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;   //字典的命名空间

public class DictionaryTest : MonoBehaviour {

	public int sumAscii;
	
	public IDictionary<string,int> dic= new Dictionary<string, int>();


	// Use this for initialization
	void Start () {

		// Relies on sumAscii's starting value, 0 by default: "sharp" gives 115+104+97+114+112 =
		// 542.
		string      stringContent="sharp";
		for(int i=0;i<stringContent.Length;i++)
		{
			char        stringChar = stringContent[i];
			int         stringAscii=(int)stringChar;
			sumAscii+=stringAscii;
		
		}
		dic.Add(stringContent,sumAscii);

		string      stringContent1="Collection";
		sumAscii=0;
		for(int i=0;i<stringContent1.Length;i++)
		{
			char       stringChar = stringContent1[i];
			int        stringCharAscii=(int)stringChar;
			sumAscii+=stringCharAscii;

		}
		// Add throws on a repeated key, so each word can be added once per instance.
		dic.Add(stringContent1,sumAscii);		
		Debug.Log(dic["sharp"]);
		Debug.Log(sumAscii);
		Debug.Log(dic["Collection"]);
	}
	public int asciiSum(string str)
	{
		return 1;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
