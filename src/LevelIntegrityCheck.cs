/*
 * Checks level layouts in the scene and only logs problems; it changes nothing. CheckIntegrity
 * walks every ObstacleSorter object except sea and wave containers, picks a segment length, and
 * passes each one to CheckLevel. CheckLevel splits the level along z into one interval per road
 * entry in the player's LevelManager, and reports children outside the span and intervals with no
 * child. CheckLevel then calls CheckGuide, which checks that an alley guide trigger does not
 * overlap the alley start switch trigger.
 */
using UnityEngine;

public class LevelIntegrityCheck : MonoBehaviour {

    /// <summary>
    /// Builds the hierarchy path by walking up through the parents to the root. A coin under lv_1
    /// under roads gives roads/lv_1/coin.
    /// </summary>
    string GetFullName(GameObject obj)
    {
        string res = "";
        Transform t = obj.transform;
        while (t != null)
        {
            if (res.Length > 0)
                res = t.gameObject.name + "/" + res;
            else
                res = t.gameObject.name;
            t = t.parent;
        }
        return res;
    }

    void CheckLevel(GameObject level, float pathLength)
    {
		// A level ending in _f uses the road entry of its base level: lv_a_f looks up lv_a.
		string roadKey = level.name;
		if(level.name.EndsWith("_f"))
		{
			roadKey = level.name.Substring(0, level.name.Length-2);
		}
        if (!Player.sharedPlayer().GetComponent<LevelManager>().levelToRoads.ContainsKey(roadKey))
        {
            Debug.LogError(level.name + " doesn't have lv obj in the scene");
            // Returning here also skips the guide check for this level.
            return;
        }
        var road = Player.sharedPlayer().GetComponent<LevelManager>().levelToRoads[roadKey];
        int lvCount = road.Count;
        // Alley levels get one extra interval beyond their road entries.
        if (level.name.StartsWith("lv_alley_"))
        {
            //alley start point
            lvCount++;
        }
        bool[] intervals = new bool[lvCount];

        for (int i = 0; i < level.transform.childCount; ++i)
        {
            float z = level.transform.GetChild(i).localPosition.z;
            // With 3 intervals of 116, valid z runs from 0 up to 348, not including 348. A z of
            // 348 or -1 is logged and marks no interval.
            if (z < 0 || z >= (lvCount) * pathLength)
            {
                Debug.LogError("found illegal z of " + GetFullName(level.transform.GetChild(i).gameObject) + " : " + z);
            }
            // The intervals are half-open, so each in-range z marks exactly one. A z of 200 marks
            // interval 1, which covers 116 to 232.
            for (int j = 0; j < lvCount; ++j)
            {
                if (z >= j * pathLength && z < (j + 1) * pathLength)
                {
                    intervals[j] = true;
                }
            }
        }
        for (int i = 0; i < lvCount; ++i)
        {
            if (!intervals[i])
                Debug.LogError("interval " + i + " of " + level.gameObject + " is empty!!!");
        }
        CheckGuide(level);
    }

    public void CheckIntegrity()
    {
        GameObject cleanedTrash = new GameObject("cleaned objs");
        var roadContainer =
            FindObjectsOfType<ObstacleSorter>();
        foreach (var curLv in roadContainer)
        {
            if (curLv.gameObject.name.Contains("sea")) continue;

            if (curLv.gameObject.name.Contains("WaveContainer")) continue;

            float pathLength = 116.0f;
            if (curLv.gameObject.name.Contains("lv_alley_"))
            {
                pathLength = 68;
            }
            CheckLevel(curLv.gameObject, pathLength);
        }
    }

    public void CheckGuide(GameObject level)
    {
        GameObject GameGuideAlley;
        if (level.transform.FindChild("GameGuideAlleyStarter_L") != null)
        {
            GameGuideAlley= level.transform.FindChild("GameGuideAlleyStarter_L").gameObject;
        }
        else if (level.transform.FindChild("GameGuideAlleyStarter_R") != null)
        {
            GameGuideAlley = level.transform.FindChild("GameGuideAlleyStarter_R").gameObject;
        }
        else
        {
            GameGuideAlley = null;
        }
        
        if (GameGuideAlley != null)
        {
            // The collider sits on the first child of the starter's first child, so both children
            // must exist.
            BoxCollider GameTrigger = GameGuideAlley.transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>();
            GameObject XiangStart;
            // Only the first of the four start names that is found is used.
            if (level.transform.FindChild("road-xiang-start-1") != null)
            {
                XiangStart = level.transform.FindChild("road-xiang-start-1").gameObject;
            }
            else if (level.transform.FindChild("road-xiang-start-2") != null)
            {
                XiangStart = level.transform.FindChild("road-xiang-start-2").gameObject;
            }
            else if (level.transform.FindChild("road-xiang-start-3") != null)
            {
                XiangStart = level.transform.FindChild("road-xiang-start-3").gameObject;
            }
            else if (level.transform.FindChild("road-xiang-start-4") != null)
            {
                XiangStart = level.transform.FindChild("road-xiang-start-4").gameObject;
            }
            else
            {
                XiangStart = null;
                Debug.Log("<color=red>Error:</color> Error ! Not Contion Xiang-Road" + level.name);
            }

            if (XiangStart != null)
            {
                Transform XiangTransform = XiangStart.transform.FindChild("SwitchTrigger");
                var gameBornPosZ = GameTrigger.transform.position.z;
                // The end of the switch trigger is its z minus the collider's unscaled size.z. A z
                // of 100 with size 10 gives 90, so a guide trigger at 95 is reported as nested,
                // and one at 85 as not nested.
                var xiangEndPosZ = XiangTransform.position.z - XiangTransform.GetComponent<BoxCollider>().size.z;
                if (gameBornPosZ > xiangEndPosZ)
                {
                    Debug.Log("<color=red>Error:</color> " + level.name + " 有嵌套！");
                }
                else if (XiangStart != null)
                {
                    Debug.Log("<color=green>Congratulation:</color> " + level.name + " 没嵌套！");
                }
            }
        }
    }
}
