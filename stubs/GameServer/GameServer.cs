// Stand-in for the game's event server: answers EventServiceAsync's calls (TCP, the project's Serializer) on port, and the event pictures over HTTP on port+1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Answers the client's event calls from two built-in events and in-memory entries. Start binds the
/// TCP call port and the HTTP picture port just above it; each accepted connection is then read on
/// a pool thread, answered under one shared lock, and closed after at most one reply. Join, Board
/// and IndexOf carry all ranking. A score update keeps only a higher score. A new joiner goes in
/// group count / GROUP_SIZE + 1, so the user who joins after 250 others gets 250 / 100 + 1 = 3.
/// Rank calls for a user not on the board, and calls on an unknown or ended event, get no reply.
/// Nothing is saved, so each new instance starts with empty boards unless AddSamplePlayers fills
/// them.
/// </summary>
public class GameServer
{
	/// <summary>One user in one event: the group given on joining and the best score sent.</summary>
	class Entry
	{
		public int userId, groupId, score, order;
		public float scoreMultiple;
		public int[] team = { -1, -1, -1, -1 };
		public Stats stats = new Stats();
	}

	public const int GROUP_SIZE = 100;
	static readonly Dictionary<ServiceCallEnum, Type> paramTypes = new Dictionary<ServiceCallEnum, Type> {
		{ ServiceCallEnum.GET_ALL_EVENT_INFO, typeof(GetAllEventInfoParam) },
		{ ServiceCallEnum.GET_EVENT_TOPN, typeof(GetEventTopNParam) },
		{ ServiceCallEnum.GET_RANK, typeof(GetRankParam) },
		{ ServiceCallEnum.GET_SERVER_TIME, typeof(GetServerTimeParam) },
		{ ServiceCallEnum.JOIN_EVENT, typeof(JoinEventParam) },
		{ ServiceCallEnum.UPDATE_SCORE, typeof(UpdateScoreParam) },
		{ ServiceCallEnum.GET_ACTIVE_EVENT_INFO_LIST, typeof(GetActiveEventInfoListParam) },
		{ ServiceCallEnum.GET_USER_RANK, typeof(GetUserRankParam) },
	};
	// A blank 1x1 PNG.
	static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

	public readonly List<EventInfo> events = new List<EventInfo>();
	readonly Dictionary<int, List<Entry>> entries = new Dictionary<int, List<Entry>>();
	readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
	readonly object gate = new object();
	int sequence;
	TcpListener tcp, http;

	public int Port { get; private set; }

	/// <summary>port 0 picks a free pair of loopback ports (port, port+1).</summary>
	public GameServer(int port)
	{
		Port = port;
		DateTime today = DateTime.Now.Date;
		// GAME_EVENT_END_SECONDS: the daily event ends that many seconds after the server starts.
		string endSeconds = Environment.GetEnvironmentVariable("GAME_EVENT_END_SECONDS");
		DateTime dailyEnd = endSeconds == null ? today.AddDays(30) : DateTime.Now.AddSeconds(int.Parse(endSeconds));
		events.Add(MakeEvent(1, "每日赛事", "每天都能参加的赛事", 0, "saishiliebiao5_kuanghuanpaidui", today.AddDays(-1), dailyEnd, 5, 0));
		events.Add(MakeEvent(2, "每周赛事", "一周内累计挑战次数", 1, "saishiliebiao5_zi", today.AddDays(-1), today.AddDays(7), 10, 2));
		foreach (EventInfo e in events)
		{
			entries[e.eventId] = new List<Entry>();
			files[e.eventBackGroundName + ".png"] = blankPng;
		}
		files["test.txt"] = Encoding.UTF8.GetBytes("test");
	}

	static EventInfo MakeEvent(int id, string name, string desc, int type, string picture, DateTime start, DateTime end, int limitCount, int limitType)
	{
		EventInfo e = new EventInfo();
		e.eventId = id; e.name = name; e.desc = desc; e.ruleDesc = desc;
		e.startDate = start; e.endDate = end; e.eventType = type;
		e.markType = TaskService.TARGET_TYPE_GAME_METERS;
		e.eventLandMarkPrize = new List<EventLandMarkPrize>();
		for (int i = 1; i <= 3; i++)
		{
			EventLandMarkPrize mark = new EventLandMarkPrize();
			mark.eventId = id; mark.markCount = 1000 * i;
			mark.markPrize = new List<EventPrize> { new EventPrize("t008", 100 * i) };
			e.eventLandMarkPrize.Add(mark);
		}
		e.eventFinalRankPrize = new List<EventFinalRankPrize> { RankPrize(id, 1, 10, 10, 1000), RankPrize(id, 11, 100, 3, 300) };
		e.eventBackGroundName = picture;
		e.limitCount = limitCount; e.limitType = limitType;
		e.dailyStartTimeHhour = 0; e.dailyStartTimeMinute = 0; e.dailyEndTimeHour = 23; e.dailyEndTimeMinute = 59;
		e.scoreMutipleCharacterId0 = 1; e.characterScoreMutiple0 = 1.5f;
		e.scoreMutipleCharacterId1 = e.scoreMutipleCharacterId2 = e.scoreMutipleCharacterId3 = e.scoreMutipleCharacterId4 = -1;
		e.lvMap = Environment.GetEnvironmentVariable("GAME_EVENT_LVMAP") ?? "0 0 g_start\n0 0 g_easy\n1 0 g_easy";
		return e;
	}

