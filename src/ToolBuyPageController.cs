using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pre-run tool shop, shown before a classic run. Its page is built here: child 0 the
/// mystery-box panel (with its description label), child 1 the tool list with one row per
/// MarketToolDataList entry, named by its id, and child 2 the start button "1-startButton".
/// </summary>
public class ToolBuyPageController : MonoBehaviour {

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.TOOL_BUY_PAGE.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.TOOL_BUY_PAGE.ToString());
	}

	public void UiNavigationShowTOOL_BUY_PAGE()
	{
		// Destroy is deferred to the end of the frame, so old pages are detached at once.
		for (int i = 0; i < transform.childCount; i++)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
		transform.DetachChildren();
		GameObject page = Instantiate(Resources.Load("PagePrefab/ToolBuyPageContainer")) as GameObject;
		page.transform.parent = transform;
		page.transform.localScale = Vector3.one;
		page.transform.localPosition = Vector3.zero;

		GameObject boxPanel = AddChild(page, "MyseriousBoxPanel");
		UILabel boxDesc = AddChild(boxPanel, "desc").AddComponent<UILabel>();
		MyseriousBox box = ServiceFactory.SharedFactory.GetToolService().GetActiveMyseriousBox();
		boxPanel.SetActive(box != null);
		if (box != null)
		{
			boxDesc.text = box.desc;
		}

		GameObject toolList = AddChild(page, "ToolList");
		toolList.AddComponent<UIGrid>();
		IList<MarketToolData> marketToolDatas = MarketToolDataProvider.GetAllMarketToolData();
		for (int i = 0; i < marketToolDatas.Count; i++)
		{
			AddToolRow(toolList, marketToolDatas[i]);
		}

		GameObject startButton = AddChild(page, "1-startButton");
		MyButton button = startButton.AddComponent<MyButton>();
		button.target = gameObject;
		button.onClickName = "StartClassicGame";
	}

	public void UiNavigationHideTOOL_BUY_PAGE()
	{
		Destroy(transform.GetChild(0).gameObject);
	}

	public void StartClassicGame()
	{
		GameStarter.SharedGameStarter.StartGame(GameModeService.NORMAL_MODE);
	}

	/// <summary>
	/// A row: 0 icon, 1 count (with the UITotalTool label), 2 buy button (with the price label),
	/// 3 name, 4 description. The mystery box has no count.
	/// </summary>
	private void AddToolRow(GameObject toolList, MarketToolData data)
	{
		GameObject row = AddChild(toolList, data.id);
		AddChild(row, "icon").AddComponent<UISprite>().spriteName = data.icon;
		GameObject count = AddChild(row, "count");
		GameObject countLabel = AddChild(count, "label");
		countLabel.AddComponent<UILabel>();
		countLabel.AddComponent<UITotalTool>();
		count.SetActive(data.id != "t000");
		GameObject buyButton = AddChild(row, "buy");
		buyButton.AddComponent<UIButton>();
		buyButton.AddComponent<MarketToolBuy>();
		MyButton button = buyButton.AddComponent<MyButton>();
		button.target = buyButton;
		button.onClickName = "ToolBuy";
		AddChild(buyButton, "price").AddComponent<UILabel>().text = data.price;
		AddChild(row, "name").AddComponent<UILabel>().text = data.name;
		AddChild(row, "desc").AddComponent<UILabel>().text = data.desc;
	}

	private static GameObject AddChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localScale = Vector3.one;
		child.transform.localPosition = Vector3.zero;
		return child;
	}
}
