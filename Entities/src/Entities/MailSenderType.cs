/*
 * Who a mail appears to come from; no values are given, so the members number 0 to 3 in
 * declaration order.
 */
namespace Entities
{
    public enum MailSenderType
    {
        SpaceStationCrew,
        TheEmpire,
        Alliance,
        SpaceStationOwner
    }
}