	static EventFinalRankPrize RankPrize(int id, int start, int end, int diamonds, int coins)
	{
		EventFinalRankPrize p = new EventFinalRankPrize();
		p.eventId = id; p.rankStart = start; p.rankEnd = end;
		p.rankPrize = new List<EventPrize> { new EventPrize("t009", diamonds), new EventPrize("t008", coins) };
		return p;
	}

	/// <summary>Adds count sample players (id i, name "A"+i, score and stats i) to an event.</summary>
	public void AddSamplePlayers(int eventId, int count)
	{
		lock (gate)
		{
			for (int i = 0; i < count; i++)
			{
				Entry e = Join(eventId, i);
				e.score = i;
				e.stats = new Stats { maxDist = i, maxScore = i, maxLevel = i, cardCount = i, maxStar = i };
			}
		}
	}

	public void Start()
	{
		for (int tries = 0; ; tries++)
		{
			tcp = new TcpListener(IPAddress.Loopback, Port);
			tcp.Start();
			int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
			try
			{
				http = new TcpListener(IPAddress.Loopback, port + 1);
				http.Start();
				Port = port;
				break;
			}
			catch (SocketException)
			{
				tcp.Stop();
				if (Port != 0 || tries > 20) throw;
			}
		}
		_ = Serve(tcp, Answer);
		_ = Serve(http, AnswerHttp);
	}

	public void Stop()
	{
		tcp.Stop();
		http.Stop();
	}

