/*
 * Supplies a fixed ranking list of nine entries built in code; the last five entries hold
 * identical values.
 */
using UnityEngine;
using System.Collections;

public class RanklistDataProvider : MonoBehaviour
{
    /// <summary>
    /// Scores are passed as strings, and the list is returned in the order it was built, with no
    /// sorting.
    /// </summary>
    public static  ArrayList  GetRanklistDatas()
    {
        RanklistData one = new RanklistData("小明","psu","11231");
        RanklistData two = new RanklistData("小红","psu","9731");
        RanklistData three = new RanklistData("小刚","psu","6235");
        RanklistData four = new RanklistData("小李","psu","5477");
        RanklistData five = new RanklistData("小王","psu","2841");
		RanklistData six = new RanklistData("小王","psu","2841");
		RanklistData seven = new RanklistData("小王","psu","2841");
		RanklistData eight = new RanklistData("小王","psu","2841");
		RanklistData nine = new RanklistData("小王","psu","2841");

        ArrayList tmpArr = new ArrayList ()
        {
            one,two,three,four,five,six,seven,eight,nine
        };
        return tmpArr;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
