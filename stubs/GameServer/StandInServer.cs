// Plain stand-in of the game server, with no game rules of its own. It accepts the client's
// connections on loopback, speaks the frames of the Photon stand-in (ExitGames.Client.Photon.
// StandInProtocol) and answers each request once, in order, as PhotonClient reads the answers:
// {0: success, 1: message key, 2: payload}. Registering, logging in, restoring an account and
// reading data are served from its data. The requests of each screen (StandInServer.*.cs) apply the
// change they name, with SharedLib's checks, costs and times, and push the changed rows to their
// owners (rows every player keeps, as users, fleets, modules and researched technologies, to every
// player online); every other request gets success and a plain value of the type its caller expects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Chat;
using Entities;
using Entities.RequestResults;
using ExitGames.Client.Photon;
using SharedLib;
using SharedLib.Attributes;
using SharedLib.Data;

namespace GameServer
{
	/// <summary>
	/// The server: one thread accepts, one thread per connection reads requests and writes the
	/// answers; all data is reached under one lock.
	/// </summary>
	public partial class StandInServer : IDisposable
	{
		/// <summary>
		/// Starting stock of each of silver, alloys, electronics and helium; dark matter gets a tenth.
		/// </summary>
		const long StartResources = 10000;

		/// <summary>
		/// The tables the server writes, kept in the data file.
		/// </summary>
		static readonly Type[] SavedTables = SharedSettings.UserRelatedEntities;

		/// <summary>
		/// Requests whose callers expect an Int32; every other request outside the served ones
		/// expects a Boolean.
		/// </summary>
		static readonly RequestCode[] IntResults = { RequestCode.GetNumberOfUsersOnline };

		readonly object sync = new object();
		readonly string dataPath;
		readonly MemoryDbWorker db;
		readonly RepoContainer repo;
		readonly Dictionary<string, int> sessions = new Dictionary<string, int>();
		readonly List<TcpClient> clients = new List<TcpClient>();
		readonly Random random = new Random();
		readonly Dictionary<int, Stream> online = new Dictionary<int, Stream>();
		readonly List<Tuple<Stream, EventCode, Dictionary<byte, object>>> outbox = new List<Tuple<Stream, EventCode, Dictionary<byte, object>>>();
		Stream caller;
		TcpListener listener;
		int connectionCount;

		/// <summary>
		/// Where the lines of the request log go.
		/// </summary>
		public Action<string> Log = Console.WriteLine;

		public StandInServer(int port, string dataPath)
		{
			Port = port;
			this.dataPath = dataPath;
			db = new MemoryDbWorker(World.CreateFixedTables());
			db.LoadTables(dataPath);
			repo = new RepoContainer(db);
		}

		/// <summary>
		/// The port listened on; when 0 was asked for, the one the system gave after Start.
		/// </summary>
		public int Port { get; private set; }

