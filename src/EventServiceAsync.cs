/*
 * Sends event requests over a socket and routes each binary reply to the callback of the matching
 * call. Each request method stores its callback in a field and passes a parameter object to
 * CallSocket. CallSocket puts a 4-byte big-endian service-call code in front of the serialized
 * parameter and hands the bytes, with OnResult as the reply delegate, to a new JFSocket. OnResult
 * reads that code back, deserializes the remaining bytes into the matching result type and invokes
 * the stored callback. There is one field per call kind, so a second request of the same kind on
 * one instance replaces the earlier callback.
 */
using UnityEngine;
using System;

public class EventServiceAsync {

	//For the callback

	OnGetRankResult getRankResultCallback;
	OnJoinEvent joinEventCallback;
	OnGetEventTopN getEventTopNCallback;
	OnGetAllEventInfo getAllEventInfoCallback;
	OnUpdateScore updateScoreCallback;
	OnGetActiveEventInfoList getActiveEventInfoListCallback;
	OnGetUserRank getUserRankCallback;
	OnGetServerTime getServerTimeCallback;

	public EventServiceAsync(){


	}

	/// <summary>
	/// Decodes one reply. The first 4 bytes hold the service-call code in big-endian order, and the
	/// rest is the serialized result, which goes to the callback stored for that code. Callback
	/// fields are never cleared, so a callback from an earlier completed call stays set.
	/// </summary>
	public void OnResult(byte[] result, int length){

		// A zero-length reply carries no code, so null goes to the first non-null callback in this
		// order: rank, join, top-N, all-event-info, update-score, active-list, user-rank,
		// server-time. If this instance had issued both a rank and a join request, only the rank
		// callback receives the null.
		if(length == 0){
			if(getRankResultCallback != null){
				getRankResultCallback(null);
			}else if(joinEventCallback != null){
				joinEventCallback(null);
			}else if(getEventTopNCallback != null){
				getEventTopNCallback(null);

			}else if(getAllEventInfoCallback != null){
				getAllEventInfoCallback(null);
			}else if(updateScoreCallback != null){
				updateScoreCallback(null);
			}else if(getActiveEventInfoListCallback != null){
				getActiveEventInfoListCallback(null);
			}else if(getUserRankCallback != null){
				getUserRankCallback(null);
			} else if(getServerTimeCallback != null){
				getServerTimeCallback(null);
			}

			return;
		}

		int offset = 0;
		byte[] serviceCallbyte = new byte[4];
		Array.Copy (result, offset, serviceCallbyte, 0, 4);
		
		offset += 4;
		
		// The code is sent big-endian, so on little-endian hosts the bytes are reversed before
		// BitConverter reads them; bytes 00 00 00 03 read as 3 on either kind of host.
		if (BitConverter.IsLittleEndian)
			Array.Reverse (serviceCallbyte);
		int serviceCallSerial =  BitConverter.ToInt32 (serviceCallbyte, 0);
		ServiceCallEnum serviceCallEnum = (ServiceCallEnum)serviceCallSerial;
		UnityEngine.Debug.Log("receive response for service call " + serviceCallEnum
		               + " total lengths " + length);
		// The payload is everything after the 4-byte header, so a 20-byte reply gives a 16-byte
		// payload.
		byte[] lastInput = new byte[length  - 4 ];
		Array.Copy (result, offset, lastInput, 0, length - 4 );
		
		// Each branch deserializes the payload into the type that belongs to its code and calls
		// that code's callback, which the matching request method must have set.
		if(serviceCallEnum.Equals(ServiceCallEnum.GET_RANK)){
			UnityEngine.Debug.Log("got get rank result " + lastInput.Length);
			NearByRank nearByRank =(NearByRank) Serializer.BytesToObject(lastInput, typeof(NearByRank));
			UnityEngine.Debug.Log("callback");
			getRankResultCallback(nearByRank);
		}else if(serviceCallEnum.Equals(ServiceCallEnum.JOIN_EVENT)){
			UnityEngine.Debug.Log("got join event result");
			JoinEventResult joinEventResult =(JoinEventResult) Serializer.BytesToObject(lastInput, typeof(JoinEventResult));
			joinEventCallback(joinEventResult);
			
		}else if(serviceCallEnum.Equals(ServiceCallEnum.GET_EVENT_TOPN)){
			UnityEngine.Debug.Log("got join GET_EVENT_TOPN result");
			GetEventTopNResult getEventTopNResult =(GetEventTopNResult) Serializer.BytesToObject(lastInput, typeof(GetEventTopNResult));
			getEventTopNCallback(getEventTopNResult);
			
		}else if(serviceCallEnum.Equals(ServiceCallEnum.GET_ALL_EVENT_INFO)){
			UnityEngine.Debug.Log("got join GET_ALL_EVENT_INFO result");
			EventInfo allEventInfo =(EventInfo) Serializer.BytesToObject(lastInput, typeof(EventInfo));
			getAllEventInfoCallback(allEventInfo);
			
		}else if(serviceCallEnum.Equals(ServiceCallEnum.UPDATE_SCORE)){
			UnityEngine.Debug.Log("got join UPDATE_SCORE result");
			UpdateScoreResult updateScoreResult =(UpdateScoreResult) Serializer.BytesToObject(lastInput, typeof(UpdateScoreResult));
			updateScoreCallback(updateScoreResult);
			
		}else if(serviceCallEnum.Equals(ServiceCallEnum.GET_ACTIVE_EVENT_INFO_LIST)){
			UnityEngine.Debug.Log("got join GET_ACTIVE_EVENT_INFO_LIST result");
			GetActiveEventInfoListResult getActiveEventInfoListResult =(GetActiveEventInfoListResult) Serializer.BytesToObject(lastInput, typeof(GetActiveEventInfoListResult));
			getActiveEventInfoListCallback(getActiveEventInfoListResult);
			
		}else if(serviceCallEnum.Equals(ServiceCallEnum.GET_USER_RANK)){
			UnityEngine.Debug.Log("got join GET_USER_RANK result");
			GetUserRankResult getUserRankResult =(GetUserRankResult) Serializer.BytesToObject(lastInput, typeof(GetUserRankResult));
			getUserRankCallback(getUserRankResult);
			
		}else if(serviceCallEnum.Equals(ServiceCallEnum.GET_SERVER_TIME)){
			UnityEngine.Debug.Log("got join GET_SERVER_TIME result");
			GetServerTimeResult nowTime =(GetServerTimeResult) Serializer.BytesToObject(lastInput, typeof(GetServerTimeResult));
			getServerTimeCallback(nowTime);
			
		}else{
			// An unrecognized code is logged as an error and reported as null through the rank
			// callback, whatever call was pending.
			UnityEngine.Debug.LogError("unknown service call resposne " + serviceCallEnum);
			getRankResultCallback(null);
		}
	}


