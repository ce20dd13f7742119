/*
 * An in-game tool with its type and a list of entries holding cost type, price and value.
 * UpdateScoreParamJson separately groups a score submission's user, event, score, multiplier and
 * four member ids.
 */
using System.Collections.Generic;

public class ToolInGame
{
    public int id;
    public TOOL_TYPE toolType;
    public string name;
    public string disc;
    public IList<ToolInGameData> toolData;
}

public class ToolInGameData
{
    public int costType;
    public int price;
    public float value;
}

public class UpdateScoreParamJson
{
	public int userId;
	public int eventId;
	public int score;
	public int scoreMultiple;
	public int member1;
	public int member2;
	public int member3;
	public int member4;
}
