/*
 * Holds a token string for a user Id and bases all equality and hashing on Id alone, so one object
 * can act as its own IEqualityComparer for UserToken sets and dictionaries.
 */
using System;
using System.Collections.Generic;

namespace Entities.Entities
{
    [Serializable]
    public class UserToken: IEqualityComparer<UserToken>, IEquatable<UserToken>, IHasId
    {
        public string Token { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Two tokens are equal only when both are non-null and their Ids match; Token text is
        /// ignored, and null compared with null gives false.
        /// </summary>
        public bool Equals(UserToken x, UserToken y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            return x.Id == y.Id;
        }

        /// <summary>
        /// The hash is the Id itself, which keeps it consistent with Equals; a null obj throws.
        /// </summary>
        public int GetHashCode(UserToken obj)
        {
            return obj.Id;
        }

        public bool Equals(UserToken other)
        {
            return Equals(this, other);
        }

        public override int GetHashCode()
        {
            return GetHashCode(this);
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object that is not a UserToken, while null
        /// casts to null and gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(this, (UserToken)obj);
        }
    }
}
