/*
 * One query that returns the ChallangeBall list for an id and a flag.
 */
using System.Collections.Generic;

public interface IChallangeBallService
{
	IList<ChallangeBall> GetChallangeBalls(int id,bool isNewBool);
}