	static async System.Threading.Tasks.Task Serve(TcpListener listener, Action<NetworkStream> handle)
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = System.Threading.Tasks.Task.Run(() =>
			{
				using (client)
				{
					client.ReceiveTimeout = 5000;
					try
					{
						handle(client.GetStream());
						// The reply ends when the connection closes.
						client.Client.Shutdown(SocketShutdown.Send);
					}
					catch (Exception e) { Console.WriteLine("GameServer: " + e.Message); }
				}
			});
		}
	}

	/// <summary>Request: int32 BE call id + the call's param. Reply: the same id + the result, or nothing on failure.</summary>
	void Answer(NetworkStream stream)
	{
		byte[] head = new byte[4];
		stream.ReadExactly(head);
		ServiceCallEnum call = (ServiceCallEnum)((head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
		Type paramType;
		if (!paramTypes.TryGetValue(call, out paramType))
		{
			Console.WriteLine("GameServer: no such call " + call);
			return;
		}
		// Every param has a fixed size: that of its blank instance.
		byte[] body = new byte[Serializer.ObjectToBytes(Activator.CreateInstance(paramType)).Length];
		stream.ReadExactly(body);
		object result;
		lock (gate)
		{
			result = Handle(call, Serializer.BytesToObject(body, paramType));
		}
		Console.WriteLine("GameServer: " + call + (result == null ? " -> failure" : " -> ok"));
		if (result != null)
		{
			stream.Write(Serializer.CombineBecomeOne(head, Serializer.ObjectToBytes(result)));
		}
	}

	object Handle(ServiceCallEnum call, object param)
	{
		switch (call)
		{
			case ServiceCallEnum.GET_ALL_EVENT_INFO:
				return FindEvent(((GetAllEventInfoParam)param).eventId);
			case ServiceCallEnum.GET_ACTIVE_EVENT_INFO_LIST:
				DateTime now = DateTime.Now;
				return new GetActiveEventInfoListResult { eventList = events.Where(e => e.startDate <= now).ToList() }; // open and ended
			case ServiceCallEnum.GET_SERVER_TIME:
				return new GetServerTimeResult { nowTime = DateTime.Now };
			case ServiceCallEnum.JOIN_EVENT:
			{
				JoinEventParam p = (JoinEventParam)param;
				Entry entry = Join(p.eventId, p.userId);
				return entry == null ? null : new JoinEventResult { groupId = entry.groupId };
			}
			case ServiceCallEnum.UPDATE_SCORE:
			{
				UpdateScoreParam p = (UpdateScoreParam)param;
				Entry entry = Join(p.eventId, p.userId);
				if (entry == null) return null;
				if (p.score > entry.score)
				{
					entry.score = p.score;
					entry.order = ++sequence;
					entry.scoreMultiple = p.scoreMultiple;
					entry.team = new int[] { p.member1, p.member2, p.member3, p.member4 };
					entry.stats.maxScore = p.score;
				}
				return new UpdateScoreResult { userRank = Board(p.eventId).IndexOf(entry) + 1 };
			}
			case ServiceCallEnum.GET_USER_RANK:
			{
				GetUserRankParam p = (GetUserRankParam)param;
				int index = IndexOf(Board(p.eventId), p.userId);
				return index < 0 ? null : new GetUserRankResult { count = index + 1 };
			}
			case ServiceCallEnum.GET_EVENT_TOPN:
			{
				GetEventTopNParam p = (GetEventTopNParam)param;
				List<Entry> board = Board(p.eventId);
				if (IndexOf(board, p.userId) < 0) return null;
				return new GetEventTopNResult { rankList = board.Take(Math.Max(p.topN, 0)).Select(e => ToRank(p.eventId, e)).ToList() };
			}
			case ServiceCallEnum.GET_RANK:
			{
				GetRankParam p = (GetRankParam)param;
				List<Entry> board = Board(p.eventId);
				int index = IndexOf(board, p.userId);
				if (index < 0) return null;
				NearByRank near = new NearByRank();
				// Nearest first on both sides, 50 at most each.
				near.higherRanks = board.Take(index).Reverse().Take(50).Select(e => ToRank(p.eventId, e)).ToList();
				near.lowerRanks = board.Skip(index + 1).Take(50).Select(e => ToRank(p.eventId, e)).ToList();
				near.userSelf = ToRank(p.eventId, board[index]);
				return near;
			}
		}
		return null;
	}

	EventInfo FindEvent(int eventId)
	{
		return events.FirstOrDefault(e => e.eventId == eventId);
	}

	/// <summary>Joins a user once; groups fill up GROUP_SIZE users at a time, numbered from 1. Null for an unknown or closed event.</summary>
	Entry Join(int eventId, int userId)
	{
		EventInfo info = FindEvent(eventId);
		if (info == null || DateTime.Now > info.endDate) return null;
		List<Entry> list = entries[eventId];
		Entry entry = list.FirstOrDefault(e => e.userId == userId);
		if (entry == null)
		{
			entry = new Entry { userId = userId, groupId = list.Count / GROUP_SIZE + 1, order = ++sequence };
			list.Add(entry);
		}
		return entry;
	}

	/// <summary>The users of an event from the best score down; an equal score ranks by who reached it first. Empty for an unknown event.</summary>
	List<Entry> Board(int eventId)
	{
		List<Entry> list;
		return entries.TryGetValue(eventId, out list) ? list.OrderByDescending(e => e.score).ThenBy(e => e.order).ToList() : new List<Entry>();
	}

	static int IndexOf(List<Entry> board, int userId)
	{
		return board.FindIndex(e => e.userId == userId);
	}

	static EventRank ToRank(int eventId, Entry e)
	{
		EventRank rank = new EventRank();
		rank.eventId = eventId;
		rank.eventScore = e.score;
		rank.scoreMultiple = e.scoreMultiple;
		rank.user = new User { id = e.userId, name = "A" + e.userId, stats = e.stats };
		rank.team = e.team.Select(c => new TeamMember { characterId = c }).ToList<TeamMember>();
		return rank;
	}

	/// <summary>GET /name: the event pictures (blank PNGs) and test.txt; anything else is 404.</summary>
	void AnswerHttp(NetworkStream stream)
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string[] request = (reader.ReadLine() ?? "").Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		string name = request.Length > 1 ? Uri.UnescapeDataString(request[1].TrimStart('/')) : "";
		byte[] body = null;
		bool found = request[0] == "GET" && files.TryGetValue(name, out body);
		if (!found) body = Encoding.ASCII.GetBytes("not found");
		Console.WriteLine("GameServer: HTTP " + string.Join(" ", request) + (found ? " -> 200" : " -> 404"));
		string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: "
			+ (name.EndsWith(".png") ? "image/png" : "text/plain") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(body);
	}
}
