/*
 * Poll kinds; the only member, value 0, concerns a new alliance member.
 */
namespace Entities
{
    public enum PollType
    {
        NewAllianceMember = 0
    }
}
