/*
 * Creates one ranking row per entry from the data provider when the object starts. Each row's Name
 * label, Icon sprite and Score label are filled from its entry, and the row is parented under this
 * object so the attached grid lays the rows out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class  RanklistDisplay : MonoBehaviour {

    void Start()
    {

          IList tmpIList = RanklistDataProvider.GetRanklistDatas ();
                  //遍历数组，生产多个排行榜条
          for (int i = 0; i < tmpIList.Count; i++) 
          {
                  // An entry that is not RanklistData yields null here, and the field reads below
                  // would throw.
                  RanklistData tmpData = tmpIList[i] as RanklistData;
                  GameObject tmpGameObj = (GameObject)Instantiate(Resources.Load("Rank"));

                  GameObject PlayerName = tmpGameObj.transform.Find("Name").gameObject;
                  GameObject PlayerIcon = tmpGameObj.transform.Find("Icon").gameObject;
                  GameObject PlayerScore = tmpGameObj.transform.Find("Score").gameObject;

                  UILabel	tmplabel1 = PlayerName.GetComponent<UILabel>();
                  tmplabel1.text = tmpData.name;

                  UISprite tmpSprite = PlayerIcon.GetComponent<UISprite>();
                  tmpSprite.spriteName = tmpData.icon;

                  UILabel	tmplabel2 = PlayerScore.GetComponent<UILabel>();
                  tmplabel2.text = tmpData.score;


                  tmpGameObj.transform.parent = this.transform;
                  tmpGameObj.transform.localScale = new Vector3(1,1,1);

                  UIGrid  tmpGrid = this.gameObject.GetComponent<UIGrid>();
                  // Flags the grid to reposition its children. It is set on every pass, so the
                  // last row is included.
                  tmpGrid.repositionNow = true;
          }

    }

	void Update ()
    {
	
	}
}
