/*
 * Connection result carrying the user id and entity, a session identifier string, and server time
 * as a long.
 */
using System;

namespace SharedLib.RequestResults
{
	[Serializable()]
    public class ConnectAndGetSessionResult
    {
        public int UserId { get; set; }
        public string SessionGuid { get; set; }
        [HasValueForSerialization()]
        public Entities.User User { get; set; }
        public long ServerTimeNow { get; set; }
    }
}
