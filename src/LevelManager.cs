/*
 * Chooses the order of levels the runner plays. Awake picks a map text by guide progress and game
 * mode, parses it along with the shared level_groups and level_details resources, and picks a
 * random first level. The map is a grid of rows, and each row has columns that list level groups
 * in order. GotoNextLevel walks the chosen column one group at a time, draws a random level from
 * each group, and moves to the next row with a newly drawn column when the column runs out.
 * SwitchToLevel replaces the current level without moving that walk.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Indexed as [row][column][position], and each entry is a level group name that is a key of
    /// levelGroupToLevels.
    /// </summary>
    public IList<IList<IList<string>>> levelMap;

    public IDictionary<string, IList<string>> levelGroupToLevels;

	/// <summary>
	/// Maps a level name to the road names listed for it in level_details.
	/// </summary>
	public IDictionary<string, IList<string>> levelToRoads;
    private string lastLevel = null;
    private string currentLevel = null;

    private int levelGroupIdx = 0;

    private int bigGroupIdx = 0;

    /// <summary>
    /// Column drawn at random for the current row. It stays fixed until the row changes.
    /// </summary>
    private int currentLevelGroupRandomIdx;

    public bool isSpecialLevel;

    void Awake()
    {
        int guideIndex = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex();
        // Guide index 0 loads the tutorial map and the listed indices load the normal guide map.
        // Other indices fall through to the game-mode checks.
        if (guideIndex == 0)
        {
            LoadLevelData("level_map_guide");
        }
        else if (guideIndex == 3 || guideIndex == 5 || guideIndex == 7 || guideIndex == 10 || guideIndex == 11)
        {
            LoadLevelData("level_map_guide_normal");
        }
        else if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.EVENT_MODE)
        {
            int eventId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
            Debug.LogError("id========================" + eventId);
            EventInfo eventInfo = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(eventId);
            Debug.LogError("map================" + eventInfo.lvMap);
            LoadLevelDataFromString(eventInfo.lvMap);
        }
        else if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)
        {
            // Challenge mode uses the map named after the first incomplete task of the current
            // badge level. If every task is complete, taskId stays -1 and the name becomes
            // level_map_-1.
            int badgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
            IList<Task> badgeTasks = ServiceFactory.SharedFactory.GetTaskService().GetBadgeTasks(badgeLevel);
            int taskId = -1;
            for (int i = 0; i < badgeTasks.Count; i++)
            {
                if (!ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(badgeTasks[i].id))
                {
                    taskId = badgeTasks[i].id;
                    break;
                }
            }
            LoadLevelData("level_map_" + taskId);
        }
        else
        {
            LoadLevelData("level_map");
        }

        // Play always starts in row 0, at position 0 of a random column.
        currentLevelGroupRandomIdx = UnityEngine.Random.Range(0, levelMap[0].Count);
        string randomFirstLevelGroup = levelMap[0][currentLevelGroupRandomIdx][0];
        int randomLevel = UnityEngine.Random.Range(0, levelGroupToLevels[randomFirstLevelGroup].Count);
        currentLevel = levelGroupToLevels[randomFirstLevelGroup][randomLevel];
    }

    public string GetCurrentLevel()
    {
        return currentLevel;
    }

    public string getLastLevel()
    {
        return lastLevel;
    }

    public void GotoNextLevel()
    {
        // Example: for a column of three groups, calls move through positions 0, 1 and 2. The next
        // call reaches Count 3 and moves to the next row.
        levelGroupIdx++;
        if (levelGroupIdx == levelMap[bigGroupIdx][currentLevelGroupRandomIdx].Count)
        {
            bigGroupIdx++;
            levelGroupIdx = 0;
            // Past the last row, maps with more than 14 rows loop back to row 14 position 0. With
            // 20 rows, play cycles rows 14 to 19. Shorter maps restart at row 0 position 1, or
            // position 0 when the chosen column holds only one group.
            if (bigGroupIdx >= levelMap.Count)
            {
                //循环
                Debug.Log("loop back! " + levelMap.Count);
                if (levelMap.Count > 14)
                {
                    bigGroupIdx = 14;
                    levelGroupIdx = 0;
                }
                else
                {
                    bigGroupIdx = 0;
                    levelGroupIdx = 1;
                }
            }
            // A new column is drawn for each row, and rows may hold different numbers of columns.
            // The position drops to 0 if the new column is too short for it.
            currentLevelGroupRandomIdx = UnityEngine.Random.Range(0, levelMap[bigGroupIdx].Count);
            if (levelGroupIdx >= levelMap[bigGroupIdx][currentLevelGroupRandomIdx].Count)
            {
                levelGroupIdx = 0;
            }
        }
        string randomLevelGroup = levelMap[bigGroupIdx][currentLevelGroupRandomIdx][levelGroupIdx];
        int randomLevel = UnityEngine.Random.Range(0, levelGroupToLevels[randomLevelGroup].Count);
        // lastLevel takes the outgoing level before currentLevel is replaced, so completion is
        // reported for the old level and begin for the new one.
        lastLevel = currentLevel;
        if(ServiceFactory.SharedFactory.GetIsCanTalkingData())
	    {
	        TDGAMission.OnCompleted(lastLevel);
	    }
        currentLevel = levelGroupToLevels[randomLevelGroup][randomLevel];
        Debug.Log("go to next level: " + currentLevel);
        if(ServiceFactory.SharedFactory.GetIsCanTalkingData())
	    {
	        TDGAMission.OnBegin (currentLevel);
	    }
        isSpecialLevel = false;
    }

    public void SwitchToLevel(string levelName)
    {
        // lastLevel and the row, column and position stay untouched, so the next GotoNextLevel
        // resumes the walk and clears the flag.
        currentLevel = levelName;
        isSpecialLevel = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LoadLevelData(string mapName)
    {
        LoadLevelDataFromString(((TextAsset)Resources.Load(mapName)).text);
    }
    
	void LoadLevelDataFromString(string lvMap)
	{
		// Each line gives a row, a column and a group name. Parsing stops at the first blank line,
		// so any lines after it are ignored.
		levelMap = new List<IList<IList<string>>>();

        string[] lines = lvMap.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) break;
            // Empty parts are not removed here, so the three fields must be separated by single
            // tabs or spaces.
            string[] parts = lines[i].Split(new char[] { '\t', ' ' });
            int row = Int32.Parse(parts[0]);
            // At most one list is added per line, so rows and columns must first appear in
            // ascending order with no gaps. A repeated row and column appends another group to
            // that cell.
            if (levelMap.Count <= row)
            {
                levelMap.Add(new List<IList<string>>());
            }
            int column = Int32.Parse(parts[1]);
            if (levelMap[row].Count <= column)
            {
                levelMap[row].Add(new List<string>());
            }
            levelMap[row][column].Add(parts[2].Trim());
        }

        levelGroupToLevels = new Dictionary<string, IList<string>>();
        // Each line is a group name followed by its levels. A name seen twice gets the later
        // levels appended.
        lines = ((TextAsset)Resources.Load("level_groups")).text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) break;
            string[] parts = lines[i].Split(new char[] { '\t', ' ' });
            parts = DeleteStringBlank.DeleteBlank(parts);
            string levelGroupName = parts[0].Trim();
            if (!levelGroupToLevels.ContainsKey(levelGroupName))
            {
                levelGroupToLevels[levelGroupName] = new List<string>();
            }
            for (int j = 1; j < parts.Length; j++)
            {
                if (parts[j].Trim().Length > 0)
                {
                    levelGroupToLevels[levelGroupName].Add(parts[j].Trim());
                }
            }
        }

		levelToRoads = new Dictionary<string, IList<string>>();
		lines = ((TextAsset)Resources.Load("level_details")).text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0) break;
			string[] parts = lines[i].Split(new char[] { '\t', ' ' });
            parts = DeleteStringBlank.DeleteBlank(parts);
			string levelName = parts[0].Trim();
			if (!levelToRoads.ContainsKey(levelName))
			{
				levelToRoads[levelName] = new List<string>();
			}
			for (int j = 1; j < parts.Length; j++)
			{
                if (parts[j].Trim().Length > 0)
                {
                    levelToRoads[levelName].Add(parts[j].Trim());
                }
			}
		}
	}

    
}
