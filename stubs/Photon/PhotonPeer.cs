// Plain stand-in replacement of the Photon client SDK's PhotonPeer, TCP on loopback: a real TCP
// client that sends operations and queues responses, events and status changes in the frames of
// StandInProtocol, handing them to the listener on DispatchIncomingCommands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// Connection to the game server. Connecting and receiving run in the background; the listener
	/// is only called from DispatchIncomingCommands, on the caller's thread.
	/// </summary>
	public class PhotonPeer
	{
		/// <summary>
		/// How long a connection attempt may take before it is reported as ExceptionOnConnect.
		/// </summary>
		const int ConnectTimeoutMs = 10000;

		/// <summary>
		/// A failed attempt is reported no sooner than this after Connect, so a caller that
		/// reconnects on every failure (PhotonClient does) retries about once a second, not every frame.
		/// </summary>
		const int MinFailedConnectMs = 1000;

		enum State
		{
			Disconnected,
			Connecting,
			Connected
		}

		/// <summary>
		/// One queued item: a status change, an OperationResponse or an EventData.
		/// </summary>
		class Incoming
		{
			public StatusCode Status;
			public string DebugMessage;
			public object Message;
			public int ByteCount;
		}

		readonly IPhotonPeerListener listener;
		readonly object sync = new object();
		readonly Queue<Incoming> incoming = new Queue<Incoming>();
		readonly MemoryStream outgoing = new MemoryStream();
		State state = State.Disconnected;
		TcpClient client;
		NetworkStream stream;

		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
		{
			if (protocolType != ConnectionProtocol.Tcp)
			{
				throw new NotSupportedException("The Photon stand-in speaks TCP only.");
			}
			this.listener = listener;
		}

		/// <summary>
		/// Size in bytes of the frame handed out by the current or last DispatchIncomingCommands
		/// (0 for a status change).
		/// </summary>
		public int ByteCountCurrentDispatch { get; private set; }

		/// <summary>
		/// Starts connecting to "host:port" in the background and returns at once. Connect or
		/// ExceptionOnConnect is queued when the attempt ends. Returns false if the address has no port
		/// or the peer is already connecting or connected. The application name is not sent.
		/// </summary>
		public virtual bool Connect(string serverAddress, string applicationName)
		{
			int colon = serverAddress == null ? -1 : serverAddress.LastIndexOf(':');
			int port;
			if (colon <= 0 || !int.TryParse(serverAddress.Substring(colon + 1), out port) || port <= 0 || port > 65535)
			{
				return false;
			}
			string host = serverAddress.Substring(0, colon);

			TcpClient attempt;
			lock (sync)
			{
				if (state != State.Disconnected)
				{
					return false;
				}
				state = State.Connecting;
				attempt = new TcpClient { NoDelay = true };
				client = attempt;
			}
			Task.Run(() => ConnectInBackground(attempt, host, port));
			return true;
		}

		async Task ConnectInBackground(TcpClient attempt, string host, int port)
		{
			var started = DateTime.UtcNow;
			try
			{
				using (var timeout = new CancellationTokenSource(ConnectTimeoutMs))
				{
					await attempt.ConnectAsync(host, port, timeout.Token).ConfigureAwait(false);
				}
			}
			catch (Exception e)
			{
				attempt.Dispose();
				int wait = MinFailedConnectMs - (int)(DateTime.UtcNow - started).TotalMilliseconds;
				if (wait > 0)
				{
					await Task.Delay(wait).ConfigureAwait(false);
				}
				lock (sync)
				{
					if (client == attempt && state == State.Connecting)
					{
						state = State.Disconnected;
						client = null;
						incoming.Enqueue(new Incoming { Status = StatusCode.ExceptionOnConnect, DebugMessage = e.Message });
					}
				}
				return;
			}

			NetworkStream input;
			lock (sync)
			{
				if (client != attempt || state != State.Connecting)
				{
					// Disconnect was called while connecting.
					attempt.Dispose();
					return;
				}
				state = State.Connected;
				stream = attempt.GetStream();
				input = stream;
				incoming.Enqueue(new Incoming { Status = StatusCode.Connect });
			}
			var reader = new Thread(() => Receive(attempt, input)) { IsBackground = true, Name = "PhotonPeer receive" };
			reader.Start();
		}

		/// <summary>
		/// Reads frames until the link ends; a link the server or the network drops queues Disconnect.
		/// </summary>
		void Receive(TcpClient connection, NetworkStream input)
		{
			try
			{
				while (true)
				{
					int byteCount;
					var message = StandInProtocol.ReadMessage(input, out byteCount);
					if (message == null)
					{
						break;
					}
					if (message is OperationResponse || message is EventData)
					{
						lock (sync)
						{
							incoming.Enqueue(new Incoming { Message = message, ByteCount = byteCount });
						}
					}
				}
			}
			catch (Exception)
			{
				// A closed socket or a broken frame ends the link the same way.
			}
			LinkLost(connection);
		}

		/// <summary>
		/// Closes the connection if it is still the current one and queues Disconnect once.
		/// </summary>
		void LinkLost(TcpClient connection)
		{
			lock (sync)
			{
				if (client != connection || state != State.Connected)
				{
					return;
				}
				CloseLocked();
				incoming.Enqueue(new Incoming { Status = StatusCode.Disconnect });
			}
		}

		void CloseLocked()
		{
			state = State.Disconnected;
			if (client != null)
			{
				client.Dispose();
			}
			client = null;
			stream = null;
			outgoing.SetLength(0);
		}

		/// <summary>
		/// Closes the connection, or stops a connection attempt, and queues Disconnect.
		/// </summary>
		public virtual void Disconnect()
		{
			lock (sync)
			{
				if (state == State.Disconnected)
				{
					return;
				}
				CloseLocked();
				incoming.Enqueue(new Incoming { Status = StatusCode.Disconnect });
			}
		}

		/// <summary>
		/// Hands one queued status change, OperationResponse or EventData to the listener and
		/// returns whether more are waiting.
		/// </summary>
		public virtual bool DispatchIncomingCommands()
		{
			Incoming item;
			lock (sync)
			{
				if (incoming.Count == 0)
				{
					ByteCountCurrentDispatch = 0;
					return false;
				}
				item = incoming.Dequeue();
			}

			ByteCountCurrentDispatch = item.ByteCount;
			if (item.Message is OperationResponse)
			{
				listener.OnOperationResponse((OperationResponse)item.Message);
			}
			else if (item.Message is EventData)
			{
				listener.OnEvent((EventData)item.Message);
			}
			else
			{
				if (item.DebugMessage != null)
				{
					listener.DebugReturn(DebugLevel.ERROR, item.DebugMessage);
				}
				listener.OnStatusChanged(item.Status);
			}

			lock (sync)
			{
				return incoming.Count > 0;
			}
		}

		/// <summary>
		/// Queues an operation for the next SendOutgoingCommands. Returns false when not connected.
		/// TCP delivers every operation, so sendReliable changes nothing.
		/// </summary>
		public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
		{
			lock (sync)
			{
				if (state != State.Connected)
				{
					return false;
				}
				StandInProtocol.WriteOperationRequest(outgoing, customOpCode, customOpParameters);
				return true;
			}
		}

		/// <summary>
		/// Writes all queued operations to the connection. Returns whether anything is left to send,
		/// which is never the case after a write.
		/// </summary>
		public virtual bool SendOutgoingCommands()
		{
			TcpClient connection;
			NetworkStream output;
			byte[] bytes;
			lock (sync)
			{
				if (state != State.Connected || outgoing.Length == 0)
				{
					return false;
				}
				connection = client;
				output = stream;
				bytes = outgoing.ToArray();
				outgoing.SetLength(0);
			}
			// Written outside the lock, so the receiving thread can keep queueing meanwhile.
			try
			{
				output.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
			{
				LinkLost(connection);
			}
			return false;
		}
	}
}
