/*
 * Drives one row of a tool-upgrade list, where the GameObject's name is a numeric id that picks an
 * entry from the tool service's list. ToolSelfRenewal reads the tool's current level and fills the
 * row's labels, cost sprite and segmented progress bar, or hides the purchase widgets at the top
 * level. UpdateButtonClick charges coins or diamonds for the next level, upgrades the tool,
 * redraws the row and plays a timed particle effect. Awake must run first, because both methods
 * use the cached tool list and progress-bar child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ToolSelfUpdate : MonoBehaviour {

	IList<ToolInGame> allTools;
	bool isMax;
	/// <summary>
	/// X offset of the first bar segment; each later segment sits barSInterval further right.
	/// </summary>
	int barStartPostitionX=20;
	float barSInterval=22.5f;
	/// <summary>
	/// Segment number (1-based) that gets the mirrored end-cap prefab.
	/// </summary>
	int toolTopLevel=6;

	GameObject progressBar;

	// Use this for initialization
	void Awake () {
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_TOOL_SELF_RENEWAL);

	
		allTools = ServiceFactory.SharedFactory.GetToolService().GetAllToolsData();
		// Child 7 holds the segments that are rebuilt on each refresh.
		progressBar = transform.GetChild (7).gameObject;
	}
	
	void Start () {
	
	}
	void Update () {
	
	}
	public void ToolSelfRenewal(){
		Debug.Log ("refresh");

		// Skips the unrenamed template row; any other non-numeric name still makes int.Parse
		// throw.
		if (name == "ToolUpgradeRow") {
			Debug.LogWarning ("Error!!!!!this need Name");
			return;
		}
		int id = int.Parse (name);//得到名字

		// Row ids are not in list order: id 1 reads entry 3, id 4 reads entry 1 and id 5 reads
		// entry 6. Any id not listed falls back to entry 0. UpdateButtonClick repeats the same
		// map.
		int index = 0;
		if (id == 0) {
			index = 0;
		} else if (id == 1) {
			index = 3;
		} else if (id == 2) {
			index = 2;
		} else if (id == 3) {
			index = 4;
		} else if (id == 4) {
			index = 1;
		} else if (id == 5) {
			index = 6;
		}

		ToolInGame toolInfo = allTools [index];
		int level = ServiceFactory.SharedFactory.GetToolService ().GetToolLevel (toolInfo.toolType);
		
		UILabel labelLevel=this.gameObject.transform.GetChild (1).GetComponent<UILabel> ();
		// Levels are stored 0-based but shown 1-based, so level 0 displays as LV.1.
		labelLevel.text = "LV."+(level+1).ToString();


		// Example: with 6 data entries, levels 0–3 still show a next upgrade, while level 4 and
		// above count as maxed.
		if(level<toolInfo.toolData.Count-2){
			isMax = false;
		}else{
			isMax = true;
		}


		string nameText=toolInfo.name;
		UILabel n=this.gameObject.transform.GetChild (2).GetComponent<UILabel> ();
		n.text = nameText;

		string discText=toolInfo.disc;
		UILabel end=this.gameObject.transform.GetChild (12).GetComponent<UILabel> ();
		end.text = discText;

		float valueT=toolInfo.toolData [level].value;
		UILabel added = this.gameObject.transform.GetChild (3).GetComponent<UILabel> ();
		added.text =valueT.ToString();


	
		// Destroy takes effect at frame end, so childCount stays fixed and indexing by i reaches
		// every old segment.
		if (progressBar.transform.childCount > 0) {
			for(int i=0;i<progressBar.transform.childCount;i++){
				GameObject.Destroy(progressBar.transform.GetChild(i).gameObject);
			}
		}
		if (level >= 0) {
			// Draws level+1 segments, e.g. level 2 gives three at x = 20, 42.5 and 65.
			for(int i=0;i<level+1;i++){
				GameObject g;
				if(i==0||i==toolTopLevel-1)
					g = Instantiate(Resources.Load("UI/UIPrefab/ToolProgressBarStart")) as GameObject;
				else
					g = Instantiate(Resources.Load("UI/UIPrefab/ToolProgressBar")) as GameObject;
				g.transform.parent = progressBar.transform;
				g.transform.localScale = Vector3.one;
				if(i==toolTopLevel-1){
					// Flipping x mirrors the start-cap prefab so it closes the bar's right end.
					g.transform.localScale = new Vector3(-1,1,1);
				}
				g.transform.localPosition = new Vector3(barStartPostitionX+barSInterval*i,0,transform.localPosition.z);
			}
		}


		// When not maxed, the next level's value, price and currency sprite come from
		// toolData[level+1]. costType 0 picks the first sprite and any other value picks the
		// second.
		if (isMax == false) {
			float valueT2=toolInfo.toolData [level+1].value;
			UILabel nextaddnumber = this.gameObject.transform.GetChild (4).GetComponent<UILabel> ();
			nextaddnumber.text = valueT2.ToString ();
			
			int number = toolInfo.toolData [level + 1].price;
			UILabel i = this.gameObject.transform.GetChild (5).GetComponent<UILabel> ();
			i.text = number.ToString ();
			
			int chote = toolInfo.toolData [level + 1].costType;
			string ss;
			if (chote == 0) {
				 ss = "jinbi";
			} else {
				 ss = "baoshi";
			}
			
			UISprite m = this.gameObject.transform.GetChild (6).GetComponent<UISprite> ();
			m.spriteName = ss;
		} else {
			// When maxed, hides the price, currency and other purchase widgets, shows child 11,
			// and moves the current value into child 4.
			this.gameObject.transform.GetChild (3).gameObject.SetActive(false);
			this.gameObject.transform.GetChild (5).gameObject.SetActive(false);
			this.gameObject.transform.GetChild (6).gameObject.SetActive(false);
			this.gameObject.transform.GetChild (8).gameObject.SetActive(false);
			this.gameObject.transform.GetChild (10).gameObject.SetActive(false);
			this.gameObject.transform.GetChild (11).gameObject.SetActive(true);
			float valueT3=toolInfo.toolData [level].value;
			UILabel addlastnumber=this.gameObject.transform.GetChild(4).GetComponent<UILabel>();
			addlastnumber.text=valueT3.ToString ();
		}
	}
	public void UpdateButtonClick(){
		int id = int.Parse (name);//得到名字
		
		int index = 0;
		if (id == 0) {
			index = 0;
		} else if (id == 1) {
			index = 3;
		} else if (id == 2) {
			index = 2;
		} else if (id == 3) {
			index = 4;
		} else if (id == 4) {
			index = 1;
		} else if (id == 5) {
			index = 6;
		}
		
		ToolInGame toolInfo = allTools [index];

		int level = ServiceFactory.SharedFactory.GetToolService().GetToolLevel(toolInfo.toolType);

		int costType = toolInfo.toolData[level + 1].costType;
		int price = toolInfo.toolData[level + 1].price;

		// costType 0 pays in coins; any other value pays in diamonds.
		if (costType == 0){
			int currentCoinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
			if(currentCoinCount >= price) {
				// Spends first, then upgrades, then redraws, so the row reads the new level from
				// the service; the notification refreshes balance displays.
				ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-price);
				ServiceFactory.SharedFactory.GetToolService().UpgradeLevel(toolInfo.toolType);
				ToolSelfRenewal();
				StartCoroutine(OpenTexiao());

				UIAudioController.sharedUIAudio().toolUpgradeAudio.Play();

				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
			} else {
				Debug.Log("钱都不求够");
				// Nothing is spent or upgraded; only a shortage notification is posted.
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
			}
		} else {//钻石
			int currentDiamondCount = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
			if(currentDiamondCount >= price) {
				ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-price);
				ServiceFactory.SharedFactory.GetToolService().UpgradeLevel(toolInfo.toolType);
				ToolSelfRenewal();
				StartCoroutine(OpenTexiao());

				UIAudioController.sharedUIAudio().toolUpgradeAudio.Play();
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
			} else {
				Debug.Log("钱都不求够");
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
			}
		}
	}
	
	/// <summary>
	/// Spawns the upgrade particle as a child of this row at a fixed local offset and removes it
	/// after one second.
	/// </summary>
	IEnumerator OpenTexiao(){
		GameObject obj=Instantiate(Resources.Load("particles/daojushengji"))as GameObject;
		obj.transform.parent=transform;
		obj.transform.localScale=Vector3.one;
		obj.transform.localPosition=new Vector3(-218.3826f,-1.139709f,0);
		yield return new WaitForSeconds(1);
		Destroy (obj);
		
	}
}
