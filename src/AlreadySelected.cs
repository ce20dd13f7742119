/*
 * Sets up a player-selection panel with three layouts that hold zero, one or two selected-player
 * rows above a scrolling grid. Start records the grid panel's starting y and clip height as layout
 * 0, derives layouts 1 and 2 from them, and builds two hidden rows from the "UI/PlayerRow" prefab.
 * ChangeSelectList1 and ChangeSelectList2 show a row and fill it from the player JSON, and the
 * ChangeConstruction methods apply a layout. Start must run before any other method, because every
 * cached field is assigned there.
 */
using UnityEngine;
using LitJson;

public class AlreadySelected : MonoBehaviour
{
    #region Member Variables

    #region Constants
    /// <summary>
    /// Height of one selected-player row; it sets how far each layout shrinks the clip area.
    /// </summary>
    private const float ROW_HEIGHT = 80f;
    /// <summary>
    /// Extra gap added to the row height when the grid panel is moved down for each layout.
    /// </summary>
    private const float ROW_INTERVAL = 10f;
    private const float ORGINAL_POSITION = 100f;
    #endregion

    /// <summary>
    /// Scrolling panel holding the grid; Start reads its UIPanel and position, so it must be
    /// assigned in the inspector.
    /// </summary>
    public GameObject uiGradPanel;
    private UIPanel uiPanelScript;
    private JsonData players;

    /// <summary>
    /// Two rows built in Start from the same prefab; row 2 sits one row height below row 1.
    /// </summary>
    GameObject selectedPlayerRow1;
    GameObject selectedPlayerRow2;

   

    // offset value definition
    public float status0UIGradPanelY;
    /// <summary>
    /// These six public offsets are overwritten in Start, so values set in the inspector do not
    /// survive.
    /// </summary>
    public float status0UIPanelScriptW;

    public float status1UIGradPanelY;
    public float status1UIPanelScriptW;

    public float status2UIGradPanelY;
    public float status2UIPanelScriptW;

