/// <summary>
/// The window that opened the card selector for a booster card: it decides which cards are offered
/// and what the chosen card is applied to. None opens the selector for browsing.
/// </summary>
public enum BoosterCallerType
{
    None,
    AllianceUserHelp,
    ConstructModule,
    ConstructShip,
    Crafting,
    FleetFlying,
    PirateProtection,
    ResearchTech,
    SpaceStationProtection,
    UserBaseFlying
}
