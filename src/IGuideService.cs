/// <summary>
/// The contract GuideService fulfils: the guide index and step, plus a getter and setter pair for
/// each of seven first-time flags.
/// </summary>
public interface IGuideService
{
	int GetGuideIndex();
	void SetGuideIndex(int index);
	int GetGuideStep();
	void SetGuideStep(int step);
	void SetGuideStepToNext();
	bool GetIsFirstEvent();
	void SetIsFirstEvent(bool isFirst);
	bool GetIsFirstEventMarket();
	void SetIsFirstEventMarket(bool isFirst);
	bool GetIsFirstFly();
	void SetIsFirstFly(bool isFirst);
	bool GetIsFirstAelly();
	void SetIsFirstAelly(bool isFirst);
	bool GetIsFirstPet();
	void SetIsFirstPet(bool isFirst);
	bool GetIsFirstTail();
	void SetIsFirstTail(bool isFirst);
	bool GetIsFirstTool();
	void SetIsFirstTool(bool isFirst);
}