		public void Start()
		{
			listener = new TcpListener(IPAddress.Loopback, Port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" }.Start();
		}

		/// <summary>
		/// Stops listening and closes every connection; the data file keeps the users.
		/// </summary>
		public void Dispose()
		{
			listener?.Stop();
			ticker?.Dispose();
			lock (clients)
			{
				clients.ForEach(c => c.Dispose());
				clients.Clear();
			}
		}

		void AcceptLoop()
		{
			try
			{
				while (true)
				{
					var client = listener.AcceptTcpClient();
					client.NoDelay = true;
					lock (clients)
					{
						clients.Add(client);
					}
					var id = Interlocked.Increment(ref connectionCount);
					new Thread(() => Serve(client, id)) { IsBackground = true, Name = "GameServer connection " + id }.Start();
				}
			}
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
			{
				// Dispose stopped the listener.
			}
		}

		void Serve(TcpClient client, int id)
		{
			Log(string.Format("[{0}] connected", id));
			var stream = client.GetStream();
			try
			{
				OperationRequest request;
				while ((request = StandInProtocol.ReadMessage(stream) as OperationRequest) != null)
				{
					var name = Enum.IsDefined(typeof(RequestCode), request.OperationCode) ? ((RequestCode)request.OperationCode).ToString() : request.OperationCode.ToString();
					Log(string.Format("[{0}] <- {1} {2}", id, name, Describe(request.Parameters)));

					Reply reply;
					List<Tuple<Stream, EventCode, Dictionary<byte, object>>> events;
					lock (sync)
					{
						caller = stream;
						reply = Handle(request.OperationCode, request.Parameters ?? new Dictionary<byte, object>());
						if (outbox.Count > 0)
						{
							db.SaveTables(dataPath, SavedTables);
						}
						events = outbox.ToList();
						outbox.Clear();
					}
					var parameters = new Dictionary<byte, object> { { 0, reply.Success }, { 1, reply.Message }, { 2, reply.Payload } };
					lock (stream)
					{
						StandInProtocol.WriteOperationResponse(stream, request.OperationCode, 0, null, parameters);
					}
					Log(string.Format("[{0}] -> {1} {2} \"{3}\" {4}", id, name, reply.Success, reply.Message, reply.Description));

					foreach (var e in events)
					{
						try
						{
							lock (e.Item1)
							{
								StandInProtocol.WriteEvent(e.Item1, (byte)e.Item2, e.Item3);
							}
							Log(string.Format("[{0}] -> event {1} {2}", e.Item1 == stream ? id.ToString() : "push", e.Item2, Describe(e.Item3)));
						}
						catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
						{
							// That player went away.
						}
					}
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidDataException)
			{
				// The client went away or sent something that is not a frame.
			}
			lock (clients)
			{
				clients.Remove(client);
			}
			lock (sync)
			{
				foreach (var userId in online.Where(x => x.Value == stream).Select(x => x.Key).ToList())
				{
					online.Remove(userId);
				}
			}
			client.Dispose();
			Log(string.Format("[{0}] disconnected", id));
		}

		/// <summary>
		/// Answers one request. Codes with [NotAuthorizatedUser] carry their arguments from key 0;
		/// the others carry the session at key 0 and their arguments from key 1.
		/// </summary>
		Reply Handle(byte operationCode, Dictionary<byte, object> parameters)
		{
			if (!Enum.IsDefined(typeof(RequestCode), operationCode))
			{
				return Reply.Fail("Common.ServerError");
			}
			var code = (RequestCode)operationCode;
			var first = code.IsHasAttribute<NotAuthorizatedUserAttribute>() ? 0 : 1;
			Func<int, object> arg = i => Arg(parameters, first + i);
			Func<int, string> text = i => Convert.ToString(arg(i)) ?? string.Empty;

			User user = null;
			if (first == 1)
			{
				int userId;
				if (!sessions.TryGetValue(Convert.ToString(Arg(parameters, 0)) ?? string.Empty, out userId) || (user = repo.UserRepo.GetById(userId)) == null)
				{
					return Reply.Fail("Common.SessionNotFound");
				}
			}

			var handled = user == null ? HandleAlliances(code, null, arg) : HandleStation(code, user, arg) ?? HandleFleets(code, user, arg) ?? HandleCards(code, user, arg) ?? HandleAlliances(code, user, arg);
			if (handled != null)
			{
				return handled;
			}

			switch (code)
			{
				case RequestCode.Ping:
					return Reply.Ok(true);
				case RequestCode.RegisterUser:
					return RegisterUser(text(0), text(1), Convert.ToInt32(arg(2)), text(3), text(4));
				case RequestCode.Login:
					return Login(text(0));
				case RequestCode.RestoreUser:
					return RestoreUser(text(0), text(1), text(2));
				case RequestCode.GetFixedTableDataAsList:
					var fixedType = SharedSettings.FixedEntities.FirstOrDefault(t => t.Name == text(0));
					return fixedType == null ? Reply.Fail("Common.ServerError") : Reply.Ok(db.GetAll(fixedType));
				case RequestCode.GetUserRelatedEntityData:
					var userType = SharedSettings.UserRelatedEntities.FirstOrDefault(t => t.Name == text(0));
					return userType == null ? Reply.Fail("Common.ServerError") : Reply.Ok(UserRows(userType, user));
				case RequestCode.GetUser:
					return Reply.Ok(PublicCopy(user, false));
				case RequestCode.GetUserInfo:
					return GetUserInfo(Convert.ToInt32(arg(0)));
				case RequestCode.GetHonoursItems:
					return Reply.Ok(GetHonoursItems());
				default:
					return IntResults.Contains(code) ? Reply.Ok(0) : Reply.Ok(false);
			}
		}

		/// <summary>
		/// Queues an event for the user's connection, if the user is online; it goes out after the
		/// answer to the request being handled, and the tables are saved first.
		/// </summary>
		void Send(int userId, EventCode code, Dictionary<byte, object> parameters)
		{
			Stream stream;
			if (online.TryGetValue(userId, out stream))
			{
				outbox.Add(Tuple.Create(stream, code, parameters));
			}
		}

		/// <summary>
		/// Pushes changed rows to their owner as PhotonClient.OnEvent reads them: the type name and
		/// the bytes of the list. A User goes out as its public copy.
		/// </summary>
		void Push<T>(int userId, params T[] rows) where T : class
		{
			var list = rows.Select(x => x is User user ? (T)(object)PublicCopy(user, user.Id != userId) : x).ToList();
			Send(userId, EventCode.UserObjectChanged, new Dictionary<byte, object> { { 0, typeof(T).Name }, { 1, Utils.Serialize(list) } });
		}

		/// <summary>
		/// A new id for a row of the table: one more than the largest.
		/// </summary>
		int NextId<T>() where T : class
		{
			var id = typeof(T).GetProperty("Id");
			return db.Table<T>().Select(x => Convert.ToInt32(id.GetValue(x))).DefaultIfEmpty().Max() + 1;
		}

		static object Arg(Dictionary<byte, object> parameters, int key)
		{
			object value;
			return key >= 0 && parameters.TryGetValue((byte)key, out value) ? value : null;
		}

		Reply RegisterUser(string name, string email, int platform, string deviceId, string language)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				return Reply.Fail("Login.UserNameIsEmpty");
			}
			if (repo.UserRepo.GetByName(name) != null)
			{
				return Reply.Fail("Login.UserNameIsTaken");
			}

			// A free star in a newcomers' galaxy, a yellow giant first.
			var galaxy = repo.GalaxyRepo.GetAllForNewUsers().First();
			var star = repo.StarRepo.GetNotOccupiedYellowGiantsInGalaxy(galaxy.Id).FirstOrDefault()
				?? repo.StarRepo.GetNotOccupiedStarsInGalaxy(galaxy.Id).FirstOrDefault();
			var now = DateTime.Now;
			var user = new User
			{
				Id = db.Table<User>().Select(x => x.Id).DefaultIfEmpty().Max() + 1,
				Name = name.Trim(),
				Email = email,
				DeviceId = deviceId,
				Language = language,
				Platform = (Platform)platform,
				Role = UserRole.User,
				RegistrationDate = now,
				LastLoginDate = now,
				Imperials = SharedConstants.UserStartImperials,
				DarkMatter = StartResources / 10,
				Silver = StartResources,
				Alloys = StartResources,
				Electronics = StartResources,
				Helium = StartResources,
				GalaxyId = galaxy.Id,
				StarId = star == null ? (int?)null : star.Id,
				CoordX = star == null ? galaxy.OffsetX + SharedConstants.GalaxyMapSize / 2f : star.CoordX,
				CoordY = star == null ? galaxy.OffsetY + SharedConstants.GalaxyMapSize / 2f : star.CoordY,
				ProtectionEndDate = now.AddHours(SharedConstants.InitialProtectionTimeHours),
				PirateProtectionEndDate = now.AddHours(SharedConstants.InitialProtectionTimeHours)
			};
			repo.UserRepo.AddOrUpdate(user);
			var station = repo.ModuleRepo.AddOrUpdate(new Module
			{
				Id = db.Table<Module>().Select(x => x.Id).DefaultIfEmpty().Max() + 1,
				UserId = user.Id,
				Type = ModuleType.SpaceStation,
				Level = 1,
				Rotation = ModuleRotation.Deg0,
				ConstructionStartDate = now,
				ConstructionEndDate = now
			});
			// The players online see him as the others (his public copy) and his station on the map.
			PushToAll(user);
			PushToAll(station);
			db.SaveTables(dataPath, SavedTables);
			return Reply.Ok(user.Id);
		}

