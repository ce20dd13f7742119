/*
 * Builds the character book page whenever navigation shows it, and removes it when navigation
 * hides it. Each star group under the container is laid out as a grid of cards filled from the
 * matching star id array. Groups are then stacked downward, with extra space for each added row of
 * cards in the group above.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PlayerBookPageController : MonoBehaviour {

	private const float lineTopY=290.0f;
	private const float lineSpaceY=240.0f;
	private const int lineNumber=4;
	private const float cardSpaceY=170.0f;
	private const float cardSpaceX=136.0f;
	
	private Vector3 cardInitialPosition=new Vector3(-200,-70.0f,0.0f);

	/// <summary>
	/// Id arrays, one per star group. Element j feeds card j of the matching group, so each array
	/// needs at least as many ids as cards laid out there.
	/// </summary>
	public int[] star5;	
	public int[] star4;
	public int[] star3;
	public int[] star2;
	
	/// <summary>
	/// Built in Start in star5, star4, star3, star2 order, so index i lines up with container child
	/// i in SortBooks.
	/// </summary>
	private IList<int[]> characterIdList;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW+NavigationStep.PLAYER_BOOK_PAGE.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE+NavigationStep.PLAYER_BOOK_PAGE.ToString());
		characterIdList=new List<int[]>();
		characterIdList.Add(star5);
		characterIdList.Add(star4);
		characterIdList.Add(star3);
		characterIdList.Add(star2);
	}

	public void UiNavigationShowPLAYER_BOOK_PAGE()
	{
		if(transform.childCount>0)
		{
			for(int i=0;i<transform.childCount;i++)
			{
				Destroy(transform.GetChild(i).gameObject);
			}
			// Destroy is deferred until the end of the frame, so detaching is what empties
			// childCount at once. GetChild(0) then finds the new container.
			transform.DetachChildren();
		}

		GameObject bookPageContainer=Instantiate(Resources.Load("PagePrefab/PlayerBookPageContainer")) as GameObject;//加载的这个位面
		bookPageContainer.transform.parent=transform;
		bookPageContainer.transform.localScale=Vector3.one;
		bookPageContainer.transform.localPosition=Vector3.zero;

		SortBooks();
	}

	public void UiNavigationHidePLAYER_BOOK_PAGE()
	{
		Destroy(transform.GetChild (0).gameObject);

	}

	/// <summary>
	/// The last child of each group is left out of the grid. Card j goes to row j/4 and column j%4;
	/// for example, j=5 lands at x = -200 + 136 = -64 and y = -70 - 170 = -240.
	/// </summary>
	private void SortBooks()
	{
		Transform bookContainer=transform.GetChild(0).GetChild(0).GetChild(0);
		
		for(int i=0;i<bookContainer.childCount;i++)
		{
			for(int j=0;j<bookContainer.GetChild(i).childCount-1;j++)
			{

				int line=j/4;
				int lineIndex=j%4;

				bookContainer.GetChild(i).GetChild(j).localPosition=new Vector3(cardInitialPosition.x+cardSpaceX*lineIndex , cardInitialPosition.y-cardSpaceY*line , -1f);			
				bookContainer.GetChild(i).GetChild(j).GetComponent<CardBookSelfControl>().RefreshBookData(characterIdList[i][j],false);

			}
			if(i==0)
			{
				bookContainer.GetChild(i).localPosition=new Vector3(0.0f,lineTopY,0.0f);
				
				UnityEngine.Debug.Log("1="+bookContainer.GetChild(i).localPosition);
			}else
			{

				// Each group sits 240 below the previous one, whose position was set earlier in
				// the same loop.
				bookContainer.GetChild(i).localPosition=new Vector3(0.0f,(bookContainer.GetChild(i-1).localPosition.y-lineSpaceY),0.0f);
				
				UnityEngine.Debug.Log("2="+bookContainer.GetChild(i).localPosition);
				
			}
			
			if(i>0)
			{			
				// A group with n children shows n-1 cards in rows of 4. Integer division (n-2)/4
				// counts the rows beyond the first, so n=10 drops the next group by 2 × 170 = 340
				// more.
				if((bookContainer.GetChild (i - 1).childCount - 2)/lineNumber > 0)				
				{
					bookContainer.GetChild(i).localPosition=new Vector3( 0.0f , bookContainer.GetChild(i).localPosition.y-(bookContainer.GetChild(i-1).childCount-2)/lineNumber*cardSpaceY,0.0f);
					
					UnityEngine.Debug.Log("3="+bookContainer.GetChild(i).localPosition);
					
				}
			}
		}

	}


}
