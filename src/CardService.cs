/*
 * Owns the player's card collection: a List<Card> cached in memory and mirrored as a JSON array
 * under CARDS_KEY in PreviewLabs.PlayerPrefs. Static character data such as topStar and skills is
 * looked up by characterId in the JsonData from PlayerDataProvider. On first run the constructor
 * builds a starter set, saves it and reloads it through RefreshCards; on later runs it only loads.
 * Methods that change cards edit the cached list and then call SaveCardsData, which rewrites the
 * whole JSON and marks the list dirty so GetAllCards re-sorts it. Card ids come from a persisted
 * counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class CardService : ICardService{
	
	/// <summary>
	/// Holds the most recently issued card id.
	/// </summary>
	private static string NEXT_ID = "NEXT_ID";
	public static string CARDS_KEY = "CARDS_KEY";
	public static string CHARACTER_POSSESS_KEY = "CHARACTER_POSSESS_KEY";
	/// <summary>
	/// -1 means no default is chosen, and GetDefaultCard then falls back to the first card of the
	/// sorted list. Kept only in memory, not in PlayerPrefs.
	/// </summary>
	int defaultCardId = -1;
	List<Card> cards;
	/// <summary>
	/// Set by SaveCardsData; GetAllCards sorts only while it is set, so a list edited without
	/// saving keeps its old order.
	/// </summary>
	bool isDirty;
	/// <summary>
	/// Indexed by characterId throughout, so each character's entry must sit at the array index
	/// equal to its id.
	/// </summary>
	JsonData playersDatas;
	/// <summary>
	/// Created here with new, while other calls go through
	/// ServiceFactory.SharedFactory.GetGameDataService().
	/// </summary>
	public IGameDataService gameDataService = new GameDataService();

	public CardService()
	{
		// Starts dirty so the first GetAllCards call sorts the loaded list.
		isDirty = true;
		// Must be loaded before the starter branch below, which reads topStar from it.
		playersDatas = PlayerDataProvider.getPlayers();
		if (PreviewLabs.PlayerPrefs.HasKey(CARDS_KEY))
		{
			RefreshCards();
		}
		else
		{
			IList<Card> tempCards = new List<Card>();
			System.Random random = new System.Random();
			// Guide index 0 gets three starter cards and two unlocked lineup slots; any other
			// index gets two cards and no slot change.
			if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 0)//新手指引
			{
				for(int i = 0; i < 3; i++)
				{				
					Card newCard = new Card();
					newCard.id = GetNextCardID();
					newCard.characterId = 5;
					if(i == 0)
					{
						newCard.characterId = 1;
						newCard.topStar = int.Parse(playersDatas[newCard.characterId]["topStar"].ToString());
						newCard.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCard.topStar);
						newCard.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCard.topStar);
					}
					if(i == 1)
					{
						newCard.characterId = 3;
						newCard.topStar = int.Parse(playersDatas[newCard.characterId]["topStar"].ToString());
						newCard.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCard.topStar);
						newCard.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCard.topStar);
					}
					if(i == 2)
					{
						// Unlike the other two starters, this card begins at its top star and that
						// star's top level.
						newCard.characterId = 18;
						newCard.topStar = int.Parse(playersDatas[newCard.characterId]["topStar"].ToString());
						newCard.star = newCard.topStar;
						newCard.level = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(newCard.star);
					}
					tempCards.Add(newCard);
					
				}
				//编队解锁
				ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToUnLock(1);
				ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToUnLock(2);
				
			}
			else//初始银卡
			{
				// Runs once and adds two cards, characters 1 and 3, each at the start star and
				// start level for its topStar.
				for(int i = 0; i < 1; i++)
				{				
					Card newCard = new Card();
					
					newCard.id = GetNextCardID();
					newCard.characterId = 1;
					newCard.topStar = int.Parse(playersDatas[newCard.characterId]["topStar"].ToString());
					newCard.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCard.topStar);
					newCard.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCard.topStar);
					
					tempCards.Add(newCard);
					
					newCard = new Card();
					newCard.id = GetNextCardID();
					newCard.characterId = 3;
					newCard.topStar = int.Parse(playersDatas[newCard.characterId]["topStar"].ToString());
					newCard.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCard.topStar);
					newCard.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCard.topStar);
					
					tempCards.Add(newCard);
					
				}
			}
			
			
			
			//转化数组
			Card[] cards = new Card[tempCards.Count];
			for(int i = 0; i< tempCards.Count; i++)
			{
				cards[i] = tempCards[i];
			}
			
			
			
			// After saving, RefreshCards parses the stored JSON again, so the cache is built the
			// same way as on a later launch.
			string cardJsonString = LitJson.JsonMapper.ToJson(cards);
			
			PreviewLabs.PlayerPrefs.SetString(CARDS_KEY, cardJsonString,true);
			RefreshCards();
		}
	}
	/// <summary>
	/// Orders cards from highest to lowest: it returns 1 when c1 ranks lower, so c1 goes after c2.
	/// The keys are topStar, then star, then level, then characterId. For example, two topStar-5
	/// cards with stars 3 and 4 sort with the star-4 card first.
	/// </summary>
	public int ComparerByN(Card c1, Card c2)
	{
		if (c1.topStar < c2.topStar ||
		    (c1.topStar == c2.topStar && c1.star < c2.star) ||
		    (c1.topStar == c2.topStar && c1.star == c2.star && c1.level < c2.level) ||
		    (c1.topStar == c2.topStar && c1.star == c2.star && c1.level == c2.level && c1.characterId < c2.characterId))
		{
			return 1;

		}
		else if (c1.topStar == c2.topStar && c1.star == c2.star && c1.level == c2.level && c1.characterId == c2.characterId)
		{
			return 0;
		}
		else 
		{
			return -1;
		}
	}

	//获取指定卡片的技能
	public string[] GetCharacterSkillsWithCardId(int cardrId){
		// Returns null when the card id is unknown or the character's skills array is empty;
		// otherwise it returns each skill converted with ToString.
		Card card = GetCard(cardrId);
		if(card != null)
		{
			JsonData character = playersDatas[(card.characterId)]["skills"];
			//通过卡牌查找玩家角色
			if (character.Count != 0)
			{
				string[] characterSkills = new string[character.Count];
				
				for (int j = 0; j < character.Count; j++)
				{
					characterSkills[j] = playersDatas[card.characterId]["skills"][j].ToString();
				}
				return characterSkills;
			}

		}
		return null;
	}
	/// <summary>
	/// Takes a character id, not a card id, and builds the same skills array without needing a
	/// card.
	/// </summary>
	public string[] GetCharacterCharcterIdWithCardId(int characterId)
	{
		//通过卡牌查找玩家角色
		JsonData character = playersDatas[(characterId)]["skills"];
		if (character.Count != 0)
		{
			string[] characterSkills = new string[character.Count];
			
			for (int j = 0; j < character.Count; j++)
			{
				characterSkills[j] = playersDatas[characterId]["skills"][j].ToString();
			}
			return characterSkills;
		}
		return null;
	}

	//buyCard时获取id，保持唯一性
	public int GetNextCardID()
	{
		// The first call stores and returns 0; each later call increments, stores and returns the
		// new value, so ids run 0, 1, 2 and so on.
		if (!PreviewLabs.PlayerPrefs.HasKey(NEXT_ID)){
			PreviewLabs.PlayerPrefs.SetInt(NEXT_ID, 0,true);
			return 0;
		}
		int nextCardID = PreviewLabs.PlayerPrefs.GetInt(NEXT_ID);
		nextCardID++;
		PreviewLabs.PlayerPrefs.SetInt(NEXT_ID, nextCardID,true);
		return nextCardID;
	}

	/// <summary>
	/// Because the key now exists, the next GetNextCardID returns 1, not 0.
	/// </summary>
	public void ResetCardID()
	{
		PreviewLabs.PlayerPrefs.SetInt(NEXT_ID, 0,true);
	}
	
	//每次操作cards都必须刷新
	public void RefreshCards()
	{
		// Replaces the cache with a fresh parse of the stored JSON and leaves isDirty unchanged.
		// Each field is read with ToString and int.Parse, so every stored card needs all six
		// fields.
		string cardsJsonString = PreviewLabs.PlayerPrefs.GetString(CARDS_KEY);
		
		JsonData cardsData = JsonMapper.ToObject (cardsJsonString);
		List<Card> cards = new List<Card>();	

		for(int i = 0; i < cardsData.Count; i++)
		{
			int cardId = int.Parse(cardsData[i]["id"].ToString());
			int characterId = int.Parse(cardsData[i]["characterId"].ToString());
			int level = int.Parse(cardsData[i]["level"].ToString());
			int star = int.Parse(cardsData[i]["star"].ToString());
			int exp = int.Parse(cardsData[i]["exp"].ToString());
			int topStar = int.Parse(cardsData[i]["topStar"].ToString());
			
			Card newCard = new Card();
			newCard.id = cardId;
			newCard.characterId = characterId;
			newCard.level = level;
			newCard.star = star;
			newCard.exp = exp;
			newCard.topStar = topStar;
			
			cards.Add(newCard);
		}		
		
		this.cards = cards;
	}
	//判断某角色是否拥有
	public bool GetCardIsPossess(int characterId){
		return true;		
	}

	/// <summary>
	/// Writes the whole list rather than the changes, and sets isDirty so the next GetAllCards
	/// re-sorts.
	/// </summary>
	void SaveCardsData()
	{
		isDirty = true;
		
		//创建卡片json
		Card[] cards = new Card[this.cards.Count];
		for(int i = 0; i < this.cards.Count; i++)
		{
			cards[i] = this.cards[i];
		}
		string cardJsonString = LitJson.JsonMapper.ToJson(cards);
		//保存卡片json
		PreviewLabs.PlayerPrefs.SetString(CARDS_KEY, cardJsonString,true);
	}
	
	/// <summary>
	/// Adds a card with only its id set; the caller fills in the other fields and must call
	/// SaveCardsData to persist it.
	/// </summary>
	Card CreateCard()
	{
		Card card = new Card();
		card.id = GetNextCardID();
		cards.Add(card);
		return card;
	}
	
	//QA测试，创建指定卡片
	public int CreateTargetCard(int charactorID, int level, int star)
	{
		// Exp stays at its default, and topStar comes from character data, so the given star is
		// not checked against it. The card is saved at once and its id returned.
		Card card = new Card();
		card.id = GetNextCardID();
		card.characterId = charactorID;
		card.level = level;
		card.topStar = int.Parse(playersDatas[(charactorID)]["topStar"].ToString());
		card.star = star;
		cards.Add(card);
		
		SaveCardsData();
		
		return card.id;
	}

	/// <summary>
	/// Scans the character array for an entry whose id field matches and returns that index, or
	/// logs an error and returns -1.
	/// </summary>
	int FindCardIDByCharacterID(int characterID)//数组索引与characterId相同,但与id不同
	{
		for(int i = 0; i < playersDatas.Count; i++)
		{
			if(int.Parse(playersDatas[i]["id"].ToString()) == characterID)
				return i;
		}
		Debug.LogError("Not Find");
		return -1;
	}

	
	/// <summary>
	/// Removes each listed card from the cache with List.Remove, which uses Card's Equals; cards
	/// not found are skipped, and the list is saved once at the end.
	/// </summary>
	public void RemoveCards(IList<Card> removeCardsList)
	{
		//removeCardsList.ToArray() 返回的不是引用
		for(int i = removeCardsList.Count - 1; i >= 0; i--)
		{
			cards.Remove (removeCardsList[i]);
		}
		SaveCardsData();
	}
	
	//为lineUp使用，丢弃一个卡片
	public void RemoveSingleCard(int cardID)
	{
		// With an unknown id, GetCard gives null, Remove removes nothing, and the list is still
		// saved.
		cards.Remove(GetCard (cardID));
		SaveCardsData();
	}

	//获取指定Id卡片
	public Card GetCard(int cardId)
	{
		// Linear search over the cache; returns null for an unknown id.
		for(int i = 0; i < cards.Count; i++)
		{
			if(cards[i].id == cardId)
			{
				return cards[i];
			}
		}
		
		return null;
	}
	
	//返回排序后的卡片
	public IList<Card> GetAllCards()
	{
		// Sorts in place, so the returned list is the live cache, and changes made to it change
		// this service's cards.
		if (isDirty)
		{	
			cards.Sort(ComparerByN);
			isDirty = false;
		}	
		return cards;
	}

	int RandomCharacter(float[] buyCardProbability)
	{
		// buyCardProbability holds cumulative percentage bounds in ascending order, and the roll
		// is in 0..100. Each index i covers rolls above bound i-1 up to bound i. With bounds 50,
		// 80, 100, a roll of 65 gives index 1. A roll above the last bound logs an error and
		// returns -1.
		float value = UnityEngine.Random.value * 100;
		int result = -1;
		
		if (value <= buyCardProbability [0]) {
			result=0;
		}
		else
		{
			for (int i = 1; i < buyCardProbability.Length; i++) {
				if(value > buyCardProbability[i-1] && value <= buyCardProbability[i])
				{
					result=i;
				}
			}
		}
		
		if (result == -1) 
		{
			Debug.LogError("imposible probability");
		}
		
		return result;
	}

	public IList<Card> BuyCardSet(bool highQuality, int cardCount)
	{		
		IList<Card> characterIds = new List<Card>();
		Card card;

		// Guide step 6 always yields one character-3 card at level 1, ignoring highQuality and
		// cardCount.
		if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 6)
		{
			card = CreateCard();
			card.characterId = 3;
			card.topStar = int.Parse(playersDatas[(card.characterId)]["topStar"].ToString());
			card.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(card.topStar);
			card.level = 1;
			characterIds.Add(card);
		}
		else
		{
			//获取概率
			float[] buyCardProbability;
			// A count of 1 uses the single-buy tables; any other count uses the five-card tables.
			if(cardCount == 1)//购买单卡
			{
				if(highQuality == true)
				{	
					
					buyCardProbability = gameDataService.GetBuyCardDiamondProbability();
				}
				else
				{
					buyCardProbability = gameDataService.GetBuyCardCoinProbability();
				}
			}
			else
			{
				if(highQuality == true)
					buyCardProbability = gameDataService.GetBuyCardFiveDiamondProbability();
				else
					buyCardProbability = gameDataService.GetBuyCardFiveCoinProbability();
			}
			
			for(int i = 0; i < cardCount; i++)
			{
				card = CreateCard();
				// The rolled table index is used directly as the characterId.
				card.characterId = RandomCharacter(buyCardProbability);
				card.topStar = int.Parse(playersDatas[(card.characterId)]["topStar"].ToString());
				
				//进化1 2
				if( card.characterId == 11 || card.characterId == 12 )
				{
					// Characters 11 and 12 arrive at their top star and that star's top level; all
					// others start at the start star and start level for their topStar.
					card.star = card.topStar;
					card.level = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.topStar);
				}
				else
				{
					card.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(card.topStar);
					card.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(card.topStar);
				}
				
				characterIds.Add(card);
			}			
			Debug.Log("Get " + characterIds.Count + "card");
		}

		// High-quality buys report the card count; a normal five-card buy reports 1; any other
		// normal count reports the card count. The guide-step card is reported too.
		if(highQuality == true)
		{
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SENIOR_CARD_BUY, (int)characterIds.Count);		
		}
		else
		{
			if(cardCount == 5)
			{
				//引导任务，购买一次五卡池
				ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_5GET, 1);
				
			}
			else
			{
				ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_BUY, (int)characterIds.Count);
			}
		}
		// CreateCard already added every new card to the cache, so one save persists them all.
		SaveCardsData();
		return characterIds;
		
	}
	/// <summary>
	/// Needs both cards to share a character and CanGoToNextStage to pass. The star then rises by
	/// 1, the task service gets the new star, and the fed card is removed. For example, a star-2
	/// card at its top level with a same-character copy becomes star 3.
	/// </summary>
	public bool GoToNextStage(int cardId, int feedCardId)
	{
		if(GetCard(cardId).characterId == GetCard(feedCardId).characterId && CanGoToNextStage(cardId))
		{
			GetCard(cardId).star++;
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_EVOLUTION, GetCard(cardId).star);
			
			cards.Remove(GetCard(feedCardId));
			SaveCardsData();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True when the card is at the top level for its current star, is below its topStar, and some
	/// other card has the same character. Lineup membership of that other card is not checked here.
	/// </summary>
	public bool CanGoToNextStage(int cardId)
	{
		if(cardId == -1)
			return false;
		
		for(int i = 0; i < cards.Count; i++)
		{
			if(cards[i].id != GetCard(cardId).id && cards[i].characterId == GetCard(cardId).characterId 
			   && GetCard (cardId).level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(GetCard (cardId).star)
			   && GetCard (cardId).star < GetCard (cardId).topStar)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same level and star test as CanGoToNextStage, but without needing a second copy.
	/// </summary>
	public bool IsMaxLevelForCurrenStar(int cardId)
	{
		if(cardId == -1)
			return false;
		
		if(GetCard (cardId).level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(GetCard (cardId).star)
		   && GetCard (cardId).star < GetCard (cardId).topStar)
		{
			return true;
		}
		return false;
	}
	
	//吃卡
	public void FeedCards(IList<Card> feedCards, int cardId)
	{

		int expSum = 0;
		expSum += GetFeedCardsExpSum(feedCards);
		
		// SetCardExp saves the target first, then RemoveCards removes the fed cards and saves
		// again. If the target is already at its star's top level, SetCardExp adds nothing, but
		// the fed cards are still removed.
		SetCardExp(cardId, expSum);
		//卡片增加经验
		RemoveCards(feedCards);
	}
	public int GetFeedCardsExpSum(IList<Card> feedCards)
	{
		int expSum = 0;
		for(int i = 0; i < feedCards.Count; i++)
		{
			// Each fed card is valued from game data by its topStar and level; exp the fed card
			// already carries is not counted.
			expSum += gameDataService.GetExpOfFeedCard(feedCards[i].topStar, feedCards[i].level);
		}
		return expSum;
	}
	
	//获取吃卡后所升的等级
	public int GetUpgradeLevelPreview(int cardId, IList<Card> feedCards)
	{
		Card card = GetCard(cardId);
		// Adds the card's carried exp to the feed total and spends it level by level, stopping at
		// the top level for the current star; the card itself is not changed. With exp 10, a feed
		// of 100 and costs of 50 then 70, the card gains one level and keeps 60, which is short of
		// 70.
		int feedCardExpSum = card.exp + GetFeedCardsExpSum(feedCards);
		int level = card.level;


		while(feedCardExpSum >= gameDataService.GetExpForNextCardLevel(card.topStar, level)
		      && level < gameDataService.GetTopLevelForStar(card.star))
		{
			
			feedCardExpSum -= gameDataService.GetExpForNextCardLevel(card.topStar, level);
			level++;
		}
		
		return level;
	}


	//设置卡片的经验，可以超额的
	public void SetCardExp(int cardId, int exp)
	{
		// A card already at its star's top level gains nothing. Otherwise exp is added and spent
		// as in the preview; if the top level is reached, leftover exp is cleared to 0.
		if(GetCard(cardId).level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(GetCard (cardId).star)) 
			return;
		GetCard(cardId).exp += exp;
		
		while(GetCard(cardId).exp >= gameDataService.GetExpForNextCardLevel(GetCard(cardId).topStar, GetCard(cardId).level)//exp超出，且未到进阶等级
		      && CanGoToNextLevel(cardId))
		{

			GetCard(cardId).exp -= gameDataService.GetExpForNextCardLevel(GetCard(cardId).topStar, GetCard(cardId).level);
			GetCard(cardId).level++;
			
		}
		// Reports the resulting level to the task service even when no level was gained.
		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_UPGREDE, GetCard(cardId).level);
		
		//最高进阶等级
		if(GetCard(cardId).level == gameDataService.GetTopLevelForStar(GetCard(cardId).star) )
		{
			GetCard(cardId).exp = 0;
		}

		SaveCardsData();
	}

	//判断是否超过Level上限
	public bool CanGoToNextLevel(int cardId)
	{

		
		if(GetCard(cardId).level >= gameDataService.GetTopLevelForStar(GetCard(cardId).star))
		{
			return false;
		}
		return true;
	}

	//设置当前房间应该显示的卡片，优先为刚刚抽出的卡片
	public void SetDefaultCard(int cardId)
	{
		
		defaultCardId = cardId;
	}
	
	//获取当前房间应该显示的卡片
	public Card GetDefaultCard()
	{
		// With no default set, returns the first card of the sorted list, which is the
		// highest-ranked card; an empty collection makes the List indexer throw.
		if(defaultCardId == -1)
		{
			
			return GetAllCards()[0];
		}
		return GetCard(defaultCardId);
	}
	//判断是否是同一角色
	public bool CanUsedForStageUp(int cardId, int feedCardId)
	{
		Card cardInEdit = GetCard(cardId);
		Card allCard = GetCard(feedCardId);
		// Compares character ids only, and both ids must exist in the cache.
		return GetCard(cardId).characterId == GetCard(feedCardId).characterId;
	}
	//为进化选择获取卡片Id，输入目标卡片，获取卡片列表， 由 EvolutionPanel 调用
	public IList<int> GetEvolutionCardIds(Card card, bool isInLineup)
	{
		IList<int> cardIds = new List<int>();
		//选择ConsumeCard时选中忽略当前编队
		if(isInLineup == false)
		{	
			for(int i = 0; i < cards.Count; i++)
			{
				//同一角色 && 不是当前card && 后台算法：不在编队 （选择与编队计算分开）
				if(ServiceFactory.SharedFactory.GetCardService().CanUsedForStageUp(card.id, cards[i].id)
				   && card.id != cards[i].id && !ServiceFactory.SharedFactory.GetLineUpService().isInLineup(cards[i].id) )
				{
					cardIds.Add(cards[i].id);
				}
			}
			return cardIds;
		}
		else if(isInLineup == true)
		{
			for(int i = 0; i < cards.Count; i++)
			{	
				if(ServiceFactory.SharedFactory.GetCardService().CanUsedForStageUp(card.id, cards[i].id)
				   && card.id != cards[i].id)
				{				
					cardIds.Add(cards[i].id);					
				}
			}
			return cardIds;
		}
		
		
		return cardIds;
	}
	//获取玩家队伍中某个角色的最高等级 levelAndStarPanel 调用
	public int GetLargestCharacterLevel(int characterId)
	{
		// Reads through the factory's card service rather than this field. A characterId of -1
		// matches every card, and -1 is returned when no card matches.
		IList<Card> cards = ServiceFactory.SharedFactory.GetCardService().GetAllCards();
		
		int levelLargest = -1;
		
		foreach(Card card in cards)
		{
			//-1 选择全部角色中的最高等级
			if(characterId == -1 || card.characterId == characterId)
			{	
				if(card.level > levelLargest)
				{
					levelLargest = card.level;
				}
				
			}
		}
		return levelLargest;
	}
	
	//获取玩家队伍中最高等级卡片 levelAndStarPanel 调用
	public int GetLargestCardStar()
	{
		// Takes the highest star across all cards, or -1 for an empty collection.
		IList<Card> cards = ServiceFactory.SharedFactory.GetCardService().GetAllCards();
		
		int starLargest = -1;
		
		foreach(Card card in cards)
		{
			if(card.star > starLargest)
			{
				starLargest = card.star;
			}
		}
		
		return starLargest;
	}
	
}
