/*
 * Mail subject kinds; only the first two values are explicit, so BuyImperials is 2 and each later
 * member counts up by one to NoPlacesInAlliance at 12.
 */
namespace Entities
{
    public enum MailSubjectType
    {
        Default = 0,
        BattleResult = 1,
        BuyImperials,
        CommanderWeeklyRatingsCompetitionResult,
        CommanderOverallRatingsCompetitionResult,
        AllianceWeeklyRatingsCompetitionResult,
        AllianceOverallRatingsCompetitionResult,
        PackagePurchase,
        WelcomeToAlliance,
        NewMember,
        InvitationRejected,
        ApplicationRejected,
        NoPlacesInAlliance,
    }
}
