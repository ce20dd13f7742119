/*
 * Parses SKILL_TABLE once into static skill and buff dictionaries shared by every instance, then,
 * for each game, SetAllGameSkillList gathers the skills of the lined-up cards, used pet, used tail
 * and active mysterious box into gameSkills. Each bonus query adds up one named Buff field over
 * those skills through reflection. When a task finishes, FireSkillWithTaskID pays coins and
 * diamonds at once and banks score and experience that GetPostGameMultiplierDelta adds at
 * settlement. Queries read gameSkills as last built, so SetAllGameSkillList must run before a
 * game's bonuses are read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 技能服务。本局技能列表由编队卡片、出战宠物、装备尾巴和未使用的神秘盒子的技能组成，
/// 技能效果是它的 buff 之和。任务技能（TASK_SKILL）在对应任务完成时触发，循环技能触发后任务重新计数。
/// </summary>
public class SkillService : ISkillService
{
	/// <summary>
	/// Returned by GetDescription when the id list is null, empty or holds no known skill id.
	/// </summary>
	static string NO_SKILL_DESC = "暂时没有技能效果";

	// 技能编号|类型(0 永久 1 任务 2 本局)|任务id|是否循环|描述|buff(字段=值,...;下一个buff)
	static string[] SKILL_TABLE = {
		"s001|0|0|0|双倍金币持续时间增加1秒|doubleCionTimeadd=1",
		"s002|0|0|0|巨大化持续时间增加1秒|enlargeTimeadd=1",
		"s003|0|0|0|护盾持续时间增加1秒|shieldTimeadd=1",
		"s004|0|0|0|巨大化持续时间增加5秒|enlargeTimeadd=5",
		"s005|0|0|0|磁铁持续时间增加3秒|magnetTimeadd=3",
		"s006|0|0|0|游戏结算时分数增加5%|gameOverScorepercent=0.05",
		"s007|0|0|0|磁铁持续时间增加1秒|magnetTimeadd=1",
		"s008|0|0|0|游戏结算时金币增加2%|gameOverCoinpercent=0.02",
		"s009|1|4001|1|每收集100金币立即获得1000分|immediatelyScoreCount=1000",
		"s010|0|0|0|游戏结算时经验增加500|gameOverExpCount=500",
		"s011|1|4002|1|每吃到一个护盾立即获得100经验|immediatelyExpCount=100",
		"s012|0|0|0|游戏结算时经验增加40%|gameOverExppercent=0.4",
		"s013|0|0|0|冲刺持续时间增加5.46秒|chongcitime=5.46",
		"s014|0|0|0|护盾持续时间增加0.5秒|shieldTimeadd=0.5",
		"s015|0|0|0|双倍金币持续时间增加0.5秒|doubleCionTimeadd=0.5",
		"s016|0|0|0|巨大化持续时间增加0.5秒|enlargeTimeadd=0.5",
		"s017|0|0|0|游戏结算时分数增加2%|gameOverScorepercent=0.02",
		"s018|0|0|0|磁铁持续时间增加1.5秒|magnetTimeadd=1.5",
		"s019|0|0|0|游戏结算时分数增加10000|gameOverScoreCount=10000",
		"s020|0|0|0|游戏结算时经验增加10%|gameOverExppercent=0.1",
		"s021|0|0|0|开局分数倍率增加0.1|uiAddcout=0.1",
		"s022|0|0|0|飞行时收集金币增加5%|fligthCionUpPercent=0.05",
		"s023|0|0|0|游戏结算时金币增加100|gameOverCoinCount=100",
		"s024|0|0|0|冲刺持续时间增加1.82秒|chongcitime=1.82",
		"s025|0|0|0|游戏结算时经验增加2000|gameOverExpCount=2000",
		"s026|0|0|0|双倍金币持续时间增加1秒，再增加2秒|doubleCionTimeadd=1;doubleCionTimeadd=2",
		"s027|1|4003|0|跳过10个障碍立即获得2000分|immediatelyScoreCount=2000",
		"s028|0|0|0|飞行能量消耗减少10%|flyEngineConsumedown=0.1",
		"s029|0|0|0|每个能量瓶额外增加0.4能量|flyaddEnginepercent=0.4",
		"s030|0|0|0|护盾持续时间增加1秒，再增加2秒|shieldTimeadd=1;shieldTimeadd=2",
		"s031|1|4004|1|每收集5个能量瓶立即获得100金币|immediatelyCoinCount=100",
		"s032|0|0|0|开局分数倍率增加0.2|uiAddcout=0.2",
		"s033|0|0|0|双倍金币持续时间增加3秒，再增加2秒|doubleCionTimeadd=3;doubleCionTimeadd=2",
		"s034|0|0|0|护盾持续时间增加3秒，再增加2秒|shieldTimeadd=3;shieldTimeadd=2",
		"s035|0|0|0|磁铁持续时间增加3秒，再增加2秒|magnetTimeadd=3;magnetTimeadd=2",
		"s036|0|0|0|巨大化时收集金币增加10%|enlargeCoinUpPercent=0.1",
		"s037|0|0|0|巨大化持续时间增加1秒，再增加2秒|enlargeTimeadd=1;enlargeTimeadd=2",
		"s038|0|0|0|飞行能量消耗减少30%|flyEngineConsumedown=0.3",
		"s039|0|0|0|飞行时收集金币增加10%|fligthCionUpPercent=0.1",
		"s040|0|0|0|游戏结算时分数增加3%|gameOverScorepercent=0.03",
		"s041|0|0|0|双倍金币持续时间增加1.5秒，再增加1秒|doubleCionTimeadd=1.5;doubleCionTimeadd=1",
		"s042|0|0|0|冲刺持续时间增加1秒|chongcitime=1",
		"s043|0|0|0|护盾持续时间增加0.5秒，再增加2秒|shieldTimeadd=0.5;shieldTimeadd=2",
		"s044|0|0|0|每个能量瓶额外增加0.1能量|flyaddEnginepercent=0.1",
		"s045|0|0|0|游戏结算时分数增加50000|gameOverScoreCount=50000",
		"s046|0|0|0|游戏结算时分数增加2%|gameOverScorepercent=0.02",
		"s047|0|0|0|游戏结算时金币增加200|gameOverCoinCount=200",
		"s048|0|0|0|每个能量瓶额外增加0.2能量|flyaddEnginepercent=0.2",
		"s049|0|0|0|游戏结算时金币增加10%|gameOverCoinpercent=0.1",
		"s050|0|0|0|护盾持续时间增加1秒|shieldTimeadd=1",
		"s051|0|0|0|巨大化持续时间增加5秒|enlargeTimeadd=5",
		"s052|0|0|0|游戏结算时经验增加50%|gameOverExppercent=0.5",
		"s053|0|0|0|开局分数倍率增加0.2|uiAddcout=0.2",
		"s054|0|0|0|磁铁持续时间增加5秒|magnetTimeadd=5",
		"s055|0|0|0|游戏结算时金币增加5%|gameOverCoinpercent=0.05",
		"s056|0|0|0|双倍金币持续时间增加2秒|doubleCionTimeadd=2",
		"s057|0|0|0|游戏结算时经验增加8%|gameOverExppercent=0.08",
		"s058|0|0|0|飞行时收集金币增加5%|fligthCionUpPercent=0.05",
		"s059|0|0|0|巨大化时收集金币增加30%|enlargeCoinUpPercent=0.3",
		"s101|2|0|0|本局结算金币增加100%|gameOverCoinpercent=1",
		"s102|2|0|0|本局结算金币增加50%|gameOverCoinpercent=0.5",
		"s103|2|0|0|本局结算分数增加10%|gameOverScorepercent=0.1",
		"s104|2|0|0|本局结算分数增加20%|gameOverScorepercent=0.2",
		"s105|2|0|0|本局结算分数增加30%|gameOverScorepercent=0.3",
		"s106|2|0|0|本局开局获得一次免费冲刺|getchongci=1",
		"s107|2|0|0|本局结算经验增加10%|gameOverExppercent=0.1",
		"s108|2|0|0|本局结算经验增加20%|gameOverExppercent=0.2",
		"s109|2|0|0|本局结算经验增加30%|gameOverExppercent=0.3",
		"s110|2|0|0|本局开局分数倍率增加0.5|uiAddcout=0.5",
	};

	/// <summary>
	/// Keyed by skill number and filled by the first constructor. allBuffs is keyed by ids numbered
	/// from 1 in table order: s001 to s025 carry one buff each and take ids 1 to 25, so the two
	/// buffs of s026 get 26 and 27.
	/// </summary>
	static Dictionary<string, Skill> allSkills;
	static Dictionary<int, Buff> allBuffs;

	/// <summary>
	/// May hold the same Skill more than once when two sources list one id, and Sum then counts it
	/// once per entry.
	/// </summary>
	List<Skill> gameSkills = new List<Skill>();
	/// <summary>
	/// Non-cyclic task skills that already fired this game; FireSkillWithTaskID skips them until
	/// ClearSkillList runs.
	/// </summary>
	List<Skill> firedSkills = new List<Skill>();
	//任务技能立即获得的分数和经验，在结算时加上
	int firedScoreCount;
	int firedExpCount;

	public SkillService()
	{
		// Only the first instance parses the table; later instances reuse the static dictionaries.
		if (allSkills == null)
		{
			LoadAllSkills();
		}
	}

	void LoadAllSkills()
	{
		allSkills = new Dictionary<string, Skill>();
		allBuffs = new Dictionary<int, Buff>();
		for (int i = 0; i < SKILL_TABLE.Length; i++)
		{
			// Buffs are split on ';' and each buff's pairs on ',', so a buff text with several
			// pairs sets several fields of one Buff.
			string[] columns = SKILL_TABLE[i].Split('|');
			Skill skill = new Skill();
			skill.skillNumber = columns[0];
			skill.skillType = (SkillType)int.Parse(columns[1]);
			skill.task = int.Parse(columns[2]);
			skill.isClicleEffect = columns[3] == "1";
			skill.skillDescription = columns[4];
			skill.buffs = new List<SkillBuff>();
			foreach (string buffText in columns[5].Split(';'))
			{
				Buff buff = new Buff();
				buff.buffid = allBuffs.Count + 1;
				foreach (string field in buffText.Split(','))
				{
					string[] pair = field.Split('=');
					// Each name must match a public field of Buff exactly; otherwise GetField
					// returns null and SetValue throws, which stops the load.
					FieldInfo info = typeof(Buff).GetField(pair[0]);
					// Values are parsed with the invariant culture so '0.05' reads the same under
					// any device locale, then converted to the field's declared type.
					info.SetValue(buff, Convert.ChangeType(float.Parse(pair[1], CultureInfo.InvariantCulture), info.FieldType));
				}
				allBuffs.Add(buff.buffid, buff);
				SkillBuff skillBuff = new SkillBuff();
				skillBuff.buffId = buff.buffid;
				skill.buffs.Add(skillBuff);
			}
			// Dictionary.Add throws if a skill number appears twice in the table.
			allSkills.Add(skill.skillNumber, skill);
		}
	}

	/// <summary>
	/// 重建本局技能列表，并把其中的任务技能的任务设为当前任务
	/// </summary>
	public void SetAllGameSkillList()
	{
		// Clearing first drops the previous game's skills, fired set and banked score and
		// experience.
		ClearSkillList();
		int[] lineup = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		for (int i = 0; i < lineup.Length; i++)
		{
			// -1 marks an empty lineup slot; a slot whose card lookup returns null is skipped too.
			Card card = lineup[i] == -1 ? null : ServiceFactory.SharedFactory.GetCardService().GetCard(lineup[i]);
			if (card != null)
			{
				AddSkills(PlayerDataProvider.getPlayers()[card.characterId]["skills"]);
			}
		}
		Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
		if (pet != null)
		{
			AddSkills(pet.skills);
		}
		Tail tail = ServiceFactory.SharedFactory.GetTailService().GetUsedTail();
		if (tail != null)
		{
			AddSkills(tail.skills);
		}
		MyseriousBox box = ServiceFactory.SharedFactory.GetToolService().GetActiveMyseriousBox();
		// Only the first skill id of the box is used.
		if (box != null && box.skill.Count != 0)
		{
			AddSkill(box.skill[0].ToString());
		}

		// A task shared by several skills is reset once, and the list handed to AddSkillActiveTask
		// holds each task id once.
		List<int> skillTaskIds = new List<int>();
		foreach (Skill skill in gameSkills)
		{
			if (skill.skillType == SkillType.TASK_SKILL && !skillTaskIds.Contains(skill.task))
			{
				skillTaskIds.Add(skill.task);
				ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(skill.task, 0);
				ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(skill.task, false);
			}
		}
		ServiceFactory.SharedFactory.GetTaskService().AddSkillActiveTask(skillTaskIds);
	}

	public void ClearSkillList()
	{
		gameSkills.Clear();
		firedSkills.Clear();
		firedScoreCount = 0;
		firedExpCount = 0;
	}

	void AddSkills(LitJson.JsonData skillIds)
	{
		for (int i = 0; skillIds != null && i < skillIds.Count; i++)
		{
			AddSkill(skillIds[i].ToString());
		}
	}

	void AddSkill(string skillId)
	{
		// An unknown id is logged and skipped, so one bad id does not stop the rest of the list.
		if (allSkills.ContainsKey(skillId))
		{
			gameSkills.Add(allSkills[skillId]);
		}
		else
		{
			Debug.LogError("skill not found " + skillId);
		}
	}

	/// <summary>
	/// 本局技能所有 buff 的某个字段之和
	/// </summary>
	float Sum(string fieldName)
	{
		// An empty list gives 0. Example: with s026 and s056 in the list, doubleCionTimeadd sums 1
		// + 2 + 2 = 5.
		float sum = 0;
		foreach (Skill skill in gameSkills)
		{
			sum += Sum(skill, fieldName);
		}
		return sum;
	}

	public float GetPermanantSkillsUp(TOOL_TYPE toolType)
	{
		switch (toolType)
		{
		case TOOL_TYPE.SHIELD:
			return Sum("shieldTimeadd");
		case TOOL_TYPE.DIE_RUSH:
			return Sum("chongcitime");
		case TOOL_TYPE.MAGNET:
			return Sum("magnetTimeadd");
		case TOOL_TYPE.ENLARGE:
			return Sum("enlargeTimeadd");
		case TOOL_TYPE.DOULE_COIN:
			return Sum("doubleCionTimeadd");
		}
		// Tool types without a duration field fall through to 0.
		return 0;
	}

	/// <summary>
	/// 开局分数倍率的每一笔增加，及其占全部增加的比例
	/// </summary>
	public List<UIScroreAddData> GetPreGameScoreMultiplierDelta()
	{
		List<UIScroreAddData> list = new List<UIScroreAddData>();
		float total = Sum("uiAddcout");
		foreach (Skill skill in gameSkills)
		{
			foreach (SkillBuff skillBuff in skill.buffs)
			{
				Buff buff = allBuffs[skillBuff.buffId];
				if (buff.uiAddcout != 0)
				{
					UIScroreAddData data = new UIScroreAddData();
					data.skill = skill;
					data.uiScroreAddCount = buff.uiAddcout;
					// Only buffs with a nonzero uiAddcout make entries, each holding its share of
					// the total: with s021 (0.1) and s110 (0.5), the total is 0.6 and the shares
					// are about 0.167 and 0.833.
					data.uiScroreAddPercent = buff.uiAddcout / total;
					list.Add(data);
				}
			}
		}
		return list;
	}

	public PostGameBonusData GetPostGameMultiplierDelta()
	{
		PostGameBonusData data = new PostGameBonusData();
		// Fixed counts are truncated to int after summing, and score banked by fired task skills
		// is added on top, so s019 and s045 plus one firing of s027 give 10000 + 50000 + 2000 =
		// 62000.
		data.gameOverScoreCount = (int)Sum("gameOverScoreCount") + firedScoreCount;
		data.gameOverScorepercent = Sum("gameOverScorepercent");
		data.gameOverCoinCount = (int)Sum("gameOverCoinCount");
		data.gameOverCoinpercent = Sum("gameOverCoinpercent");
		data.gameOverExpCount = (int)Sum("gameOverExpCount") + firedExpCount;
		data.gameOverExppercent = Sum("gameOverExppercent");
		return data;
	}

	public float GetFligthStatusEnergyBottleExtraUp()
	{
		return Sum("flyaddEnginepercent");
	}

	public float GetFligthStatusEnergyConsumptionDown()
	{
		return Sum("flyEngineConsumedown");
	}

	public float GetFligthStatusCoinGetAddPercent()
	{
		return Sum("fligthCionUpPercent");
	}

	public float GetEnlargeCoinExtraIncrease()
	{
		return Sum("enlargeCoinUpPercent");
	}

	public bool GetIfcanDierushFromMyserious()
	{
		foreach (Skill skill in gameSkills)
		{
			// Only skills of TIME_SKILL type count here, so a getchongci buff on a skill of any
			// other type would not grant the rush.
			if (skill.skillType == SkillType.TIME_SKILL && Sum(skill, "getchongci") > 0)
			{
				return true;
			}
		}
		return false;
	}

	float Sum(Skill skill, string fieldName)
	{
		// The field is looked up by name on every call, and Convert.ToSingle turns each boxed
		// numeric value back into a float.
		FieldInfo info = typeof(Buff).GetField(fieldName);
		float sum = 0;
		foreach (SkillBuff skillBuff in skill.buffs)
		{
			sum += Convert.ToSingle(info.GetValue(allBuffs[skillBuff.buffId]));
		}
		return sum;
	}

	/// <summary>
	/// 任务完成时触发本局中绑定该任务的技能：金币、钻石立即到账，分数、经验记入结算。
	/// 循环技能的任务重新计数，不循环的本局只触发一次。
	/// </summary>
	public void FireSkillWithTaskID(int taskId)
	{
		foreach (Skill skill in gameSkills)
		{
			// Skips non-task skills, skills bound to other tasks and non-cyclic skills already
			// fired.
			if (skill.skillType != SkillType.TASK_SKILL || skill.task != taskId || firedSkills.Contains(skill))
			{
				continue;
			}
			// Score and experience wait in the fired counters until settlement: three completions
			// of cyclic s009 bank 3000 score.
			firedScoreCount += (int)Sum(skill, "immediatelyScoreCount");
			firedExpCount += (int)Sum(skill, "immediatelyExpCount");
			// The two coin fields are added before truncation, and a zero total makes no call.
			int coin = (int)(Sum(skill, "immediatelyCoinCount") + Sum(skill, "cionget"));
			if (coin != 0)
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(coin);
			}
			int diamond = (int)Sum(skill, "diamodget");
			if (diamond != 0)
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(diamond);
			}
			// Resetting progress and completion lets a cyclic skill fire again each time its task
			// completes; a non-cyclic one is recorded so it fires at most once per game.
			if (skill.isClicleEffect)
			{
				ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(taskId, 0);
				ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(taskId, false);
			}
			else
			{
				firedSkills.Add(skill);
			}
		}
	}

	string GetDescription(LitJson.JsonData skillIds)
	{
		string desc = string.Empty;
		for (int i = 0; skillIds != null && i < skillIds.Count; i++)
		{
			if (allSkills.ContainsKey(skillIds[i].ToString()))
			{
				// Known descriptions are joined with a full-width semicolon, and unknown ids are
				// left out silently.
				desc += (desc.Length == 0 ? "" : "；") + allSkills[skillIds[i].ToString()].skillDescription;
			}
		}
		return desc.Length == 0 ? NO_SKILL_DESC : desc;
	}

	public string GetNowClicleCardSkillsDes(int cardId)
	{
		Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId);
		// A missing card passes null, which yields NO_SKILL_DESC.
		return GetDescription(card == null ? null : PlayerDataProvider.getPlayers()[card.characterId]["skills"]);
	}

	public string GetNowClicleCardSkillsDesInTujian(int characterId)
	{
		// Indexes the player data by character id directly, with no card lookup.
		return GetDescription(PlayerDataProvider.getPlayers()[characterId]["skills"]);
	}

	public string GetNowPetSkillsDes(int petId)
	{
		Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(petId);
		return GetDescription(pet == null ? null : pet.skills);
	}

	public string GetTailSkillsDescription(int tailId)
	{
		Tail tail = ServiceFactory.SharedFactory.GetTailService().GetTail(tailId);
		return GetDescription(tail == null ? null : tail.skills);
	}
}
