/*
 * Holds the client's in-memory game state in static members: entity lists keyed by type, the
 * repository container, the current user, the localization table, realtime battle data and the
 * chat event queue. The static constructor calls Init. Init is guarded by a flag and creates the
 * dictionaries, configures the protobuf serializer and builds a RepoContainer over
 * IUMoblieClientDbWorker, whose methods read and write these same dictionaries. It then loads
 * localization text and sends one request per fixed entity type. The typed getters cast a stored
 * IList back to List<T>, and hand out a new empty list when nothing usable is stored.
 */
using Entities;
using Entities.Extensions;
using System.Collections;
using System.Collections.Generic;
using SharedLib;
using SharedLib.Data;
using UnityEngine;
using System;
using Chat;

public static class IUMobileApp
{

    static IUMobileApp()
    {
        // Any first use of a member of this class runs Init; because of the isInitialized guard, a
        // later explicit Init call does nothing.
        Init();
    }


    /// <summary>
    /// Всевозможные данные, которые не меняются в ходе игры (список объектов List<> из репозитория)
    /// </summary>
    public static Dictionary<Type, IList> FixedEntities { get; set; }
    /// <summary>
    /// Всевозможные данные, которые меняются в ходе игры (список объектов List<> из репозитория) (построики, технологии, планеты и т.д.)
    /// </summary>
    public static Dictionary<Type, IList> UserRelatedEntities { get; set; }


    /// <summary>
    /// Queries through this container end up in IUMoblieClientDbWorker, so they see whatever is
    /// currently stored in FixedEntities and UserRelatedEntities.
    /// </summary>
    public static RepoContainer Repo { get; private set; }


    /// <summary>
    /// Статус данных запроса
    /// </summary>
    public static RequestStatus RequestStatus { get; internal set; }
    /// <summary>
    /// Тип/код запроса
    /// </summary>
    public static RequestCode CurrentRequest { get; internal set; }
    /// <summary>
    /// Данные пользователя
    /// </summary>
    public static User User { get; set; }

    /// <summary>
    /// язык
    /// </summary>
    public static Langs language;

    /// <summary>
    /// текущая валюта
    /// </summary>
    public static string currency;



    /// <summary>
    /// Maps a localization key to its English, German and Russian strings; it is filled by
    /// InitLocalization.
    /// </summary>
    public static Dictionary<string, LocalizationValues> localization;


    /// <summary>
    /// Начало отрезка отсчета времени проекта
    /// </summary>
    private static DateTime projectDevelopmentStartDate = new DateTime(2016, 1, 1);



    /// <summary>
    /// Данные запускались?
    /// </summary>
    public static bool IsFixedEntitiesDataLoaded { get; set; }

    public static bool IsDataLoaded { get; set; }
    /// <summary>
    /// Идет запрос к серверу (получение пакетов данных)?
    /// </summary>
    public static bool IsRequestInProgress { get; set; }
    /// <summary>
    /// координаты, на которые должна навестись 3D-камера
    /// </summary>
    public static PointF GalaxyMapAimCoords { get; set; }

    public static TechnologyType CurrentTechType { get; set; }

    public static CardType CurrentCardType { get; set; }

    public static int CurrentFleetId { get; set; }

    public static int CurrentUserHelpId { get; set; }

    public static int CurrentUserCraftId { get; set; }

    public static int SelectedUserIdOnMap { get; set; }
    [Obsolete]
    public static int?[] CurrentBattleParams { get; set; }


    public static void Init()
    {
        if (!isInitialized)
        {
            realTimeUserFleets = new Dictionary<string, List<RealtimeUserFleet>>();
            realTimeBattleTimeLeftSec = new Dictionary<string, int>();
            battleResults = new Dictionary<string, BattleOutputParams>();
            // The serializer model is set here, before the requests at the end of Init are sent.
            ProtobufSerializer.SetTypeModel(new ProtobufTypeModel());
            // Both dictionaries are created before Repo, because the db worker's methods read them
            // on every call.
            FixedEntities = new Dictionary<Type, IList>();
            UserRelatedEntities = new Dictionary<Type, IList>();
            Repo = new RepoContainer(new IUMoblieClientDbWorker());
            CurrentTechType = TechnologyType.Fundamental;
            IsRequestInProgress = false;
            ChatOperationsEvents = new Queue<ChatEv>();
            InitLocalization();
            InitFixedEntities();
            // The flag is set only after every step; if an earlier step throws, the flag stays
            // false and the next Init call runs all steps again.
            isInitialized = true;
        }
    }




