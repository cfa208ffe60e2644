namespace Entities
{
    /// <summary>
    ///  лог дл€ сбора статистики использовани€ игровых сущностей администрацией
    /// </summary>
    public enum LogActionType
    {
        /// <summary>
        /// покупка пакетов
        /// </summary>
        BuyPackage = 0,
        /// <summary>
        /// примен€емые за реальную валюту товары: рейтингова€ карта, вернуть кредиты, убрать атаки, защита смены имени
        /// </summary>
        ApplyShopItem = 1,
        /// <summary>
        /// использование карт
        /// </summary>
        ApplyCard = 2,
        /// <summary>
        /// покупка карт
        /// </summary>
        BuyCard = 3,
        /// <summary>
        /// покупка кредитов
        /// </summary>
        BuyImperials = 4,
        /// <summary>
        /// строительство модул€
        /// </summary>
        ConstructModule = 5,
        /// <summary>
        /// постройка кораблей
        /// </summary>
        ConstructShip = 6,
        /// <summary>
        /// изучение технологии
        /// </summary>
        ResearchTechnology = 7,
        /// <summary>
        /// улучшение модул€
        /// </summary>
        UpgradeModule = 8,
        /// <summary>
        /// вывод корабл€ из действи€
        /// </summary>
        DecommissionShip = 9,
        /// <summary>
        /// создание альянса
        /// </summary>
        CreateAlliance = 10,
        /// <summary>
        /// удаление письма
        /// </summary>
        DeleteMail = 11,
        /// <summary>
        /// деактиваци€ игрока
        /// </summary>
        DeactivateUser = 12,
        /// <summary>
        /// разборка модул€
        /// </summary>
        DemolishModule = 13,
        /// <summary>
        /// расформирование флота
        /// </summary>
        DisbandFleet = 14,
        /// <summary>
        /// формирование флота
        /// </summary>
        FormFleet = 15,
        /// <summary>
        /// вступление в альянс
        /// </summary>
        JoinToAlliance = 16,
        /// <summary>
        /// выход из альянса
        /// </summary>
        LeaveAlliance = 17,
        /// <summary>
        /// отправка письма
        /// </summary>
        SendMail = 18,
        /// <summary>
        /// начислени€ за выполнени€ задани€ в случае увеличени€ рейтинга
        /// </summary>
        AddImpByRatingTask = 19,
        /// <summary>
        /// посчитанные доходы за этот учетный час
        /// </summary>
        PerHourLog = 20,
        /// <summary>
        /// выгружены атакующих корабл€х ресурсы на базу
        /// </summary>
        UnloadResourcesFromShipToBase = 21,
        /// <summary>
        /// результаты боевки игрока при победе, он получает ресурсы и рейтинг
        /// </summary>
        BattleWinLoot = 22,
        /// <summary>
        /// результаты боевки игрока при поражении, корабли уничтожены, рейтинг снижен
        /// </summary>
        BattleLost = 23,
        /// <summary>
        /// результаты боевки игрока не учитывающие его
        /// </summary>
        BattleResult = 24,
        /// <summary>
        /// вышвырнули игрока из альянса
        /// </summary>
        KickMemberFromAlliance = 25,
        /// <summary>
        /// помощь игроку
        /// </summary>
        UserHelp = 26,
        /// <summary>
        /// This member has no summary; the number 27 stays fixed like the rest.
        /// </summary>
        UserTakeReward = 27,
        /// <summary>
        /// реферальное вознаграждение
        /// </summary>
        UserReferallReward = 28,
        /// <summary>
        /// крафтинг
        /// </summary>
        Craft = 29,
    }
}
