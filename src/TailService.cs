/*
 * Loads tail definitions once from the "TailData" JSON resource and merges each with its saved
 * bought flag and level from PreviewLabs.PlayerPrefs into one in-memory list. Buying, gifting,
 * upgrading and equipping change those shared Tail objects and write the new values back under
 * keys made of a prefix plus the tail id. Buy, upgrade and equip also report a KPI change to the
 * task service. Lookups scan the list by id and return null when nothing matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class TailService: ITailService{
	private IList<Tail> Tails;
	
	/// <summary>
	/// 初始化获取尾巴
	/// </summary>	
	public TailService(){	
		TextAsset JSONStr = (TextAsset)Resources.Load<TextAsset>("TailData");
		
		JsonData tailDatas = JsonMapper.ToObject(JSONStr.ToString());
		IList<Tail> LocalTails = new List<Tail>();
		// Only the first 16 array entries are read; any entries after them are never loaded.
		int conutNumber = 	16;
		for(int i=0;i<conutNumber;i++)
		{
			string tailname = (tailDatas[i]["name"]).ToString();
			int tailid =  int.Parse(tailDatas[i]["id"].ToString());
			int tailtopLevel = int.Parse(tailDatas[i]["topLevel"].ToString());
			string taildesc = tailDatas[i]["desc"].ToString();
			string tail3Dmodel = tailDatas[i]["3dmodel"].ToString();
			string tailimage = tailDatas[i]["image"].ToString();
			JsonData tailSkills = tailDatas[i]["skills"];			

			Tail t = new Tail ();
			t.name = tailname;
			t.id = tailid;
			// Level and bought state come from PlayerPrefs, not the JSON, so saved progress is
			// kept across runs; a tail with no saved values starts at level 1, not bought.
			t.level =GetTailLevel( t.id);
			t.topLevel = tailtopLevel;
			t.isBought =GetTailIsBouhtStatus( t.id); 
			t.desc = taildesc;
			t.model = tail3Dmodel;
			t.image = tailimage;
			t.skills = tailSkills;
			LocalTails.Add (t);
		}
		Tails =LocalTails;
	}
	
	public static string USED_TAIL_ID_KEY = "USED_TAIL_ID_KEY";
	public static string TAILS_KEY = "TAILS_KEY";
	private static string TAIL_IS_BOUGHT_KEY = "TAIL_IS_BOUGHT_KEY";
	private static string TAIL_LEVEL_KEY = "TAIL_LEVEL_KEY";

	private void SetTailIsBouhtStatus(int tailId, bool isBought){
		string key = TAIL_IS_BOUGHT_KEY + tailId.ToString();
		PreviewLabs.PlayerPrefs.SetBool(key, isBought, true);
	}
	
	private bool GetTailIsBouhtStatus(int tailId){
		string key = TAIL_IS_BOUGHT_KEY + tailId.ToString();
		if(!PreviewLabs.PlayerPrefs.HasKey(key)){
			// Stores the default so the key exists before it is read, and later reads find the
			// same value.
			PreviewLabs.PlayerPrefs.SetBool(key, false, true);
		}
		bool isBought = PreviewLabs.PlayerPrefs.GetBool(key);
		return isBought;
	}
	
	private void SetTailLevel(int tailId, int level){
		string key = TAIL_LEVEL_KEY + tailId.ToString();
		PreviewLabs.PlayerPrefs.SetInt(key, level, true);
	}
	
	private int GetTailLevel(int tailId){
		string key = TAIL_LEVEL_KEY + tailId.ToString();
		if(!PreviewLabs.PlayerPrefs.HasKey(key)){
			PreviewLabs.PlayerPrefs.SetInt(key, 1, true);
		}
		return PreviewLabs.PlayerPrefs.GetInt(key);
	}
	
	
	public void BuyTail (int tailId)
	{
		Tail tail = GetTail (tailId);
		tail.isBought = true;
		SetTailIsBouhtStatus(tail.id, tail.isBought);
		
		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_TAIL_BUY, 1);
	}
	
	public void GiveTail (int tailId)
	{
		Tail tail = GetTail (tailId);
		// A gift unlocks an unowned tail; an owned tail gains one level, capped at topLevel. For
		// example, level 3 with topLevel 3 only logs a message. Unlike BuyTail, no KPI is
		// reported.
		if(!tail.isBought){
			tail.isBought = true;
			SetTailIsBouhtStatus(tail.id, tail.isBought);
		}else if(tail.level < tail.topLevel){
			tail.level++;
			SetTailLevel(tail.id, tail.level);
		}else{
			Debug.Log("currentTailLevel Max");
		}
	}
	
	public void UpgradeTail (int tailId)
	{
		Tail tail = GetTail (tailId);
		// Nothing here checks topLevel, so callers must stop upgrades past the cap; the KPI
		// receives the new level rather than a count of 1.
		tail.level++;
		SetTailLevel(tail.id, tail.level);
		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_TAIL_UPGRADE,tail.level);
	}
	
	public Tail GetTail (int tailId)
	{
		for (int i =0; i < Tails.Count; i++) {
			if(Tails[i].id == tailId){
				return Tails[i];
			}
		}
		return null;
	}
	public string[] GetNowUsedTailSkills ()
	{
		Tail tail = GetUsedTail ();
		if (tail != null) {
			// Returns null both when no tail is equipped and when the equipped tail has no skills.
			if (tail.skills.Count != 0) {
				string [] skills = new string[tail.skills.Count];
				for (int i = 0; i<tail.skills.Count; i++) {
					skills [i] = tail.skills [i].ToString ();
				}
				return skills;
			} else {
				return null;
			}
		} else {
			return null;
		}
	}
	
	public string[] GetNowClicleTailSkillsWithID (int id)
	{
		Tail tail = GetTail (id);
		if (tail != null) {
			if (tail.skills.Count != 0) {
				string [] skills = new string[tail.skills.Count];
				for (int i = 0; i<tail.skills.Count; i++) {
					skills [i] = tail.skills [i].ToString ();
				}
				return skills;
			} else {
				return null;
			}
		} else {
			return null;
		}
	}
	
	public IList<Tail> GetAllTails(){
		
		// Returns the live list, so changes to its Tail objects affect the state this service
		// holds.
		return Tails;
		
	}
	
	public Tail GetUsedTail(){
		if(!PreviewLabs.PlayerPrefs.HasKey(USED_TAIL_ID_KEY)){
			return null;
		}
		// A stored id that matches no loaded tail also yields null.
		return GetTail(PreviewLabs.PlayerPrefs.GetInt(USED_TAIL_ID_KEY));
	}
	
	public void UseTail(int tailId){
		PreviewLabs.PlayerPrefs.SetInt(USED_TAIL_ID_KEY, tailId, true);
		
		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_TAIL_EQUIPMENT, 1);
	}
	
	//判断该尾巴是否拥有某个技能
	public bool HasSkill (int tailId, int skillId)
	{
		// Decided by the skill ids in the tail's loaded skill list.
		string[] skills = GetNowClicleTailSkillsWithID (tailId);
		// The match is done on strings: skillId 5 matches a skills entry whose text is "5".
		return skills != null && System.Array.IndexOf (skills, skillId.ToString ()) >= 0;
	}
}
