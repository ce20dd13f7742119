/*
 * Starts a game run from the UI and can also switch back to the UI scene. StartGame freezes
 * buttons and caches the UIPreLoader object. When the mode is NORMAL_MODE and the guide index is
 * -1, it spends one strength, resets that countdown and runs a 0.6 second effect coroutine before
 * continuing. Otherwise it continues at once. StartGameAfterTexiao shows the preloader, unfreezes
 * buttons, sets the mode, updates tasks and loads the level asynchronously.
 */
using UnityEngine;
using System.Collections;

public class GameStarter : MonoBehaviour {
	GameObject preloader;


	#region --- singleton ---
	private static GameStarter _sharedInstance = null;
	public  static GameStarter SharedGameStarter {
		get {
			if (!_sharedInstance) {
				GameObject default_GameStarter = new GameObject("Default GameStarter");
				DontDestroyOnLoad(default_GameStarter);
				_sharedInstance = default_GameStarter.AddComponent<GameStarter>();
			}
			return _sharedInstance;
		}
	}
	#endregion


	// Use this for initialization
	void Start () {
	}

	public void StartGame(int gameMode) {
		// The freeze stays on until ReduceStaminaTexiao or StartGameAfterTexiao clears it.
		MyButton.isFreeze = true;

		// The cached preloader is read by both later steps, so StartGameAfterTexiao must only run
		// after this assignment.
		preloader = GameObject.Find("UIPreLoader").gameObject;
		//如果是末世模式，那么还需要先播放一个水滴消失的特效
		if (gameMode == GameModeService.NORMAL_MODE &&
			ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1) {


			ServiceFactory.SharedFactory.GetUserInfoService().AddStrengthCount(-1, true);
			ServiceFactory.SharedFactory.GetTimeService().ResetCountDown("CD_STRENGTH_KEY");
			StartCoroutine(ReduceStaminaTexiao(gameMode));
		} else {
			StartGameAfterTexiao(gameMode);
		}
	}

    private void StartGameAfterTexiao(int gameMode) {
        preloader.transform.GetChild(0).gameObject.SetActive(true);
        MyButton.isFreeze = false;
        ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(gameMode);
        ServiceFactory.SharedFactory.GetTaskService().ResetDisposableTasks();
        // The star-game KPI is counted for every guide index except 0; for example, -1 counts it
        // and 0 skips it.
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0) {
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_STAR_GAME_CLASSIC, 1);
            // Flush writes the KPI change to storage right away, before the scene load begins.
            PreviewLabs.PlayerPrefs.Flush();
            Debug.Log("Add Classic");
        }
        StartCoroutine(GotoLoadScene());
    }

	private IEnumerator ReduceStaminaTexiao(int gameMode) {
		//这里是水滴漂移的特效
		GameObject texiao = (GameObject)Object.Instantiate(Resources.Load("particles/shuidixiaoshi"));
		GameObject texiaoParent = GameObject.Find("TotalWater").transform.gameObject;
		texiao.transform.parent = texiaoParent.transform;
		texiao.transform.localScale = Vector3.one;
		// For example, a count of 3 gives x = -256.5 + 3 × 24 = -184.5. Counts of 5 or more use
		// -160.5, the same x as a count of 4.
		int waterCount = ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount();
		if (waterCount < 5) {
			texiao.transform.localPosition = new Vector3(-256.5f + waterCount * 24.0f, 517.4894f, -0.4999981f);
		} else {
			texiao.transform.localPosition = new Vector3(-160.5f, 517.4894f, -0.4999981f);	
		}

		// The notification runs after the deduction, so listeners see the reduced stamina count.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_STAMINA_COUNT);

		//这里是水滴点击的特效，添加到开始按钮下面
		GameObject shuidifankuitexiao = (GameObject) Object.Instantiate(Resources.Load("particles/shuidianniufankui"));
		GameObject shuidifankuitexiaoParent = GameObject.Find("1-startButton").transform.gameObject;
		shuidifankuitexiao.transform.parent = shuidifankuitexiaoParent.transform;
		shuidifankuitexiao.transform.localScale = Vector3.one;
		shuidifankuitexiao.transform.localPosition = Vector3.zero;

		// Buttons stay frozen while both effects play for 0.6 seconds.
		yield return new WaitForSeconds(0.6f);
		//这里播放特效的原因在于当实际剩余一个水滴的时候，玩家如果选择末世模式，那么会出现动画
		//点击到第4个水滴，而第5个水滴卡住的问题，所以临时解决方式就是在这里调用
		preloader.transform.GetChild(0).gameObject.SetActive(true);
		Object.Destroy(texiao);
		Object.Destroy(shuidifankuitexiao);
		MyButton.isFreeze = false;


		// The two effects are already destroyed at this point, so the next step only shows the
		// preloader and loads the scene.
		StartGameAfterTexiao(gameMode);
	}

	private IEnumerator GotoLoadScene() {
		yield return new WaitForSeconds(0.05f);
        Debug.Log("sceneRoadBlock_yu_0320   sceneRoadBlock_yu_0320");
        AsyncOperation async = Application.LoadLevelAsync("sceneRoadBlock_yu_0320");
		// Yielding the AsyncOperation resumes this coroutine only after the load finishes, and no
		// code follows it.
		yield return async;
	}
	
	public void ReturnUI() {
        Debug.Log(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() + "ccccccccccccccccccccc");
        StartCoroutine(GotoLoadUI());
    }

    /// <summary>
    /// This method is public, so outside code can start this coroutine without going through
    /// ReturnUI.
    /// </summary>
    public IEnumerator GotoLoadUI() {
        yield return new WaitForSeconds(0.05f);
        AsyncOperation async = Application.LoadLevelAsync("UI_0320_Final");
        yield return async;
    }
} 
