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

		// Splitting on both newline and tab flattens the table to one cell per entry. Empty
		// pieces are dropped so that Int32.Parse only sees cell values.
		datas=test.text.Split(new char[]{'\n','\t','\r'},StringSplitOptions.RemoveEmptyEntries);    //根据\n和\t将表格切成行，注意一定要写成单引号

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
