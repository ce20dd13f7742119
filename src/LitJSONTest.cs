/*
 * Demonstrates LitJson round trips from Start: a Person is serialized to JSON, a JSON string is
 * parsed into JsonData, and arrays of strings and of Persons are serialized and parsed back, with
 * every result written to the log.
 */
using UnityEngine;
using LitJson;
using System;


public class LitJsonTest : MonoBehaviour {


	string[] list2=new string[]{"one","two","three","four","five"};

	public  void PersonToJson()
	{
		//创建 Person 对象
		Person p = new Person();
		p.Name = "Bill";
		p.Age = 7;
		p.Birthday = new DateTime(2007, 7, 17);
		//转换成 Json
		string json1= JsonMapper.ToJson(p);

		Debug.Log(json1);	
	}
	public  void JsonToPerson()
	{
		//创建 Json 字符串
		string json = "{'Name':'Jack','Age':10,'Birthday':'04/01/2004 00:00:00'}";
		//转成 PersonData
		JsonData Data = JsonMapper.ToObject(json);
		//取 Age 值时必须转换
		int personAge = int.Parse(Data["Age"].ToString());
		
		// Each lookup returns JsonData, so ToString gives the text of the value for logging.
		Debug.Log(Data["Name"].ToString());
		Debug.Log(personAge);
		Debug.Log(Data["Birthday"].ToString());

	}

	public  void arrayToJson()
	{
		string  json1= JsonMapper.ToJson(list2);
		Debug.Log(json1);
		// Parsing the serialized array yields JsonData with IsArray true and one element per
		// string, five here.
		JsonData data = JsonMapper.ToObject(json1);
		Debug.Log(data.IsArray + " " + data.Count);
		for (int i = 0; i < data.Count; i++)
		Debug.Log(data[i]);

	}
	public  void arrayPersonToJson()
	{
		Person p1 = new Person();
		p1.Age = 5;
		p1.Name ="Mike";
		p1.Birthday = new DateTime(2009,2,10);
		
		Person p2 = new Person();
		p2.Age = 9;
		p2.Name ="Tom";
		p2.Birthday = new DateTime(2005,8,8);
		
		Person p3 = new Person();
		p3.Age = 13;
		p3.Name ="Sally";
		p3.Birthday = new DateTime(2001,5,24);
		
		Person p4 = new Person();
		p4.Age = 22;
		p4.Name ="James";
		p4.Birthday = new DateTime(1992,8,14);
		
		
		Person[] persons = new Person[]{p1,p2,p3,p4};
		
		string json2 = JsonMapper.ToJson(persons);
		Debug.Log(json2);
		JsonData data2 = JsonMapper.ToObject(json2);
		Debug.Log(data2.IsArray + " " + data2.Count);
		for (int i = 0; i <data2.Count; i++)
		{
			// Person's public fields become object members, so each element is indexed by field
			// name.
			Debug.Log(data2[i]["Name"]+" "+data2[i]["Birthday"].ToString());
			int personAge = int.Parse(data2[i]["Age"].ToString());
			Debug.Log(personAge);
			
		}
	}


	// Use this for initialization
	void Start () 
	{
		PersonToJson();
		JsonToPerson();
		arrayToJson();
		arrayPersonToJson();

	}
	// Update is called once per frame
	void Update () 
	{
	
	
	}
}
