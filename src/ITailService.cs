using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Contract only; implementations decide persistence, and ids here are plain ints while skill lists
/// come back as strings.
/// </summary>
public interface ITailService
{

	/// <summary>
	/// Gets all tails.
	/// </summary>
	/// <returns>The all tails.</returns>
	IList<Tail> GetAllTails();


	/// <summary>
	/// Determines whether this tail with tailId get the skill skillId.
	/// </summary>
	/// <returns><c>true</c> if this instance has skill the specified tailId skillId; otherwise, <c>false</c>.</returns>
	/// <param name="tailId">Tail identifier.</param>
	/// <param name="skillId">Skill identifier.</param>
	bool HasSkill(int tailId, int skillId);

	/// <summary>
	/// Gets the used tail.
	/// </summary>
	/// <returns>The tail.</returns>
	Tail GetUsedTail();


	/// <summary>
	/// Buys the tail.
	/// </summary>
	/// <param name="tailId">Tail identifier.</param>
	void BuyTail(int tailId);

	/// <summary>
	/// Gives the tail.
	/// </summary>
	/// <param name="tailId">Tail identifier.</param>
	void GiveTail(int tailId);

	/// <summary>
	/// Uses the tail.
	/// </summary>
	/// <param name="tailId">Tail identifier.</param>
	void UseTail(int tailId);

	/// <summary>
	/// Upgrades the tail.
	/// </summary>
	/// <param name="tailId">Tail identifier.</param>
	void UpgradeTail(int tailId);

	/// <summary>
	/// Gets the tail.
	/// </summary>
	/// <returns>The tail.</returns>
	/// <param name="tailId">Tail identifier.</param>
	Tail GetTail (int tailId);
	
	
	/// <summary>
	/// Gets tail equipped skill list.
	/// </summary>
	/// <returns>Skill id list.</returns>
	string[] GetNowUsedTailSkills();
	
	/// <summary>
	/// Gets the now clicle tail skills with I.
	/// </summary>
	/// <returns>The now clicle tail skills with I.</returns>
	/// <param name="id">Identifier.</param>
	string[] GetNowClicleTailSkillsWithID(int id);
		
}
