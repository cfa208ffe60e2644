/*
 * Result of a connection: the user's Id and object, a session GUID kept as a string, and the
 * server's current time as a long.
 */
using System;

namespace Entities.RequestResults
{
    [Serializable]
    public class ConnectAndGetSessionResult
    {
        public int UserId { get; set; }
        public string SessionGuid { get; set; }
        [HasValueForSerialization] public User User { get; set; }
        public long ServerTimeNow { get; set; }
    }
}