		/// <summary>
		/// Logs a known name in with a new session and has the player join the public chat room.
		/// </summary>
		Reply Login(string name)
		{
			var user = repo.UserRepo.GetByName(name);
			if (user == null)
			{
				return Reply.Fail("Login.UserNotFound");
			}
			user.LastLoginDate = DateTime.Now;
			db.SaveTables(dataPath, SavedTables);

			var session = Guid.NewGuid().ToString();
			sessions[session] = user.Id;
			online[user.Id] = caller;
			var reply = Reply.Ok(new ConnectAndGetSessionResult
			{
				UserId = user.Id,
				SessionGuid = session,
				User = PublicCopy(user, false),
				ServerTimeNow = DateTime.Now.ToBinary()
			});
			Send(user.Id, EventCode.ChatEvent, ChatEvent(ChatEvents.JoinRoom, SharedConstants.MainChatRoomName, RoomType.Public, Group.User));
			return reply;
		}

		/// <summary>
		/// With an e-mail: makes a code for that account and prints it (the stand-in sends no mail).
		/// With a device id and a code: moves the account to that device and answers its name.
		/// </summary>
		Reply RestoreUser(string deviceId, string email, string code)
		{
			if (!string.IsNullOrEmpty(email))
			{
				var owner = repo.UserRepo.GetByEmail(email);
				if (owner == null)
				{
					return Reply.Fail("Login.EmailNotFound");
				}
				owner.RestoreCode = random.Next(100000, 1000000).ToString();
				db.SaveTables(dataPath, SavedTables);
				Log(string.Format("Restore code for {0} <{1}>: {2}", owner.Name, owner.Email, owner.RestoreCode));
				return Reply.Ok(owner.Name, "Login.RestoreCodeSent");
			}

			var user = string.IsNullOrEmpty(code) ? null : repo.UserRepo.GetByRestoreCode(code);
			if (user == null)
			{
				return Reply.Fail("Login.WrongCode");
			}
			user.DeviceId = deviceId;
			user.RestoreCode = null;
			db.SaveTables(dataPath, SavedTables);
			return Reply.Ok(user.Name, "Login.UserRestored");
		}