    /// <summary>
    /// A stored list that is not a List&lt;T&gt; throws InvalidCastException. A stored null comes
    /// back as null here, unlike in GetUserRelatedEntityData. For a missing type the fresh empty
    /// list is not stored, so adding to it changes nothing.
    /// </summary>
    internal static List<T> GetFixedEntityData<T>()
    {
        IList list = null;
        if (FixedEntities.TryGetValue(typeof(T), out list))
        {
            return (List<T>)list;
        }
        else
        {
            return new List<T>();
        }
    }


    /// <summary>
    /// Unlike GetFixedEntityData, a key that maps to null is treated like a missing key and yields
    /// a new, unstored empty list.
    /// </summary>
    internal static List<T> GetUserRelatedEntityData<T>()
    {
        IList list = null;
        if (UserRelatedEntities.TryGetValue(typeof(T), out list) && list != null)
        {
            return (List<T>)list;
        }
        else
        {
            return new List<T>();
        }
    }

    private static void InitLocalization()
    {
        localization = new Dictionary<string, LocalizationValues>();

        TextAsset resource = Resources.Load("Localization") as TextAsset;
        // Splits on the newline character; any trailing carriage return is removed per line below.
        string[] lines = resource.text.Split("\n"[0]);
        int i = 0;
        // Records are read in blocks of five lines: key, English, German, Russian, then one
        // skipped line. With 10 lines, the first record leaves i at 5 and the second at 10.
        // Because 10 > 10 is false, the loop continues, lines[10] throws, and the catch ends the
        // loop. A duplicate key makes Add throw, which also ends parsing there.
        while (true)
        {
            try
            {
                var key = lines[i++].Replace("\r", string.Empty);
                var eng = lines[i++].Replace("\r", string.Empty);
                var des = lines[i++].Replace("\r", string.Empty);
                var rus = lines[i++].Replace("\r", string.Empty);
                localization.Add(key, new LocalizationValues() {English = eng, Deutsch = des, Russian = rus});

                i++; // skip '\r' in array                
                if (i > lines.Length) break;
            }
            catch
            {
                break;
            }
        }
    }

    /// <summary>
    /// This only sends one request per type in SharedSettings.FixedEntities, passing the type name;
    /// nothing here stores the result.
    /// </summary>
    private static void InitFixedEntities()
    {
        foreach (Type type in SharedSettings.FixedEntities)
        {
            PhotonClient.Instance.SendRequest<bool>(RequestCode.GetFixedTableDataAsList, null, type.Name);
        }
    }

    private static bool isInitialized = false;

    /// <summary>
    /// Keyed by battle id; each entry holds the latest fleet list received for that battle.
    /// </summary>
    public static Dictionary<string, List<RealtimeUserFleet>> realTimeUserFleets { get; private set; }
    public static Dictionary<string, int> realTimeBattleTimeLeftSec { get; private set; }

    public static Dictionary<string, BattleOutputParams> battleResults { get; private set; }

    /// <summary>
    /// Upserts both dictionaries for the battle id, replacing the stored list and time left rather
    /// than merging with earlier data.
    /// </summary>
    internal static void UpdateRealtimeUserFleets(List<RealtimeUserFleet> newData, string battleId, int timeleftSec)
    {
        if (!realTimeBattleTimeLeftSec.ContainsKey(battleId))
        {
            realTimeBattleTimeLeftSec.Add(battleId, timeleftSec);
        }
        else
        {
            realTimeBattleTimeLeftSec[battleId] = timeleftSec;
        }
        if (!realTimeUserFleets.ContainsKey(battleId))
        {
            realTimeUserFleets.Add(battleId, newData);
        }
        else
        {
            realTimeUserFleets[battleId] = newData;
        }
    }

    /// <summary>
    /// Removes the battle from both realtime dictionaries; missing ids are ignored, and
    /// battleResults keeps its entry.
    /// </summary>
    internal static void DeleteRealtimeBattle(string battleId)
    {
        if (realTimeBattleTimeLeftSec.ContainsKey(battleId))
        {
            realTimeBattleTimeLeftSec.Remove(battleId);
        }
        if (realTimeUserFleets.ContainsKey(battleId))
        {
            realTimeUserFleets.Remove(battleId);
        }
    }

    /// <summary>
    /// Created in Init as an empty queue.
    /// </summary>
    public static Queue<ChatEv> ChatOperationsEvents { get; set; }
}

/// <summary>
/// One row of the localization table, holding the three language strings for a key.
/// </summary>
public struct LocalizationValues
{
    public String English { get; set; }
    public String Deutsch { get; set; }
    public String Russian { get; set; }
}