	/// <summary>
	/// Builds the wire message: the enum value as a 4-byte int, then the Serializer.ObjectToBytes
	/// output for param, joined by Serializer.CombineBecomeOne. The JFSocket instance is not kept;
	/// OnResult is handed to it as the reply delegate and decodes the same header layout.
	/// </summary>
	private void CallSocket(object param, ServiceCallEnum serviceCallEnum){

		byte[] serviceCallType = BitConverter.GetBytes ((int)serviceCallEnum);
		// Reversed on little-endian hosts so the code always leaves in big-endian order, the order
		// OnResult reads.
		if (BitConverter.IsLittleEndian)
			Array.Reverse (serviceCallType);
		byte[] msgbyte = Serializer.ObjectToBytes (param);
		byte[] reqPost = Serializer.CombineBecomeOne (serviceCallType, msgbyte);
		JFSocket jfsocket = new JFSocket (reqPost,
		                             new OnResultDelegate (OnResult));
	}

	/// <summary>
	/// Each request method stores its callback before calling CallSocket, so the field is already
	/// set when OnResult looks it up; GET_RANK replies go to this callback.
	/// </summary>
	public void getRank(int userId, int eventId, OnGetRankResult callback){
		this.getRankResultCallback = callback;
		GetRankParam param = new GetRankParam ();
		param.userId = userId;
		param.eventId = eventId;
		CallSocket (param, ServiceCallEnum.GET_RANK);

	}
	/// <summary>
	/// Same pattern for JOIN_EVENT; the reply is deserialized as a JoinEventResult.
	/// </summary>
	public void joinEvent(int userId, int eventId, OnJoinEvent callback){
		this.joinEventCallback = callback;
		JoinEventParam param = new JoinEventParam();
		param.userId = userId;
		param.eventId = eventId;
		CallSocket (param, ServiceCallEnum.JOIN_EVENT);

	}
	/// <summary>
	/// topN goes out exactly as passed; the reply holds a rankList of EventRank entries.
	/// </summary>
	public void getEventTopN(int userId, int eventId, int topN, OnGetEventTopN callback){
		this.getEventTopNCallback = callback;
		GetEventTopNParam param = new GetEventTopNParam ();
		param.userId = userId;
		param.eventId = eventId;
		param.topN = topN;
		CallSocket (param, ServiceCallEnum.GET_EVENT_TOPN);
	}
	public void getAllEventInfo(int eventId, OnGetAllEventInfo callback){
		this.getAllEventInfoCallback = callback;
		GetAllEventInfoParam param = new GetAllEventInfoParam ();
		param.eventId = eventId;
		CallSocket (param, ServiceCallEnum.GET_ALL_EVENT_INFO);
	}
	/// <summary>
	/// The caller builds the whole UpdateScoreParam, and it is serialized as given.
	/// </summary>
	public void updateScore(UpdateScoreParam param, OnUpdateScore callback){
		this.updateScoreCallback = callback;
		CallSocket (param, ServiceCallEnum.UPDATE_SCORE);
	}
	/// <summary>
	/// Takes no arguments; the parameter object goes out with its field left at the default value.
	/// </summary>
	public void getActiveEventInfoList(OnGetActiveEventInfoList callback){

		this.getActiveEventInfoListCallback = callback;
		GetActiveEventInfoListParam param = new GetActiveEventInfoListParam();
		CallSocket(param, ServiceCallEnum.GET_ACTIVE_EVENT_INFO_LIST);
		
	}
	public void getUserRank(int userId, int eventId, OnGetUserRank callback){
		this.getUserRankCallback = callback;
		GetUserRankParam param = new GetUserRankParam ();
		param.userId = userId;
		param.eventId = eventId;
		CallSocket (param, ServiceCallEnum.GET_USER_RANK);

	}
	/// <summary>
	/// The reply carries the server's DateTime inside a GetServerTimeResult.
	/// </summary>
	public void getServerTime( OnGetServerTime callback){
		this.getServerTimeCallback = callback;
		GetServerTimeParam param = new GetServerTimeParam ();

		CallSocket (param, ServiceCallEnum.GET_SERVER_TIME);
	}




}