		/// <summary>
		/// The User list holds the other players; other types hold the rows whose UserId is the
		/// user's, and types without one are empty.
		/// </summary>
		IList UserRows(Type type, User user)
		{
			if (type == typeof(User))
			{
				return repo.UserRepo.GetActiveUsers().Where(x => x.Id != user.Id).Select(x => PublicCopy(x, true)).ToList();
			}
			if (AllianceRows(type, user) != null)
			{
				return AllianceRows(type, user);
			}
			var rows = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
			var userId = type.GetProperty("UserId");
			if (userId != null)
			{
				foreach (var row in db.GetAll(type))
				{
					if (Equals(userId.GetValue(row), user.Id))
					{
						rows.Add(row);
					}
				}
			}
			return rows;
		}

		/// <summary>
		/// A copy of the user to send: password, salt, device id and restore code blanked, and the
		/// e-mail too unless it goes to its owner.
		/// </summary>
		static User PublicCopy(User user, bool withEmail)
		{
			var copy = (User)Utils.Deserialize(typeof(User), Utils.Serialize(user));
			copy.ClearPrivateInfo(withEmail);
			copy.RestoreCode = null;
			return copy;
		}

		/// <summary>
		/// A ChatEvent as PhotonClient.OnEvent reads it: 0 the ChatEvents value, then per argument
		/// a type name Type.GetType resolves and the argument's Utils.Serialize bytes.
		/// </summary>
		static Dictionary<byte, object> ChatEvent(ChatEvents chatEvent, params object[] args)
		{
			var parameters = new Dictionary<byte, object> { { 0, (int)chatEvent } };
			foreach (var arg in args)
			{
				var type = arg.GetType();
				var typeName = type.Assembly == typeof(object).Assembly ? type.FullName : type.FullName + ", " + type.Assembly.GetName().Name;
				parameters.Add((byte)parameters.Count, typeName);
				parameters.Add((byte)parameters.Count, Utils.Serialize(arg));
			}
			return parameters;
		}

		static string Describe(Dictionary<byte, object> parameters)
		{
			if (parameters == null)
			{
				return "{}";
			}
			return "{" + string.Join(", ", parameters.OrderBy(x => x.Key).Select(x => x.Key + ": " + Describe(x.Value))) + "}";
		}

		static string Describe(object value)
		{
			if (value == null)
			{
				return "null";
			}
			if (value is string)
			{
				return "\"" + value + "\"";
			}
			if (value is byte[])
			{
				return "byte[" + ((byte[])value).Length + "]";
			}
			if (value is Array)
			{
				return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Describe)) + "]";
			}
			return value.ToString();
		}

		/// <summary>
		/// One answer: objects and lists go out as Utils.Serialize bytes, plain values as they are.
		/// </summary>
		class Reply
		{
			public bool Success;
			public string Message = string.Empty;
			public object Payload;
			public string Description;

			public static Reply Fail(string message)
			{
				return new Reply { Message = message, Description = "null" };
			}

			public static Reply Ok(object value, string message = "")
			{
				var reply = new Reply { Success = true, Message = message };
				if (value == null || value is bool || value is int || value is string || value is string[])
				{
					reply.Payload = value;
					reply.Description = Describe(value);
				}
				else
				{
					var bytes = Utils.Serialize(value);
					reply.Payload = bytes;
					var type = value.GetType();
					reply.Description = (value is IList
						? "List<" + type.GetGenericArguments()[0].Name + "> x" + ((IList)value).Count
						: type.Name) + " (" + bytes.Length + " bytes)";
				}
				return reply;
			}
		}
	}
}
