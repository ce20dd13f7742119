/*
 * Keeps one lazily built instance of each game service behind a single shared factory, so callers
 * that go through SharedFactory all reach the same service objects. Most getters only build when
 * their field is null. The sign-in getter loads prize data before storing its service, and the
 * time getter registers its stamina countdown and daily counters when it is first built, so those
 * records exist before any caller reads them. The task, reward and user-info getters keep no field
 * and forward to the static shared properties of those classes.
 */
using UnityEngine;

/// <summary>
/// Hands out the services. Each is made on its first request and the same instance is handed out
/// from then on; the task and reward services are the MonoBehaviour singletons themselves.
/// </summary>
public class ServiceFactory
{
	/// <summary>
	/// Null until SharedFactory is first read. The class declares no constructor, so its implicit
	/// public one still lets other code build separate factories whose caches are not shared with
	/// this one.
	/// </summary>
	private static ServiceFactory _sharedFactory;

	public static ServiceFactory SharedFactory
	{
		get
		{
			if (_sharedFactory == null) {
				_sharedFactory = new ServiceFactory ();
			}
			return _sharedFactory;
		}
	}

	/// <summary>
	/// Each field is null until its getter first runs and is never cleared afterwards, so a service
	/// built here lives as long as the factory that holds it.
	/// </summary>
	private ICardService cardService;
	private IToolService toolService;
	private ILineUpService lineUpService;
	private IEventLocalService eventLocalService;
	private IPetService petService;
	private IBadgeService badgeService;
	private IGameModeService gameModeService;
	private ITailService tailService;
	private IUserService userService;
	private IMailService mailService;
	private IEventService eventService;
	private IChallangeBallService challangeBallService;
	private IEventMarketService eventMarketService;
	private ISignInService signInService;
	private ITimeService timeService;
	private IGuideService guideService;
	private IGameDataService gameDataService;
	private ISkillService skillService;
	private DownLoadServer downLoadServer;

	public ICardService GetCardService ()
	{
		if (cardService == null) {
			cardService = new CardService ();
		}
		return cardService;
	}

	public IToolService GetToolService ()
	{
		if (toolService == null) {
			toolService = new ToolService ();
		}
		return toolService;
	}

	public ILineUpService GetLineUpService ()
	{
		if (lineUpService == null) {
			lineUpService = new LineUpService ();
		}
		return lineUpService;
	}

	public IEventLocalService GetEventLocalService ()
	{
		if (eventLocalService == null) {
			eventLocalService = new EventLocalService ();
		}
		return eventLocalService;
	}

	public IPetService GetPetDataService ()
	{
		if (petService == null) {
			petService = new PetService ();
		}
		return petService;
	}

	public IBadgeService GetBadgeService ()
	{
		if (badgeService == null) {
			badgeService = new BadgeService ();
		}
		return badgeService;
	}

	public IGameModeService GetGameModeService ()
	{
		if (gameModeService == null) {
			gameModeService = new GameModeService ();
		}
		return gameModeService;
	}

	public ITailService GetTailService ()
	{
		if (tailService == null) {
			tailService = new TailService ();
		}
		return tailService;
	}

	public IUserService GetUserService ()
	{
		if (userService == null) {
			userService = new UserService ();
		}
		return userService;
	}

	public IMailService GetMailService ()
	{
		if (mailService == null) {
			mailService = new MailService ();
		}
		return mailService;
	}

	public IEventService GetEventService ()
	{
		if (eventService == null) {
			eventService = new EventService ();
		}
		return eventService;
	}

	public IChallangeBallService GetChallangeBallService ()
	{
		if (challangeBallService == null) {
			challangeBallService = new ChallangeBallService ();
		}
		return challangeBallService;
	}

	public IEventMarketService GetEventMarketService ()
	{
		if (eventMarketService == null) {
			eventMarketService = new EventMarketService ();
		}
		return eventMarketService;
	}

	public ISignInService GetSignInService ()
	{
		if (signInService == null) {
			// The prizes are loaded on a local before the field is set, so no caller can get a
			// sign-in service without them; if loading throws, the field stays null and the next
			// call tries again.
			SignInService service = new SignInService ();
			service.LoadSignInPrize ();
			signInService = service;
		}
		return signInService;
	}

	public ITaskService GetTaskService ()
	{
		// No field caches this; each call returns whatever TaskService.SharedTaskService returns
		// at that moment.
		return TaskService.SharedTaskService;
	}

	public IRewardService GetRewardService ()
	{
		return RewardService.SharedRewardService;
	}

	public IUserInfoService GetUserInfoService ()
	{
		return UserInfoService.SharedUserInfoService;
	}

	/// <summary>
	/// The time records the game reads: stamina refill, once-a-day sign-in, event push and free coin
	/// card, and the paid pet draws of each day.
	/// </summary>
	public ITimeService GetTimeService ()
	{
		if (timeService == null) {
			timeService = new TimeService ();
			// Registration happens once, inside the null check, so each key and its limit are set
			// only when the service is first created.
			timeService.RegisterCountDown (UserInfoService.CD_STRENGTH_KEY, UserInfoService.STRENGTH_COOL_DOWN);
			timeService.RegisterDailyAmount (SignInService.SIGN_IN_IS_COMPLETE_KEY, 1);
			timeService.RegisterDailyAmount (EventService.DAILY_PUSH_KEY, 1);
			timeService.RegisterDailyAmount (MarketCardController.FREE_COIN_CARD_DAILY_SEND_KEY, 1);
			// Both paid pet draw counters use the same daily count and refresh hour from
			// UserInfoService, unlike the daily amounts above, which take no hour argument.
			timeService.RegisterDailyAmountOffSet (UserInfoService.COST_COIN_PET_COUNT_KEY, UserInfoService.COST_PET_DAILY_COUNT, UserInfoService.COST_PET_REFRESH_HOUR);
			timeService.RegisterDailyAmountOffSet (UserInfoService.COST_DIAMOND_PET_COUNT_KEY, UserInfoService.COST_PET_DAILY_COUNT, UserInfoService.COST_PET_REFRESH_HOUR);
		}
		return timeService;
	}

	public IGuideService GetGuideService ()
	{
		if (guideService == null) {
			guideService = new GuideService ();
		}
		return guideService;
	}

	public IGameDataService GetGameDataService ()
	{
		if (gameDataService == null) {
			gameDataService = new GameDataService ();
		}
		return gameDataService;
	}

	public ISkillService GetSkillService ()
	{
		if (skillService == null) {
			skillService = new SkillService ();
		}
		return skillService;
	}

	public DownLoadServer GetDownLoadServer ()
	{
		if (downLoadServer == null) {
			downLoadServer = new DownLoadServer ();
		}
		return downLoadServer;
	}

	/// <summary>
	/// The analytics SDK lives in the Android build only.
	/// </summary>
	public bool GetIsCanTalkingData ()
	{
		// True only when the running platform is the Android player; the editor and every other
		// platform report a different RuntimePlatform value, so this is false there.
		return Application.platform == RuntimePlatform.Android;
	}
}
