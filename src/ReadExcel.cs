using UnityEngine;
using System;

public class ReadExcel : MonoBehaviour {

	public TextAsset   test;
	public string[]    datas;
	public int[]       int1;
	public int         testcount;


	// Use this for initialization
	void Start () {

		test=(TextAsset)Resources.Load("EXPForNextCardLevel");

		// Splitting on both newline and tab flattens the table to one cell per entry. An empty
		// piece would make Int32.Parse throw.
		datas=test.text.Split('\n','\t');    //根据\n和\t将表格切成行，注意一定要写成单引号

		int1=new int[datas.Length];

		for(int i=0;i<datas.Length;i++)
		{
			int1[i]=Int32.Parse(datas[i]);
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(testcount<int1.Length)
		{
			// One value is logged per frame until all have been shown.
			Debug.Log(int1[testcount]);
			testcount++;
		}
	}
}
