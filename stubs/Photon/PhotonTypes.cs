// Plain stand-in replacement of the Photon client SDK (ExitGames.Client.Photon), TCP on loopback:
// the enums, listener interface and message classes PhotonClient uses, plus OperationRequest for
// the game server stand-in's side.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// Transport a peer uses; this stand-in speaks TCP only.
	/// </summary>
	public enum ConnectionProtocol : byte
	{
		Tcp = 1
	}

	/// <summary>
	/// Level of a message handed to IPhotonPeerListener.DebugReturn.
	/// </summary>
	public enum DebugLevel : byte
	{
		ERROR = 1
	}

	/// <summary>
	/// Connection state changes reported through IPhotonPeerListener.OnStatusChanged.
	/// </summary>
	public enum StatusCode
	{
		SecurityExceptionOnConnect = 1022,
		ExceptionOnConnect = 1023,
		Connect = 1024,
		Disconnect = 1025,
		TimeoutDisconnect = 1040,
		DisconnectByServer = 1041,
		DisconnectByServerUserLimit = 1042,
		DisconnectByServerLogic = 1043
	}

	/// <summary>
	/// Receives what PhotonPeer.DispatchIncomingCommands hands out, on the thread that calls it.
	/// </summary>
	public interface IPhotonPeerListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}

	/// <summary>
	/// An operation sent by a client: its code and keyed parameters.
	/// </summary>
	public class OperationRequest
	{
		public byte OperationCode;
		public Dictionary<byte, object> Parameters;
	}

	/// <summary>
	/// The server's answer to one operation.
	/// </summary>
	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public string DebugMessage;
		public Dictionary<byte, object> Parameters;
	}

	/// <summary>
	/// A message the server pushes without a request.
	/// </summary>
	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters;
	}
}
