/*
 * Loads tool definitions from a tab- or space-separated text resource and mystery box definitions
 * from a JSON resource once, in the constructor, then answers lookups against those in-memory
 * lists. Player progress is kept in PreviewLabs.PlayerPrefs under string keys: each tool's upgrade
 * level, owned counts, and the id of the currently held mystery box. A tool's duration combines
 * the data row for its current level with a permanent bonus from the skill service. Upgrades are
 * reported to the task service through ServiceFactory. A mystery box id is stored when bought,
 * read back as the active box, and reset to -1 by UseMyseriousBox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using PreviewLabs;

/// <summary>
/// Use this service to get all info about a tool
/// </summary>
public class ToolService : IToolService
{
	TextAsset allToolsTextData;
	TextAsset allMyseriousBoxesTextData;

	/// <summary>
	/// Filled by the loaders in the constructor, so every other method assumes both lists already
	/// exist.
	/// </summary>
	IList<ToolInGame> allTools;
	IList<MyseriousBox> allMyseriousBoxes;
	public static string TOTAL_TOOL_KEY = "TOTAL_TOOL_KEY";
	public static string TOTAL_COIN_KEY = "TOTAL_COIN_KEY";

	public static string MYSTERIOUS_BOX_KEY = "MYSTERIOUS_BOX_KEY";
	float shieldDuration = 9;
	float dieRushDuration = 2;
	float magnetDuration = 7;
	float enlargeDuration = 8;
	float doubleCoinDuration = 8;

	public ToolService ()
	{
		// Both loaders must run before any lookup, since ConvertTypeToId, GetToolTime and
		// GetMyseriousBox read these lists without checking them.
		LoadAllTools ();
		LoadAllMyseriousBoxes ();
	}

	/// <summary>
	/// Loads all myserious boxes from file
	/// </summary>
	void LoadAllMyseriousBoxes ()
	{
		allMyseriousBoxes = new List<MyseriousBox> ();
		allMyseriousBoxesTextData = (TextAsset)Resources.Load ("myseriousBoxData");
		// The resource must be a JSON array of objects with "id", "desc" and "skills" fields.
		JsonData data = JsonMapper.ToObject (allMyseriousBoxesTextData.ToString ());
		IList<MyseriousBox> tempMyseriousBox = new List<MyseriousBox> ();
		for (int i = 0; i < data.Count; i++) {
			int id = int.Parse (data [i] ["id"].ToString ());
			string desc = data [i] ["desc"].ToString ();
			JsonData tempSkill = data [i] ["skills"];
			MyseriousBox myseriousBox = new MyseriousBox ();
			myseriousBox.id = id;
			myseriousBox.desc = desc;
			// Skills are kept as raw JsonData; GetNowActiveMyseriousBoxSkill later turns each
			// entry into a string.
			myseriousBox.skill = tempSkill;
			tempMyseriousBox.Add (myseriousBox);
		}
		allMyseriousBoxes = tempMyseriousBox;


	}

	/// <summary>
	/// Load all  tools from file
	/// </summary>
	void LoadAllTools ()
	{
		allTools = new List<ToolInGame> ();
		allToolsTextData = (TextAsset)Resources.Load ("ToolDataList");
		string[] str = allToolsTextData.text.Split ('\n');
		// Starts at 1 so the first line is treated as a header, and the first blank line ends the
		// table.
		for (int i = 1; i < str.Length; i++) {
			ToolInGame tempTool = new ToolInGame ();
			if (str [i].Trim ().Length == 0) {
				break;
			}
			// Spaces split fields as well as tabs, so the name and the description must each be a
			// single token or every later column shifts.
			string[] dataArray = str [i].Split (new char[]{'\t',' '});
			dataArray = DeleteStringBlank.DeleteBlank (dataArray);
			int id = int.Parse (dataArray [0]);
			tempTool.id = id;

			TOOL_TYPE toolType = (TOOL_TYPE)System.Enum.Parse (typeof(TOOL_TYPE), dataArray [1].ToString ());
			tempTool.toolType = toolType;

			string name = dataArray [2].ToString ();
			tempTool.name = name;

			string desc = dataArray [3].ToString ().Trim();
			tempTool.disc = desc;
			IList<ToolInGameData> tempDataList = new List<ToolInGameData> ();
			// Each row has id, type, name and description, followed by triples of cost type, price
			// and value, one triple per level. For example, 10 fields give (10-4)/3 = 2 levels,
			// and level j=1 reads indexes 7, 8 and 9.
			int count = (dataArray.Length - 4) / 3;
			for (int j = 0; j < count; j++) {
				ToolInGameData tempData = new ToolInGameData ();
				int costType = int.Parse (dataArray [3 + j * 3 + 1].ToString ());

				tempData.costType = costType;

				int price = int.Parse (dataArray [3 + j * 3 + 2].ToString ());
				tempData.price = price;

				float value = float.Parse (dataArray [3 + j * 3 + 3].ToString ());
				tempData.value = value;
				tempDataList.Add (tempData);
			}
			

			tempTool.toolData = tempDataList;
			allTools.Add (tempTool);
		}
	}


	/// <summary>
	/// Converts type to data id
	/// </summary>
	/// <returns>The type to identifier.</returns>
	/// <param name="type">Type.</param>
	int ConvertTypeToId (TOOL_TYPE type)
	{
		// Returns the id of the first tool whose type matches, or -1 when the type is absent from
		// the data.
		for (int i=0; i<allTools.Count; i++) {
			if (type == allTools [i].toolType) {
				return allTools [i].id;
			}
		}
		return -1;
	}


	/// <summary>
	/// Gets the all tools data.
	/// </summary>
	/// <returns>The all tools data.</returns>
	public IList<ToolInGame> GetAllToolsData ()
	{
		IList<ToolInGame> list = new List<ToolInGame> ();
		// Hands back the loaded list itself, not the new list created above it, so callers see and
		// share the service's own collection.
		list = allTools;
		return list;
	}


	/// <summary>
	/// Gets the myserious box.
	/// </summary>
	/// <returns>The myserious box.</returns>
	/// <param name="myseriousBoxId">Myserious box identifier.</param>
	public MyseriousBox GetMyseriousBox (int myseriousBoxId)
	{
		for (int i=0; i<allMyseriousBoxes.Count; i++) {
			if (allMyseriousBoxes [i].id == myseriousBoxId) {
				return allMyseriousBoxes [i];
			}
		}
		// Null means no loaded box has this id.
		return null;
	}

	public MyseriousBox BuyMyseriousBox(){
		System.Random ran=new System.Random();
		// Picks an id from 0 to 9 inclusive and stores it as the active box. The result is null if
		// the data holds no box with that id.
		int randomIndex=ran.Next(0,10);
		PreviewLabs.PlayerPrefs.SetInt (MYSTERIOUS_BOX_KEY, randomIndex, true);
		return GetMyseriousBox(randomIndex);
	}

	public void BuyMyseriousBoxIndex(int myseriousIndex){
		int randomIndex=myseriousIndex;
		PreviewLabs.PlayerPrefs.SetInt (MYSTERIOUS_BOX_KEY, randomIndex, true);

	}

	public MyseriousBox GetActiveMyseriousBox(){
		// On the first call the key is created with the sentinel -1, which means no box is held.
		if (!PreviewLabs.PlayerPrefs.HasKey (MYSTERIOUS_BOX_KEY)) {
			PreviewLabs.PlayerPrefs.SetInt (MYSTERIOUS_BOX_KEY, -1, true);
			return null;
		}
		int activeItemId= PreviewLabs.PlayerPrefs.GetInt(MYSTERIOUS_BOX_KEY);
		if (activeItemId != -1) {
			return GetMyseriousBox (activeItemId);
		} else {
			return null;
		}

	}

	public void  UseMyseriousBox(){
		// Writing -1 clears the active box, so later GetActiveMyseriousBox calls return null.
		PreviewLabs.PlayerPrefs.SetInt (MYSTERIOUS_BOX_KEY, -1, true);
	}

	public string[] GetNowActiveMyseriousBoxSkill(){
		MyseriousBox tempBox = GetActiveMyseriousBox ();
		// Returns null both when no box is active and when the active box has no skills, so
		// callers cannot tell these cases apart.
		if (tempBox == null) {
			return null;
		}
		if (tempBox.skill.Count == 0) {
			return null;
		}
		string[] tempNameArray = new string[tempBox.skill.Count];
		for (int i = 0; i < tempBox.skill.Count; i++) {
			tempNameArray[i]=tempBox.skill [i].ToString ();
		}
		return tempNameArray;

	}


	/// <summary>
	/// Gets the tool level. Level start from 0
	/// </summary>
	/// <returns>The tool level.</returns>
	/// <param name="toolType">Tool type.</param>
	public int GetToolLevel (TOOL_TYPE toolType)
	{
		// The key is the enum name plus "_LEVEL", for example "SHIELD_LEVEL", and it starts at 0
		// when it is first read.
		string propLevelKey = toolType.ToString () + "_LEVEL";
		if (!PreviewLabs.PlayerPrefs.HasKey (propLevelKey)) {
			PreviewLabs.PlayerPrefs.SetInt (propLevelKey, 0, true);
		}
		int level = PreviewLabs.PlayerPrefs.GetInt (propLevelKey);
		return level;
	}

	/// <summary>
	/// Upgrade the level.
	/// </summary>
	/// <param name="toolType">Tool type.</param>
	public void UpgradeLevel (TOOL_TYPE toolType)
	{
		int level = GetToolLevel (toolType);
		string propLevelKey = toolType.ToString () + "_LEVEL";
		PreviewLabs.PlayerPrefs.SetInt (propLevelKey, level + 1, true);
		// Reports the new level counted from 1. For example, stored level 0 becomes 1 and the task
		// service receives 2.
		ServiceFactory.SharedFactory.GetTaskService ().OnKPIChanged (TaskService.TARGET_TYPE_PROP_UPGRADE, level + 2);
	}



	/// <summary>
	/// Gets the tool icon.
	/// </summary>
	/// <returns>The tool icon.</returns>
	/// <param name="toolType">Tool type.</param>
	public string GetToolIcon (TOOL_TYPE toolType)
	{
		if (toolType == TOOL_TYPE.DIE_RUSH) {

			string iconName = "magnetIcon";
			return iconName;
		
		} else if (toolType == TOOL_TYPE.ENLARGE) {
			string iconName = "EnlargeIcon";

			return iconName;
		
		} else if (toolType == TOOL_TYPE.MAGNET) {
			string iconName = "magnetIcon";

			return iconName;
		
		} else if (toolType == TOOL_TYPE.DOULE_COIN) {
			string iconName = "DoubleCoinIcon";

			return iconName;
		
		} else if (toolType == TOOL_TYPE.SHIELD) {
			string iconName = "shieldIcon";
			return iconName;
		}
		// Types without an icon log a message and return null.
		Debug.Log ("fault 404");
		return null;
	}

	float GetToolTime (TOOL_TYPE type)
	{
		int id = ConvertTypeToId (type);
		if (id == -1) {
			return 0;
		}
		int currentLevel = GetToolLevel (type);
		// Picks the value of the level row that matches the player's current upgrade level,
		// counted from 0.
		ToolInGameData tempData = allTools [id].toolData [currentLevel];
		return tempData.value;
	}

	/// <summary>
	/// Gets the tool duration.
	/// </summary>
	/// <returns>The tool duration.</returns>
	/// <param name="toolType">Tool type.</param>
	public float GetToolDuration (TOOL_TYPE toolType)
	{
		if (toolType == TOOL_TYPE.DIE_RUSH) {
			// If the type is missing from the tool data, GetToolTime returns 0 and only the skill
			// bonus remains.
			return GetToolTime (TOOL_TYPE.DIE_RUSH) + ServiceFactory.SharedFactory.GetSkillService ().GetPermanantSkillsUp (toolType);
		} else if (toolType == TOOL_TYPE.ENLARGE) {
			return GetToolTime (TOOL_TYPE.ENLARGE) + ServiceFactory.SharedFactory.GetSkillService ().GetPermanantSkillsUp (toolType);
		} else if (toolType == TOOL_TYPE.MAGNET) {
			return GetToolTime (TOOL_TYPE.MAGNET) + ServiceFactory.SharedFactory.GetSkillService ().GetPermanantSkillsUp (toolType);
		} else if (toolType == TOOL_TYPE.DOULE_COIN) {
			return GetToolTime (TOOL_TYPE.DOULE_COIN) + ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(toolType);
		} else if (toolType == TOOL_TYPE.SHIELD) {
			return GetToolTime (TOOL_TYPE.SHIELD) + ServiceFactory.SharedFactory.GetSkillService ().GetPermanantSkillsUp (toolType);
		} else if (toolType == TOOL_TYPE.SCORE_MULTIPLIER_UP) {
			return GetToolTime (TOOL_TYPE.SCORE_MULTIPLIER_UP) + ServiceFactory.SharedFactory.GetSkillService ().GetPermanantSkillsUp (toolType);
		}
		// Types not listed above log a message and get a duration of 0.
		Debug.Log ("fault 404");
		return 0;
	}

	/// <summary>
	/// Gets the tool count.
	/// </summary>
	/// <returns>The tool count.</returns>
	/// <param name="toolType">Tool type.</param>
	public int GetToolCount (TOOL_TYPE toolType)
	{
		// The key is TOTAL_TOOL_KEY with the enum name appended, for example
		// "TOTAL_TOOL_KEYSHIELD".
		int tempToolCount = PreviewLabs.PlayerPrefs.GetInt (TOTAL_TOOL_KEY + toolType.ToString ());
		return tempToolCount;
	}

	/// <summary>
	/// Adds the tool count.Delta may be nagitive value .
	/// </summary>
	public void AddToolCount (TOOL_TYPE toolType, int delta)
	{
		int tempToolCount = PreviewLabs.PlayerPrefs.GetInt (TOTAL_TOOL_KEY + toolType.ToString ());
		// The sum is stored as it is, with no lower limit, so a negative delta larger than the
		// count leaves a negative total.
		PreviewLabs.PlayerPrefs.SetInt (TOTAL_TOOL_KEY + toolType.ToString (), tempToolCount + delta, true);
		Debug.Log ("totalTool=" + TOTAL_TOOL_KEY);

	}

}
