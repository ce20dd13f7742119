/*
 * Data shapes for skills and their effects. A Skill lists SkillBuff entries, and each entry points
 * at a buff id with a duration. Buff holds a flat set of numeric modifiers. UIScroreAddData and
 * PostGameBonusData carry amounts added during play and at game over. None of these classes
 * implements the Serializable type that Serializer checks for nested data.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 技能数据结构
/// </summary>

[Serializable]
public class Skill
{
    public string skillNumber;
    public int  targetMode;
    public SkillType skillType;
    public int refreshskillTime;
    public string carryPet;
    public int task;
    public string skillDescription;
    public string rewardDescription;
    public bool isClicleEffect;
    public List<SkillBuff> buffs;//技能进入效果
}

/// <summary>
/// Ties one skill to the amount and the percentage it added in a single scoring step.
/// </summary>
public class UIScroreAddData
{
    public Skill skill;
    public float uiScroreAddCount;///本次增加绿量
    public float uiScroreAddPercent; //本次增加绿量所占用的百分比
}

/// <summary>
/// End-of-game score, coin and experience amounts, each paired with a percentage.
/// </summary>
public class PostGameBonusData
{
    public int gameOverScoreCount;
    public float gameOverScorepercent;
    public int gameOverCoinCount;
    public float gameOverCoinpercent;
    public int gameOverExpCount;
    public float gameOverExppercent;
}

public class SkillBuff
{
    public int buffId;//对应binf表中得id编号
    public int buffDuration;//过期时间
}

/// <summary>
/// Flat record of effects keyed by buffid. Most fields are counts or percentages for score, coins,
/// experience and individual power-ups.
/// </summary>
[Serializable]
public class Buff
{
    public int buffid;
    public int reviveCount;
    public int playSound;
    public int playEffet;
    public float uiAddcout;
    public float uiaddprecent;
    public float immediatelyAddcount;
    public float immediatelyAddprecent;
    public int immediatelyScoreCount;//及时增加的分数
    public float immediatelyScorepercent;//及时增加的分数的百分比
    public int  gameOverScoreCount;
    public float gameOverScorepercent;
    public int immediatelyCoinCount;
    public float fligthCionUpPercent;
    public float shieldCionUpPercent;
    public float enlargeCoinUpPercent;
    public float magnetCoinUpPercent;
    public float doubleCoinUpPercent;
    public int gameOverCoinCount;
    public float gameOverCoinpercent;
    public int  immediatelyExpCount;
    public int gameOverExpCount;
    public float gameOverExppercent;
    public float flyaddEnginepercent;
    public float flyEnginepercent;
    public float flyEngineConsumedown;
    public int MagnetGet;
    public float magnetTimeadd;
    public int magnetIconget;
    public int shieldGet;
    public float shieldTimeadd;
    public int shieldIconget;
    public int enlargeGet;
    public float enlargeTimeadd;
    public int enlargeIconget;
    public int doubleCionGet;
    public float doubleCionTimeadd;
    public int doubleCionIconget;
    public int Expdoubleget;
    public float Expdoublepercent;
    public int getchongci;
    public float chongcitime;
    public int booldjieliget;
    public int diamodget;
    public int cionget;

}
