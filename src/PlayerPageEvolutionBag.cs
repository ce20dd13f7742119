/*
 * Switches the page to the evolution view and sets up two large cards side by side. The left card
 * shows the default card. The right card starts with id -1 and accepts clicks. Afterwards the
 * parent's second child is shown.
 */
using UnityEngine;

public class PlayerPageEvolutionBag : MonoBehaviour 
{
	GameObject firstCard;
	GameObject secondCard;
	
	// Use this for initialization
	void Start () 
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_EVOLUTION_GAG);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void RefreshEvolutionBag()
	{
		// Hides the first grandchild of the grandparent's first child before showing the evolution
		// holder.
		transform.parent.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).gameObject.SetActive(true);
		// Existing big cards are reused, which assumes the holder has at least two children once
		// it has any; otherwise two are loaded from Resources.
		if(transform.GetChild(0).childCount != 0)
		{
			firstCard = transform.GetChild(0).GetChild(0).gameObject;
			secondCard = transform.GetChild(0).GetChild(1).gameObject;
		}
		else
		{
			firstCard = (GameObject)Instantiate((GameObject)Resources.Load("UI/Player/PlayerCardBig"));
			secondCard = (GameObject)Instantiate((GameObject)Resources.Load("UI/Player/PlayerCardBig"));
		}
		
		firstCard.transform.parent = transform.GetChild(0);
		firstCard.transform.localScale = Vector3.one;
		firstCard.transform.localPosition = new Vector3(-143,-123,0);
		firstCard.GetComponent<CardBigSelfControl>().SetPersonalInfo(ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id);
		
		secondCard.transform.parent = transform.GetChild(0);
		secondCard.transform.localScale = Vector3.one;
		secondCard.transform.localPosition = new Vector3(140,-123,0);
		CardBigSelfControl cardBigSelfControl = secondCard.GetComponent<CardBigSelfControl>();
		cardBigSelfControl.SetPersonalInfo(-1);
		cardBigSelfControl.canClick = true;
		transform.parent.GetChild(1).gameObject.SetActive(true);
	}
}