    #endregion
    // Use this for initialization
    void Start()
    {
        Debug.Log("这个脚本挂了吗？？????????????????????????????????????????????????????????=" + gameObject.name);
        uiPanelScript = uiGradPanel.GetComponent<UIPanel>();

        //init offset
        status0UIGradPanelY = uiGradPanel.transform.localPosition.y;
        // clipRange.w is the clip height; layout 0 keeps the panel exactly as it was first placed.
        status0UIPanelScriptW = uiPanelScript.clipRange.w;
        // Each later layout moves the grid down by 90 and cuts the clip height by 80. Example: y 0
        // and height 500 give layout 1 at y -90, height 420, and layout 2 at y -180, height 340.
        status1UIGradPanelY = status0UIGradPanelY - ROW_HEIGHT - ROW_INTERVAL;
        status1UIPanelScriptW = status0UIPanelScriptW - ROW_HEIGHT;
        status2UIGradPanelY = status1UIGradPanelY - ROW_HEIGHT - ROW_INTERVAL;
        status2UIPanelScriptW = status1UIPanelScriptW - ROW_HEIGHT;

        //get players
        players = PlayerDataProvider.getPlayers();

        selectedPlayerRow1 = (GameObject)Instantiate(Resources.Load("UI/PlayerRow"));
        selectedPlayerRow2 = (GameObject)Instantiate(Resources.Load("UI/PlayerRow"));

        // The Buy and Select buttons are hidden so these rows only display a selection.
        GameObject g2 = selectedPlayerRow1.transform.FindChild("Buy").gameObject;
        GameObject g1 = selectedPlayerRow1.transform.FindChild("Select").gameObject;
        g1.SetActive(false);
        g2.SetActive(false);

        g2 = selectedPlayerRow2.transform.FindChild("Buy").gameObject;
        g1 = selectedPlayerRow2.transform.FindChild("Select").gameObject;
        g1.SetActive(false);
        g2.SetActive(false);

        // Parenting before setting scale and position makes both values local to this object.
        selectedPlayerRow1.transform.parent = this.transform;
        selectedPlayerRow1.transform.localScale = new Vector3(1, 1, 1);
        selectedPlayerRow1.transform.localPosition = new Vector3(0f, 0f, 0f);

        selectedPlayerRow2.transform.parent = this.transform;
        selectedPlayerRow2.transform.localScale = new Vector3(1, 1, 1);
        // Row 2 is placed one ROW_HEIGHT below row 1.
        selectedPlayerRow2.transform.localPosition = new Vector3(0f, -80f, 0f);
        // Both rows stay hidden until a ChangeSelectList call shows them.
        selectedPlayerRow2.SetActive(false);
        selectedPlayerRow1.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows row 1 and fills its name, icon and description from players[idx]; idx must be a valid
    /// index into the JSON array.
    /// </summary>
    public void ChangeSelectList1(int idx)
    {
        selectedPlayerRow1.SetActive(true);
        GameObject g1 = selectedPlayerRow1.transform.FindChild("PlayersName").gameObject;
        UILabel label1 = g1.GetComponent<UILabel>();
        // The keys "name", "image" and "desc" must exist in each player entry.
        label1.text = players[idx]["name"].ToString();

        GameObject g2 = selectedPlayerRow1.transform.FindChild("PlayersIcon").gameObject;
        UISprite sprite = g2.GetComponent<UISprite>();
        sprite.spriteName = players[idx]["image"].ToString();

        Debug.Log("sprite.spriteName" + sprite.spriteName);

        GameObject g3 = selectedPlayerRow1.transform.FindChild("PlayersDesc").gameObject;
        UILabel label2 = g3.GetComponent<UILabel>();
        label2.text = players[idx]["desc"].ToString();
    }

    /// <summary>
    /// Same as ChangeSelectList1 but fills row 2.
    /// </summary>
    public void ChangeSelectList2(int idx)
    {
        selectedPlayerRow2.SetActive(true);
        GameObject g1 = selectedPlayerRow2.transform.FindChild("PlayersName").gameObject;
        UILabel label1 = g1.GetComponent<UILabel>();
        label1.text = players[idx]["name"].ToString();

        GameObject g2 = selectedPlayerRow2.transform.FindChild("PlayersIcon").gameObject;
        UISprite sprite = g2.GetComponent<UISprite>();
        sprite.spriteName = players[idx]["image"].ToString();

        Debug.Log("sprite.spriteName" + sprite.spriteName);

        GameObject g3 = selectedPlayerRow2.transform.FindChild("PlayersDesc").gameObject;
        UILabel label2 = g3.GetComponent<UILabel>();
        label2.text = players[idx]["desc"].ToString();
    }

    /// <summary>
    /// Layout 0: restores the original clip height and panel y, centres the clip at y 0 and hides
    /// both rows.
    /// </summary>
    public void ChangeConstruction0()
    {
        uiPanelScript.clipRange = new Vector4(uiPanelScript.clipRange.x, 0,
            uiPanelScript.clipRange.z, status0UIPanelScriptW);

        uiGradPanel.transform.localPosition = new Vector3(uiGradPanel.transform.localPosition.x, status0UIGradPanelY,
            uiGradPanel.transform.localPosition.z);
        selectedPlayerRow2.SetActive(false);
        selectedPlayerRow1.SetActive(false);
        UIGrid uiGrid = uiGradPanel.transform.GetChild(0).GetComponent<UIGrid>();
        // Setting repositionNow makes the grid under the panel lay out its children again after
        // the move.
        uiGrid.repositionNow = true;

    }

    /// <summary>
    /// Layout 1: clip centre y 40 and the layout-1 height and y; only row 2 is hidden, so row 1
    /// keeps whatever state it had.
    /// </summary>
    public void ChangeConstruction1()
    {
        uiPanelScript.clipRange = new Vector4(uiPanelScript.clipRange.x, 40,
            uiPanelScript.clipRange.z, status1UIPanelScriptW);
       
        Debug.Log("uigrad=" + uiGradPanel.transform.localPosition);
        uiGradPanel.transform.localPosition = new Vector3(uiGradPanel.transform.localPosition.x, status1UIGradPanelY,
            uiGradPanel.transform.localPosition.z);
           Debug.Log("uigrad=" + uiGradPanel.transform.localPosition);
        selectedPlayerRow2.SetActive(false);
        
        UIGrid uiGrid = uiGradPanel.transform.GetChild(0).GetComponent<UIGrid>();
        uiGrid.repositionNow = true;

         Debug.Log("uigrad=" + uiGradPanel.transform.localPosition);
    }
    /// <summary>
    /// Layout 2: clip centre y ROW_HEIGHT and the smallest height; neither row is hidden here.
    /// </summary>
    public void ChangeConstruction2()
    {
        uiPanelScript.clipRange = new Vector4(uiPanelScript.clipRange.x, ROW_HEIGHT,
            uiPanelScript.clipRange.z, status2UIPanelScriptW);

        uiGradPanel.transform.localPosition = new Vector3(uiGradPanel.transform.localPosition.x, status2UIGradPanelY,
            uiGradPanel.transform.localPosition.z);
        UIGrid uiGrid = uiGradPanel.transform.GetChild(0).GetComponent<UIGrid>();
        uiGrid.repositionNow = true;
    }



}
