/*
 * Mail categories: plain information is 0 and an offer to join an alliance is 1.
 */
namespace Entities
{
    public enum MailType
    {
        Info = 0,
        AllianceJoinOffer = 1
    }
}
