/*
 * Seeds persistent storage with sixteen cards, then drives a CardService through a fixed sequence
 * of calls from Start, logging a pass line or an error naming the method for each check. SetUp
 * writes the cards as a JSON array under CardService.CARDS_KEY, and Start calls RefreshCards after
 * changes before reading results back. The checks build on one another, so later expected ids,
 * counts and stars depend on earlier steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class CardServiceTest : MonoBehaviour {
	/// <summary>
	/// Typed as the interface but built as CardService, so that concrete class is what Start
	/// exercises.
	/// </summary>
	public ICardService testCardService = new CardService();

	bool                isHighQuality=false;
	bool				isHighQuality1=true;
	int                 cardsCountOfService=3;
	int                 cardsCountOfService1=5;
	int                 cardId;
	IList<Card>         feedOfCards1=new List<Card>();
	IList<Card>         feedOfCards2=new List<Card>();
	IList<Card>         feedOfCards3=new List<Card>();
	IList<Card>         feedOfCards4=new List<Card>();

	public void SetUp()
	{
		cardId=0;
		IList<Card>  cardSet=new List<Card>();
		// Cards 0 to 14 get id i, star i and level i+1, so card 0 has star 0 and level 1;
		// characterId is random in 0 to 4.
		for(int i=0;i<15;i++)
		{
			System.Random     rand = new System.Random ();
			Card              newCardOne=new Card();
			newCardOne.id=cardId;
			cardId++;
			int               characterIdOne=rand.Next(0,5);
			newCardOne.characterId=characterIdOne;
			newCardOne.star=i;
			newCardOne.level=i+1;
			cardSet.Add(newCardOne);
		}
		// Card 15 copies card 0's characterId and star, giving card 0 the matching partner that
		// GoToNextStage(0,15) uses later.
		Card                newCardtwo=new Card();
		newCardtwo.characterId=cardSet[0].characterId;
		newCardtwo.id=15;
		newCardtwo.star=cardSet[0].star;
		newCardtwo.level=2;
		cardSet.Add(newCardtwo);

		Card[]        data=new Card[cardSet.Count];
		for(int j=0;j<cardSet.Count;j++)
		{
			data[j]=cardSet[j];
		}
		string        jsonData=JsonMapper.ToJson(data);
		// Replaces what is stored under the service's key, so each run starts from these 16 cards.
		PreviewLabs.PlayerPrefs.SetString(CardService.CARDS_KEY,jsonData,true);
	}

	void Start () {
		
		SetUp();
		testCardService.RefreshCards();

		IList<Card>   testList=new List<Card>();


		//测试GetAllCards
		if(testCardService.GetAllCards().Count==16)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.GetAllCards");
		}
				
		//测试GetCard
		Card          testCard= testCardService.GetCard(1010);
		if(testCard == null)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.GetCard");
		}
		if(testCardService.GetCard(0).star==0)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.GetCard");
		}

		//测试CanGoToNextStage
		if(testCardService.CanGoToNextStage(0))
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.CanGoToNextStage");
		}

		//测试GoToNextStage
		if(!testCardService.GoToNextStage(0,4))
		{
			Debug.Log("ture");
		}

		else
		{
			Debug.Log("error in testCardService.GoToNextStage");
		}
		// Card 4 has star 4 against card 0's star 0, so the call above is expected to fail; card
		// 15 matches, so this one should succeed and leave card 0 at star 1.
		if(testCardService.GoToNextStage(0,15))
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.GoToNextStage");
		}
		testCardService.RefreshCards();		
		if(testCardService.GetCard(0).star==1)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.GoToNextStage");
		}

		//测试SetCardExp
		if(testCardService.GetCard(0).exp==0)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.GetCard");
		}

		testCardService.SetCardExp(0,10);
		testCardService.RefreshCards();
		if(testCardService.GetCard(0).exp==10)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.SetCardExp");
		}

		//测试CanGoToNextLevel
		if(testCardService.CanGoToNextLevel(0))
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.CanGoToNextLevel ");
		}

		//测试BuyCardSet
		testList=testCardService.BuyCardSet(isHighQuality1,cardsCountOfService);
		testCardService.RefreshCards();
		if(testList.Count==3)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.BuyCardSet");
		}
		for(int i=0;i<testList.Count;i++)
		{
			// High-quality purchases are expected at star 10 to 19 and level 5 to 19.
			if(testList[i].star >=10 && testList[i].star<20 && testList[i].level>=5 && testList[i].level<20)
			{
				Debug.Log("true");
			}
			else
			{
				Debug.Log("error in testCardService.BuyCardSet");
			}
		}

		testList=testCardService.BuyCardSet(isHighQuality,cardsCountOfService1);
		testCardService.RefreshCards();
		if(testList.Count==5)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.BuyCardSet");
		}
		for(int i=0;i<testList.Count;i++)
		{
			// Normal purchases are expected at star 1 to 9 and level 1 to 9.
			if(testList[i].star >=1 && testList[i].star <10 && testList[i].level>=1 && testList[i].level<10)
			{
				Debug.Log("ture");
			}
			else
			{
				Debug.Log("error in testCardService.BuyCardSet");
			}
		}
		// 23 is the 16 seeded cards, less card 15 spent by GoToNextStage, plus the 3 and 5 bought.
		if(testCardService.GetAllCards().Count==23)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.BuyCardSet");
		}

		//测试RemoveCards
		for(int i=15;i<23;i++)
		{
			feedOfCards1.Add(testCardService.GetCard(i));
		}		
		// Ids 15 to 22 are taken as the eight bought cards, so removing them should leave the 15
		// seeded ones, ids 0 to 14.
		testCardService.RemoveCards(feedOfCards1);
		testCardService.RefreshCards();
		if(testCardService.GetAllCards().Count==15)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in testCardService.RemoveCards");
		}

		//测试FeedCard
		for(int j=5;j<8;j++)
		{
			feedOfCards2.Add(testCardService.GetCard(j));
		}
		// Feeding consumes the fed cards: the count drops from 15 to 12, then 10, then 5 over the
		// three batches.
		testCardService.FeedCards(feedOfCards2,0);
		testCardService.RefreshCards();
		if(testCardService.GetAllCards().Count==12)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.RemoveCards");
		}
		// Card 0's exp is expected to grow from the 10 set earlier to 138, then 300, and the last
		// batch to lift it to level 2 at 490.
		if(testCardService.GetCard(0).level==1 && testCardService.GetCard(0).exp==138)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.FeedCards");
		}

		for(int k=8;k<10;k++)
		{
			feedOfCards3.Add(testCardService.GetCard(k));
		}
		testCardService.FeedCards(feedOfCards3,0);
		testCardService.RefreshCards();
		if(testCardService.GetAllCards().Count==10)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.RemoveCards");
		}
		if(testCardService.GetCard(0).level==1 && testCardService.GetCard(0).exp==300)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.FeedCards");
		}

		for(int i=10;i<15;i++)
		{
			feedOfCards4.Add(testCardService.GetCard(i));
		}
		testCardService.FeedCards(feedOfCards4,0);
		testCardService.RefreshCards();
		if(testCardService.GetAllCards().Count==5)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.FeedCards");
		}
		if(testCardService.GetCard(0).level==2 && testCardService.GetCard(0).exp==490)
		{
			Debug.Log("ture");
		}
		else
		{
			Debug.Log("error in testCardService.FeedCards");
		}
	}

	void Update () {
		
	}
}
