/*
 * Runs the in-game pause, resume, restart and exit flow by setting Time.timeScale and posting
 * notifications that show or hide the pause page and stop or restart the tool timer. Start must
 * run first: it caches the notification center and the preloader, blocks the pause button while a
 * guide index other than -1 is set, and adds the helper components that TogglePause looks up.
 * PauseGame sets isPaues at once, but ReturnGame clears it only after a two-second countdown
 * coroutine. Any toggle during that countdown therefore takes the resume branch again. Restart and
 * BackToMenu put timeScale back to 1 before they load.
 */
using UnityEngine;
using System.Collections;

public class UIPause : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it is null until Start has run.
	/// </summary>
	private NotificationCenter pauseCenter;

	/// <summary>
	/// True from PauseGame until WaitReturnGame finishes its delay, not merely until ReturnGame is
	/// called.
	/// </summary>
	public bool isPaues = false;
	
	public GameObject pauseWindow;

	private GameObject preloader;

	// Use this for initialization
	void Start ()
	{
		//game pause root center
		pauseCenter = NotificationCenter.DefaultCenter;

		//add observer
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GOTO_RESULT);

		//get window
		pauseWindow = gameObject;

		// Takes the first child three levels deep under PopUpUIRoot; if any object on that path is
		// missing, this throws.
		preloader =  GameObject.Find ("PopUpUIRoot").transform.GetChild(0).GetChild(0).GetChild(0).gameObject;

		pauseWindow.SetActive(true);
		
		//禁止引导期间暂停
		if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != -1) {
			// With the collider and the first two children turned off, the pause window cannot be
			// tapped while a guide runs.
			pauseWindow.GetComponent<BoxCollider>().enabled = false;
			
			pauseWindow.transform.GetChild(0).gameObject.SetActive(false);
			pauseWindow.transform.GetChild(1).gameObject.SetActive(false);
		}

		// TogglePause reads FindCompentInNowScence through GetComponent, so it must be added here
		// before any toggle.
		pauseWindow.AddComponent<Profiler>();
		pauseWindow.AddComponent<LevelIntegrityCheck>();
		pauseWindow.AddComponent<FindCompentInNowScence>();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

    void OnApplicationPause(bool pauseStatus)
    {
        // Auto-pauses only when the app is going to the background and no guide is running.
        if (pauseStatus && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1) {

            GameObject playingUIObj = GameObject.Find ("PlayingUI");
            // Skips the auto-pause when child 7 or child 8 under PlayingUI's first grandchild is
            // active.
            if (!playingUIObj.transform.GetChild(0).GetChild(0).GetChild(7).gameObject.activeSelf &&
                !playingUIObj.transform.GetChild(0).GetChild(0).GetChild(8).gameObject.activeSelf)
            {
                PauseGame ();
            }
        }
    }

    void TogglePause ()
	{		
		FindCompentInNowScence compentFinder = GetComponent<FindCompentInNowScence> ();
		compentFinder.GetComponentPathInSence<MeshCollider> ();
		compentFinder.GetComponentPathInSence<Animation> ();

		//pause
		if (!isPaues) {
			//command cheats
			if (GeneralControler.cheatsList != null) {
				// The cheats list is cleared only on the pause branch.
				GeneralControler.cheatsList.Clear ();
			}

			PauseGame ();
		}
		//restore
		else if (isPaues) {
			ReturnGame ();
		}
	}

	//暂停游戏
	private void PauseGame ()
	{
		//禁止牛死亡时暂停游戏
		if (Player.sharedPlayer ().inDieAnimation) {
			// Returns before timeScale or isPaues change, so a pause during the die animation has
			// no effect and the flag stays false.
			return;
		}

		Time.timeScale = 0;
		isPaues = true;
		
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_PAUSE);			
		pauseCenter.PostNotification (this, NotificationConstant.INGAME_PAUSE_GAME, null);
		pauseCenter.PostNotification (this, NotificationConstant.INGAME_PAUSE_PAGE_SHOW);
	}

	//恢复游戏
	private void ReturnGame ()
	{
		pauseCenter.PostNotification (this, NotificationConstant.INGAME_PAUSE_PAGE_HIDE);

		// This must happen before StartCoroutine because WaitForSeconds counts scaled time and
		// would never finish at timeScale 0.
		Time.timeScale = 1;
		
		GameObject prefab = ObjectPool.DefaultObjectPool.GetObjectFromPool ("particles/daojishi", null, null);
		GameObject playingUIObj = GameObject.Find ("PlayingUI");
		
		// The pooled countdown effect goes under PlayingUI's first grandchild, and its local
		// transform is reset so that leftover state from the pool does not carry over.
		prefab.transform.parent = playingUIObj.transform.GetChild (0).GetChild (0);
		prefab.transform.localScale = Vector3.one;
		prefab.transform.localPosition = new Vector3 (0,0,0);
		prefab.transform.localRotation = Quaternion.identity;

		// For the next two seconds time is running, but isPaues is still true and
		// INGAME_RETURN_GAME has not been posted yet.
		StartCoroutine(WaitReturnGame(prefab));
	}

	private void Restart ()
	{		
		pauseCenter.PostNotification (this, NotificationConstant.INGAME_PAUSE_PAGE_HIDE);

		preloader.SetActive (true);

		// As in BackToMenu: the pause left timeScale at 0, and the next load waits on scaled time.
		Time.timeScale = 1;
		
		// Restarts with the current game mode, so the same mode is replayed.
		int gameMode = ServiceFactory.SharedFactory.GetGameModeService ().GetCurrentGameMode ();
		GameStarter.SharedGameStarter.StartGame (gameMode);
	}

	//exit
	private void BackToMenu ()
	{
		pauseCenter.PostNotification (this, NotificationConstant.INGAME_PAUSE_PAGE_HIDE);
		// Unlike Restart, this also hides the challenge page.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CHALLENGE_PAGE_HIDE);

		preloader.SetActive (true);

		Time.timeScale = 1;
		
		GotoLoadUI();
	}

	private void GotoLoadUI ()
	{		
		GameStarter.SharedGameStarter.ReturnUI();
	}
	
	//免费复活
	private void Rebirth(){		
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_PAGE_HIDE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
		// The player is started invincible with an argument of 3 straight after the resume
		// notification.
		Player.sharedPlayer().InvincibleStart(3);
	}
	
	//不复活，结算
	private void GotoResult(){
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_PAGE_HIDE);
		// Only the rebirth page is hidden here; ActualDie does the rest.
		Player.sharedPlayer().ActualDie();
	}

	private IEnumerator WaitReturnGame (GameObject ob)
	{
		//暂停2f
		yield return new WaitForSeconds (2f);

		isPaues = false;

		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_TOOL_TIMER_PLAY);
		pauseCenter.PostNotification (this, NotificationConstant.INGAME_RETURN_GAME, null);
		// The countdown effect goes back to the pool after a further 1-second delay.
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay (ob, 1f);
	}
}
