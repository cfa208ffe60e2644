/*
 * Byte-sized event identifiers with explicit, non-contiguous values; the gaps are unused.
 */
namespace SharedLib
{
    public enum EventCode : byte
    {
        ChatEvent = 0,
        PollFinished = 10,
        UserObjectChanged = 13,
        RealtimeBattleUpdate = 14,
        RealtimeBattleFinish = 15,
        RealtimeBattleResult = 16,
        UserObjectDeleted = 18
    }
}
