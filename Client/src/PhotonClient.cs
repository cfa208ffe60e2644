/*
 * Single client connection to the Photon server that sends all requests through one queue, with
 * one request in flight at a time. Callers enqueue with SendRequest. DispatchRequests is pumped
 * each frame: it handles incoming replies and events, then sends the head of the queue with the
 * session GUID and positional parameters if the client is connected and nothing is Pending, then
 * flushes the peer. OnOperationResponse matches each reply to currentUserRequest, runs its
 * callback, stores entity lists in IUMobileApp and queues follow-up refreshes, and OnEvent applies
 * server pushes. Each disconnect reconnects and queues a fresh Login, whose reply sets
 * SessionGuid.
 */
using Entities;
using ExitGames.Client.Photon;
using SharedLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class PhotonClient : IPhotonPeerListener {
	/// <summary>
	/// Invoked with the server's message when a reply's result flag is false, or with
	/// "Common.ServerError" when the return code is negative.
	/// </summary>
	public System.Action<string> OnRequestError;

	#region SINGLETON PATTERN
	/// <summary>
	/// Created eagerly. Connect passes Instance as the peer listener, so every Photon callback
	/// lands on this shared object.
	/// </summary>
	private static readonly PhotonClient instance = new PhotonClient();
    PhotonPeer photonPeer;
    /// <summary>
    /// The request sent last. OnOperationResponse reads its callback, result type and parameters,
    /// which works because DispatchRequests sends nothing new while the status is Pending.
    /// </summary>
    UserRequest currentUserRequest;

    #region Фича [Идентификатор сессии] - [SessionGuid]
    /// <summary>
    /// Guid.Empty's string means no login yet: DispatchRequests drops requests that need a session,
    /// and OnEvent ignores pushes, while it holds that value.
    /// </summary>
    public string SessionGuid { get; set; }
    #endregion

	public PhotonClient() {
        SessionGuid = Guid.Empty.ToString();
    }

	public static PhotonClient Instance {
		get {
			return instance;
		}
	}
    #endregion

    public System.Func<IEnumerator> socketReceiveLoop;
    /// <summary>
    /// Requests waiting to be sent, in FIFO order. The head stays queued until OpCustom accepts it,
    /// so a rejected send is attempted again on a later dispatch.
    /// </summary>
    private Queue<UserRequest> userRequestsQueue = new Queue<UserRequest>();
    public bool IsConnectedToServer { get; private set; }

    public void Connect()
    {
		// The guard keeps a connected peer from being replaced; each new attempt, such as the one
		// after a disconnect, builds a fresh peer.
		if (!IsConnectedToServer) {
			Debug.Log ("PC:Connect()");
			photonPeer = new ExitGames.Client.Photon.PhotonPeer(PhotonClient.Instance, ExitGames.Client.Photon.ConnectionProtocol.Tcp);
			var serverUrl = SharedSettings.PhotonServerIPAddress + ":" + SharedSettings.PhotonServerPort;
			Debug.Log ("connection url:" + serverUrl);

			// This only starts the attempt; IsConnectedToServer turns true later, when
			// OnStatusChanged reports Connect.
			if (photonPeer.Connect (serverUrl, "Master")) {
				Debug.Log ("server founded");
			} else {
				Debug.Log ("server not founded");
			}
		}
    }

    public void Disconnect()
    {
        Debug.Log("PC:Disconnect()");
        photonPeer.Disconnect();
    }

	/// <summary>
	/// Queues the request instead of sending it. An entry with the same callback reference, code
	/// and parameters that is still waiting is not added again, so refreshes with a null callback
	/// collapse: two GetUser calls in one frame become one request. Non-read-only codes raise
	/// IsRequestInProgress until their reply arrives.
	/// </summary>
	public void SendRequest<TResult>(RequestCode requestCode, Action<bool, string, TResult> callback, params object[] parameters){
		if (!userRequestsQueue.Any (x => 
			object.Equals (x.callback, callback) && x.code == requestCode && CompareParameters (x.parameters, parameters))) {
			
			if (IsBusyOperation (requestCode)) {
				IUMobileApp.IsRequestInProgress = true;
			}

			userRequestsQueue.Enqueue (new UserRequest (requestCode, callback, typeof(TResult), parameters));
		} else {
			Debug.Log ("request " + requestCode + " already in queue");
		}
	}

	/// <summary>
	/// Compares element by element with Equals, in order, and arrays of different length never
	/// match. Calls with no extra arguments produce empty params arrays, which compare equal.
	/// </summary>
	bool CompareParameters(object[] A, object[] B){
		if (A.Length != B.Length) {
			return false;
		} else {
			for (int i = 0; i < A.Length; i++) {
				if (!A[i].Equals(B[i])){
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// Any code not marked ReadOnlyRequest counts as busy; that decides whether IsRequestInProgress
	/// is raised on send and cleared on reply.
	/// </summary>
	bool IsBusyOperation(RequestCode requesOperation){
		return !Utils.IsHasAttribute<SharedLib.Attributes.ReadOnlyRequestAttribute>(requesOperation);
	}

	public void DispatchRequests(){
		// Incoming commands are drained first, so a reply that arrives this frame clears Pending
		// before a new send is considered. Dispatches over 10000 bytes are logged in Kb.
		while (photonPeer.DispatchIncomingCommands()) {
			if (photonPeer.ByteCountCurrentDispatch > 10000) {
				Debug.LogWarning((photonPeer.ByteCountCurrentDispatch / 1000.0f).ToString() + " Kb");
			}
		}

		// Keeps one request in flight: nothing is sent until OnOperationResponse moves the status
		// off Pending.
		if (IsConnectedToServer && IUMobileApp.RequestStatus != RequestStatus.Pending)
		{
			lock (userRequestsQueue)
			{
				if (userRequestsQueue.Count > 0)
				{
					IUMobileApp.RequestStatus = RequestStatus.Pending;
					// Peeked rather than dequeued, so the request survives a failed OpCustom.
					currentUserRequest = userRequestsQueue.ElementAt(0);

					IUMobileApp.CurrentRequest = currentUserRequest.code;

					var requestData = new Dictionary<byte, object>();

					var code = currentUserRequest.code;

					// Codes without NotAuthorizatedUser carry SessionGuid under key 0. With no
					// session, the request is removed and the status set to Complete, so a call
					// made before login is discarded, not held back.
					if (!Utils.IsHasAttribute<SharedLib.Attributes.NotAuthorizatedUserAttribute>(code))
					{
						if (string.IsNullOrEmpty(SessionGuid) || SessionGuid == Guid.Empty.ToString())
						{
							IUMobileApp.RequestStatus = RequestStatus.Complete;
							userRequestsQueue.Dequeue();

							return;
						}

						requestData.Add(0, SessionGuid);
					}

					if (currentUserRequest.parameters != null)
					{
						// Parameters take the byte keys after the GUID. With a session, two
						// parameters go out as {0: guid, 1: p0, 2: p1}; without the GUID, they
						// start at key 0.
						var i = (byte)requestData.Count;
						foreach (var item in currentUserRequest.parameters)
						{
							requestData.Add(i, item);
							i++;
						}
					}

					// Builds a log line of the non-null values sent. Ping, which goes out every
					// few seconds, is left out of the log.
					StringBuilder sb = new StringBuilder();
					sb.Append("SEND: " + currentUserRequest.code + " {");
					foreach (KeyValuePair<byte, object> entry in requestData)
					{
						if (entry.Value != null)
						{
							sb.AppendFormat("\"{0}\"; ", entry.Value.ToString());
						}
					}
					sb.Append("} ");
					if (currentUserRequest.code != RequestCode.Ping)
					{
						Debug.Log(sb.ToString());
					}

					// The true argument asks for reliable delivery. A true result means the peer
					// queued the operation; it is sent by SendOutgoingCommands below.
					var operationResult = photonPeer.OpCustom((byte)currentUserRequest.code, requestData, true);

					if (operationResult)
					{
						userRequestsQueue.Dequeue();
					}
					else
					{
						// Status Error, not Pending, lets the next dispatch try the same head
						// request again.
						IUMobileApp.RequestStatus = RequestStatus.Error;
						Debug.LogError("SEND ERROR");
					}
				}
			}
		}

		// Flushes everything queued in the peer, including any request issued above.
		while (photonPeer.SendOutgoingCommands()) {
		}
	}

    private void LoadEntityDataCallback(Type entityType, object result)
    {
		// Replaces the whole cached list for the type, then notifies listeners of that type.
		IUMobileApp.UserRelatedEntities[entityType] = (IList)result;
		ChangeNotifier.Notify (entityType);
    }

    private void LoadFixedEntityDataCallback(Type entityType, object result)
    {
        IUMobileApp.FixedEntities[entityType] = (IList)result;
		ChangeNotifier.Notify (entityType);
    }

    /// <summary>
    /// Adopts the session and user, then sets the clock offset to server time minus local time in
    /// seconds: a server clock 30 s ahead gives OffsetSec = 30. Last, it queues a reload of every
    /// user entity.
    /// </summary>
    private void LoginCallback(Entities.RequestResults.ConnectAndGetSessionResult result)
    {
        Instance.SessionGuid = result.SessionGuid;
        IUMobileApp.User = result.User;
		SharedTime.OffsetSec = (DateTime.FromBinary (result.ServerTimeNow) - DateTime.Now).TotalSeconds;
		Debug.Log ("Time offset from server(moscow): " + SharedTime.OffsetSec);
        UpdateAllUserEntities();
    }

    private void UpdateAllUserEntities()
    {
        // Queued in SharedSettings.UserRelatedEntities order; the reply for the last type is what
        // sets IsDataLoaded in OnOperationResponse.
        foreach (var userRelatedType in SharedSettings.UserRelatedEntities)
        {
			Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, userRelatedType.Name);
        }

		Instance.SendRequest<User>(RequestCode.GetUser, null);
    }

    private void OnConnected()
    {
        IsConnectedToServer = true;
        Debug.Log("PC:OnConnected()");
		LoginCanvas.connectionMsgTxtColor = Color.green;
		LoginCanvas.connectionMsg = "Login.Connected";
	}

    /// <summary>
    /// Resets the request state, because a request in flight at disconnect gets no reply and its
    /// Pending status would otherwise stop the queue for good. It then reconnects and queues Login
    /// with the stored user name, device id, version, platform and language, which waits in the
    /// queue until OnConnected sets IsConnectedToServer.
    /// </summary>
    private void OnDisconnected()
    {
        Debug.Log("PC:OnDisconnected()");
        IsConnectedToServer = false;
		IUMobileApp.RequestStatus = RequestStatus.Complete;
		IUMobileApp.IsRequestInProgress = false;
		LoginCanvas.connectionMsgTxtColor = Color.red;
		LoginCanvas.connectionMsg = "Login.Disconnected";
        Connect();

		Instance.SendRequest<Entities.RequestResults.ConnectAndGetSessionResult>(SharedLib.RequestCode.Login, null,
			PlayerPrefs.GetString("IUUserName"), LoginCanvas.GetDeviceId(), SharedSettings.Version, LoginCanvas.GetPlatform(), IUMobileSettings.PreferedLanguage.ToString());
    }

    public void ChatOperation(Chat.ChatOperations operation, params object[] args) {
		// Sends two parameters: the operation, and the args array as one object.
		Instance.SendRequest<int>(SharedLib.RequestCode.ChatOperation, null, operation, args);
    }

	public void DebugReturn(DebugLevel level, string message)
    {
		Debug.Log("PhotonDebugReturn: " + message);
    }

    public void OnEvent(EventData eventData)
    {
        // Server pushes are ignored until a session exists.
        if (SessionGuid != Guid.Empty.ToString())
        {
            var eventCode = (EventCode)eventData.Code;

            if (eventCode != EventCode.RealtimeBattleResult
                && eventCode != EventCode.UserObjectChanged && eventCode != EventCode.RealtimeBattleUpdate)
            {
                Debug.Log("EVENT: " + eventCode);
            }

            switch (eventCode)
            {
                case EventCode.ChatEvent:
                    // Layout: key 0 is the event kind, followed by pairs of type name and
                    // serialized bytes at keys 1–2, 3–4 and so on. Five parameters give two
                    // arguments. The result is queued on ChatOperationsEvents rather than handled
                    // here.
                    var eventType = (Chat.ChatEvents)eventData.Parameters[0];

                    var eventArgs = new List<object>();
                    for (byte i = 1; i < eventData.Parameters.Count; i += 2) {
                        var type = Type.GetType((string)eventData.Parameters[i]);
                        eventArgs.Add(Utils.Deserialize(type, (byte[])eventData.Parameters[(byte)(i + 1)]));
                    }

                    IUMobileApp.ChatOperationsEvents.Enqueue(new Chat.ChatEv {
                        Operation = eventType,
                        Args = eventArgs.ToArray()
                    });
                break;
                case EventCode.UserObjectChanged:
                    // Each pushed object removes its Equals match from the cached list and is
                    // added back, so Equals must identify the same entity. A pushed User equal to
                    // the current user replaces IUMobileApp.User instead of entering the list.
                    // Pushes for types not cached yet are ignored.
                    var updateEntityType = Utils.GetTypeByName((string)eventData.Parameters[0]);
                    var updateEntityResult = Utils.DeserializeList(updateEntityType, (byte[])eventData.Parameters[1]);

                    if (IUMobileApp.UserRelatedEntities.ContainsKey(updateEntityType))
                    {
                        var localEntityData = IUMobileApp.UserRelatedEntities[updateEntityType];

                        foreach (var serverEntitiy in (IList) updateEntityResult)
                        {
                            var equalsObjectInLocalEntityData = GetEqualsObjectFromLocalUserRelatedRepo(localEntityData, serverEntitiy);

                            if (equalsObjectInLocalEntityData != null)
                            {
                                localEntityData.Remove(equalsObjectInLocalEntityData);
                            }

                            // Inside this case eventCode is always UserObjectChanged, so this check
                            // always passes.
                            if (eventCode != EventCode.RealtimeBattleUpdate)
                            {
                                if (updateEntityType == typeof(User) && ((User)serverEntitiy).Equals(IUMobileApp.User))
                                {
                                    IUMobileApp.User = (User)serverEntitiy;
                                }
                                else
                                {
                                    localEntityData.Add(serverEntitiy);
                                }
                            }
                        }

						ChangeNotifier.Notify (updateEntityType);
                    }
                    break;
                case EventCode.RealtimeBattleUpdate:
                    // Layout: key 0 is the battle id, key 1 the seconds left, key 2 the serialized
                    // RealtimeUserFleet list.
                    var userRealTimeFleetBattleId = (string)eventData.Parameters[0];
                    var timeLeftSec = (int)eventData.Parameters[1];
                    var serverRealtimeUserFleetList = (List<RealtimeUserFleet>)Utils.DeserializeList(typeof(RealtimeUserFleet), (byte[])eventData.Parameters[2]);
                    IUMobileApp.UpdateRealtimeUserFleets(serverRealtimeUserFleetList, userRealTimeFleetBattleId, timeLeftSec);
                    break;
                case EventCode.PollFinished:
                    // Reloads the user and both poll lists, since the finished poll changes them.
                    Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(User).Name);
                    Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserPoll).Name);
					Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Entities.Poll).Name);
                    break;
                case EventCode.RealtimeBattleResult:
                    // Key 0 is the battle id and key 1 the serialized result. After queuing
                    // refreshes of fleets, ships, modules, user and tactics, it stores the result,
                    // drops the live battle and notifies BattleOutputParams listeners.
                    var updateBattleId = (string)eventData.Parameters[0];
                    var updateBattleResult = (BattleOutputParams)Utils.Deserialize(typeof(BattleOutputParams), (byte[])eventData.Parameters[1]);
                    Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Fleet).Name);
					Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Ship).Name);
					Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Module).Name);
					Instance.SendRequest<User>(RequestCode.GetUser, null);
					Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(ShipTacticsPosition).Name);
                    IUMobileApp.battleResults.Add(updateBattleId, updateBattleResult);
                    IUMobileApp.DeleteRealtimeBattle(updateBattleId);
					ChangeNotifier.Notify(typeof(BattleOutputParams));
                    break;
                default:
                    break;
            }
        }
    }

    public void OnMessage(object messages)
    {
        Debug.Log(messages);
    }

	public void OnOperationResponse(OperationResponse operationResponse)
    {
        // The reply is taken to belong to currentUserRequest, since only one request is ever
        // outstanding.
        var operationCode = (RequestCode)operationResponse.OperationCode;
        if (operationCode != RequestCode.Ping)
        {
            Debug.Log("RECEIVE: " + operationCode);
        }

        if (IsBusyOperation(operationCode)) {
			IUMobileApp.IsRequestInProgress = false;
		}
        
        // A negative return code goes to the else branch with a fixed error key. Otherwise key 0
        // is the result flag, key 1 the message and key 2 the payload.
        var isSuccessResult = operationResponse.ReturnCode > -1;

        if (isSuccessResult)
        {
            IUMobileApp.RequestStatus = RequestStatus.Complete;
            var result = (bool)operationResponse.Parameters[(byte)0];
            var message = (string)operationResponse.Parameters[(byte)1];
            object data = null;

            // A false result sets Error, passes (false, message, null) to the callback and passes
            // the message to OnRequestError.
            if (result == false)
            {
                IUMobileApp.RequestStatus = RequestStatus.Error;
                if (currentUserRequest.callback != null) {
                    currentUserRequest.callback.DynamicInvoke (false, message, null);
                }

                if (OnRequestError != null) {
                    OnRequestError (message);
                }
            }
            else
            {
                data = operationResponse.Parameters[(byte)2];

                // Byte payloads are decoded into the request's TResult. Entity-list codes are the
                // exception: their element type comes from the request's type-name parameter and
                // is decoded in the switch below, so their callbacks receive the raw bytes.
                if (data != null && data.GetType() == typeof(byte[]) && operationCode != RequestCode.GetUserRelatedEntityData && operationCode != RequestCode.GetFixedTableDataAsList)
                {
                    data = Utils.Deserialize(currentUserRequest.resultType, (byte[])data);
                }

                if (currentUserRequest.callback != null) {
                    // DynamicInvoke throws if the payload does not fit the callback's TResult. The
                    // callback runs before the cases below, so it sees cached state not yet
                    // updated by them.
                    currentUserRequest.callback.DynamicInvoke(result, message, data);
                }

                switch (operationCode)
                {
                    case RequestCode.Login:
                        LoginCallback((Entities.RequestResults.ConnectAndGetSessionResult)data);
                        break;
					case RequestCode.GetStarInfo:
						// Replaces the cached Star with the same Id by remove-then-add, which
						// moves it to the end of the list.
						var star = (Entities.Star)data;
						var oldStar = IUMobileApp.GetFixedEntityData<Entities.Star>().Find(x=>x.Id == star.Id);
						IUMobileApp.GetFixedEntityData<Entities.Star>().Remove(oldStar);
						IUMobileApp.GetFixedEntityData<Entities.Star>().Add(star);

						break;
                    case RequestCode.GetFixedTableDataAsList:
                        // Parameter 0 of the request names the element type.
                        // IsFixedEntitiesDataLoaded flips when the last type in
                        // SharedSettings.FixedEntities arrives, which relies on replies coming
                        // back in queue order.
                        var currentFixedEntityType = Utils.GetTypeByName((string)currentUserRequest.parameters[0]);
                        data = Utils.DeserializeList(currentFixedEntityType, (byte[])data);
                        LoadFixedEntityDataCallback(currentFixedEntityType, (IList)data);
                        if (!IUMobileApp.IsFixedEntitiesDataLoaded
                            && currentFixedEntityType == SharedSettings.FixedEntities[SharedSettings.FixedEntities.Length - 1])
                        {
                            IUMobileApp.IsFixedEntitiesDataLoaded = true;
                        }

                        break;
					case RequestCode.GetUserRelatedEntityData:
						// Same pattern as fixed data. IsDataLoaded flips once the last type in
						// SharedSettings.UserRelatedEntities has been stored.
						var currentEntityType = Utils.GetTypeByName ((string)currentUserRequest.parameters [0]);
						data = Utils.DeserializeList (currentEntityType, (byte[])data);
						LoadEntityDataCallback (currentEntityType, (IList)data);
						if (!IUMobileApp.IsDataLoaded && currentEntityType == SharedSettings.UserRelatedEntities [SharedSettings.UserRelatedEntities.Length - 1])
							IUMobileApp.IsDataLoaded = true;
						break;
					case RequestCode.GetUser:
						IUMobileApp.User = (User)data;
						ChangeNotifier.Notify (typeof(User));
					break;
                    case RequestCode.ConstructShip:
                        // Building a ship changes the user, cards, ships and bonuses, so those
                        // lists are queued for reload.
                        Instance.SendRequest<User>(RequestCode.GetUser, null);
                        Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserCard).Name);
                        Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Ship).Name);
                        Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserBonus).Name);
                        break;
                    case RequestCode.LeaveAlliance:
                        // Cleared locally at once; the queued GetUser reply later replaces the
                        // whole user.
                        IUMobileApp.User.AllianceId = null;
                        Instance.SendRequest<User>(RequestCode.GetUser, null);
						Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserBonus).Name);
						Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Alliance).Name);
                        break;
                    case RequestCode.JoinAlliance: //подача заявки на вступление
						Instance.SendRequest<User>(RequestCode.GetUser, null);
						Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserBonus).Name);
						Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Alliance).Name);
                        break;
                    case RequestCode.BuyPackage:
                        Instance.SendRequest<User>(RequestCode.GetUser, null);
						Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserBonus).Name);
						Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Mail).Name);
                        break;
                    case RequestCode.Vote:
						Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Entities.Poll).Name);
                        Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserPoll).Name);
                        break;
                    case RequestCode.AssignShipToFleet: case RequestCode.DisbandFleet: case RequestCode.SetShipTacticsPosition:
                        // The server removes emptied rows, which no push can tell: the lists are read again.
                        Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Fleet).Name);
                        Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Ship).Name);
                        Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(ShipTacticsPosition).Name);
                        break;
					case RequestCode.ApplyCard:
						Instance.SendRequest<User>(RequestCode.GetUser, null);
						Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserBonus).Name);
					break;
                    default:
                        break;
                }
            }
        }
        else
        {
            IUMobileApp.RequestStatus = RequestStatus.Error;
            if (currentUserRequest.callback != null) {
                currentUserRequest.callback.DynamicInvoke(false, "Common.ClientResponseDispatchError", null);
            }

            if (OnRequestError != null) {
                OnRequestError("Common.ServerError");
            }
        }

    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        Debug.Log("Status code:" + statusCode);
        // Every connect failure and every kind of disconnect goes through OnDisconnected, which
        // reconnects at once with no delay, so a failed first connect is retried straight away.
        switch (statusCode)
        {
            case StatusCode.Connect:
                OnConnected();
                break;
            case StatusCode.SecurityExceptionOnConnect:
            case StatusCode.ExceptionOnConnect:
            case StatusCode.Disconnect:
            case StatusCode.TimeoutDisconnect:
            case StatusCode.DisconnectByServer:
            case StatusCode.DisconnectByServerUserLimit:
            case StatusCode.DisconnectByServerLogic:
                OnDisconnected();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Linear search by Equals; returns null when there is no match.
    /// </summary>
    object GetEqualsObjectFromLocalUserRelatedRepo(IList userRelatedObjectsInRepo, object objectToFind)
    {
        foreach (var userRelatedObj in userRelatedObjectsInRepo)
        {
            if (userRelatedObj.Equals(objectToFind))
            {
                return userRelatedObj;
            }
        }

        return null;
    }
}
