/*
 * Simulates a wave-based fight between a defender and an attacker, each either a fleet or a base
 * whose armament and armour modules fight too, and writes losses, rating and loot back through the
 * IDbWorker. The constructor loads components, fleets and base modules. Start places modules, and
 * FillAndPushWaves builds both wave grids from stored tactics positions and queues the later waves
 * as timed actions. Update takes elapsed seconds and runs fixed steps of targeting, damage and
 * movement. The ShipInWave objects in the wave grids are the ones on the field, so OnRoundEnd and
 * OnFinish read battle damage from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using OpenTK;
using SharedLib.Data;
using SharedLib.Repositories;
using SharedLib.RequestResults;

namespace SharedLib
{
    /// <summary>
    /// IsServer changes how a round ends: the server waits for both ready flags and queues the next
    /// round itself, while a client ends the round at once and only gets a hook. Visual output goes
    /// through the protected virtual hooks at the end, which are empty here.
    /// </summary>
    public class Battle
    {
        public bool IsServer { get; private set; }
        public int BattleId { get; set; }
        /// <summary>
        /// Raised at the end of OnFinish, after Finish has received the result, with this battle as
        /// the argument.
        /// </summary>
        public event Action<Battle> OnFinishEvent;
        /// <summary>
        /// OnFinish replaces this instance inside its write dispatch and passes it to Finish. It
        /// holds the participants, the per-type losses, the rating changes and the loot.
        /// </summary>
        public RequestResults.BattleOutputParams BattleResult = new RequestResults.BattleOutputParams();
        public int WinnerFleetId { get; private set; }
        /// <summary>
        /// These hold fractional ship quantities destroyed per type and accumulate over every round
        /// through CreateOrAdd. OnFinish turns them into rating changes and loss reports.
        /// </summary>
        private Dictionary<ShipType, double> AttackerLoss { get; set; }
        private Dictionary<ShipType, double> DefenderLoss { get; set; }
        /// <summary>
        /// These hold whole module units lost per type, counted when a module group's shared
        /// hit-point pool runs out.
        /// </summary>
        private Dictionary<ModuleType, long> AttackerModulesLoss { get; set; }
        private Dictionary<ModuleType, long> DefenderModulesLoss { get; set; }
        /// <summary>
        /// FillAndPushWaves sets both to false. On the server a round ends only after
        /// SetUserReadyState has made both true.
        /// </summary>
        public bool IsDefenderReadyToNextRound { get; set; }
        public bool IsAttackerReadyToNextRound { get; set; }
        /// <summary>
        /// A null fleet id means that side fights from its base. Its modules are then loaded and
        /// fielded, and a beaten defender base is relocated instead of a fleet being deleted.
        /// </summary>
        public int DefenderUserId { get; private set; }
        public int? DefenderFleetId { get; private set; }
        public int AttackUserId { get; private set; }
        public int? AttackFleetId { get; private set; }
        /// <summary>
        /// The constructor fills these only for a side without a fleet id, and only with modules
        /// that map to an armament or an armour type.
        /// </summary>
        List<Module> modulesOfDefenderBase = new List<Module>();
        List<Module> modulesOfAttackerBase = new List<Module>();
        /// <summary>
        /// The constructor divides this by the emulation speed. Wave i+1 of a round is queued i
        /// times this value after the round starts.
        /// </summary>
        private float PauseBetweenWavesSec = SharedConstants.PauseBetweenWavesSec;
        /// <summary>
        /// CreateUserModules and FillWaves read this, so it must be set before Start. It decides
        /// which side starts at PosY 0 moving +1 and which starts at BattleFieldSize moving -1.
        /// </summary>
        public bool isDefenderOnBottomOfTheScreen = true;
        /// <summary>
        /// Holds the ships currently on the field. CreateShip adds a ship, and DestroyFlyingShip
        /// removes it when it is killed or flies past either edge.
        /// </summary>
        private List<ShipInWave> createdShips = new List<ShipInWave>();
        /// <summary>
        /// Holds the module groups still standing. A group whose quantity reaches zero moves to
        /// destroyedModules, and OnRoundEnd walks both lists so that every lost unit gets deleted
        /// from the store.
        /// </summary>
        private List<ModuleInBattle> createdModules = new List<ModuleInBattle>();
        private List<ModuleInBattle> destroyedModules = new List<ModuleInBattle>();
        /// <summary>
        /// Starts at 1 and is compared with SharedConstants.MaxRounds in OnRoundEnd.
        /// </summary>
        private int currentRound = 1;
        /// <summary>
        /// Update multiplies elapsed time by this value.
        /// </summary>
        private uint emulationSpeed = 1;
        /// <summary>
        /// All damage and movement advance by this fixed step, not by frame time, and leftover time
        /// carries over to the next Update call.
        /// </summary>
        private float stepSizeSec = 0.01f;
        /// <summary>
        /// GetDamageCoef indexes this table as [armament, armour] by the enums' integer values.
        /// Every row holds 0.05, 0.15, 0.45 and 0.95 once each, and the diagonal is 0.05, so a 0.95
        /// match deals nineteen times the damage of a 0.05 match.
        /// </summary>
        private double[,] damageCoeff = new double[4, 4]
        {
            { 0.05, 0.15, 0.95, 0.45 },
            { 0.15, 0.05, 0.45, 0.95 },
            { 0.95, 0.15, 0.05, 0.45 },
            { 0.45, 0.95, 0.15, 0.05 }
        };
        /// <summary>
        /// Timed callbacks that Update counts down step by step. They push the later waves of a
        /// round and, on the server, start the next round.
        /// </summary>
        private List<ActionByTime> ActionsForDispatch = new List<ActionByTime>();
        /// <summary>
        /// The fleet lists are reloaded every round. The wave arrays are [wave][line] grids built
        /// by FillWaves, and an empty cell holds a ShipInWave with a null ship and zero quantity.
        /// </summary>
        List<Ship> shipsInDefenderFleet;
        ShipInWave[][] shipsInDefenderWaves;
        List<Ship> shipsInAttackerFleet;
        ShipInWave[][] shipsInAttackerWaves;
        /// <summary>
        /// The constructor fills these lookups once. GetShipComponents and GetModuleComponents take
        /// the first entry for each type.
        /// </summary>
        ILookup<ModuleType, ModuleComponents> moduleComponentByType;
        ILookup<ShipType, ShipComponents> shipComponentByType;
        /// <summary>
        /// True while a round is being fought. Targeting and movement in Update run only then, but
        /// queued actions fire either way.
        /// </summary>
        private bool isBattleStarted;
        /// <summary>
        /// Counts the waves pushed this round. PushNextWave increments it before indexing, so it
        /// also gives the 1-based number of the latest wave.
        /// </summary>
        int currentWave = 0;
        /// <summary>
        /// Sums the damage dealt in the current round. A round that ends with zero damage ends the
        /// battle.
        /// </summary>
        double currentRoundDamage;
        /// <summary>
        /// Holds emulated time that has not yet been used up by whole steps.
        /// </summary>
        float deltaTimeSumm;
        IDbWorker DBWorker;

        /// <summary>
        /// Stores the participants and fills the component lookups, both fleet ship lists and any
        /// base module lists in one readonly dispatch. The loss dictionaries start empty and keep
        /// growing across all rounds.
        /// </summary>
        public Battle(bool isServer, IDbWorker dbWorker, uint emulationSpeed, int defenderUserId, int? defenderFleetId, int attackUserId, int? attackFleetId, int battleId)
        {
            BattleId = battleId;
            IsServer = isServer;
            DefenderUserId = defenderUserId;
            DefenderFleetId = defenderFleetId;
            AttackUserId = attackUserId;
            AttackFleetId = attackFleetId;
            DebugLog("BATTLE: " + string.Format("defU:{0}, defFl:{1}, attU:{2}, attFl{3}", defenderUserId, defenderFleetId ?? 0, attackUserId, attackFleetId ?? 0));
            AttackerLoss = new Dictionary<ShipType, double>();
            DefenderLoss = new Dictionary<ShipType, double>();
            AttackerModulesLoss = new Dictionary<ModuleType, long>();
            DefenderModulesLoss = new Dictionary<ModuleType, long>();
            DBWorker = dbWorker;
            this.emulationSpeed = emulationSpeed;
            PauseBetweenWavesSec = PauseBetweenWavesSec / emulationSpeed;
            DBWorker.DispatchReadonly((repo) =>
            {
                shipComponentByType = repo.ShipComponentsRepo.GetAll().ToList().ToLookup(x => x.Type);
                moduleComponentByType = repo.ModuleComponentsRepo.GetAll().ToList().ToLookup(x => x.Type);
                shipsInDefenderFleet = repo.ShipRepo.GetUserShipsInFleet(defenderUserId, defenderFleetId).ToList();
                shipsInAttackerFleet = repo.ShipRepo.GetUserShipsInFleet(attackUserId, attackFleetId).ToList();
                // Only a side without a fleet id fights from its base, so its modules are loaded
                // only then. Modules that map to neither an armament nor an armour type are
                // filtered out.
                if (!defenderFleetId.HasValue)
                {
                    modulesOfDefenderBase = repo.ModuleRepo.GetUserModules(defenderUserId).Where(x => GetArmamentTypeByModuleType(x.Type).HasValue || GetArmourTypeByModuleType(x.Type).HasValue).ToList();
                }
                if (!attackFleetId.HasValue)
                {
                    modulesOfAttackerBase = repo.ModuleRepo.GetUserModules(attackUserId).Where(x => GetArmamentTypeByModuleType(x.Type).HasValue || GetArmourTypeByModuleType(x.Type).HasValue).ToList();
                }
                return true;
            });
        }

        /// <summary>
        /// Places base modules before the first waves, so ships of the first wave can already meet
        /// module targets. Passing true skips the OnNextRoundStart hook.
        /// </summary>
        public void Start()
        {
            CreateModules();
            FillAndPushWaves(true);
        }

        /// <summary>
        /// Turns frame time into fixed steps. With emulationSpeed 2 and a 0.016 s frame, 0.032 s is
        /// added, three 0.01 s steps run and 0.002 s carries over. Each step fires due actions,
        /// then, while a round runs, lets modules shoot, lets every ship shoot and move, and checks
        /// whether the round has ended.
        /// </summary>
        public void Update(float deltaTimeSec)
        {
            float deltaTime = deltaTimeSec * emulationSpeed;
            deltaTimeSumm += deltaTime;
            if (deltaTimeSumm >= stepSizeSec)
            {
                // Only whole steps run, and the remainder stays in deltaTimeSumm for the next
                // call.
                int stepsCount = (int)(deltaTimeSumm / stepSizeSec);
                deltaTimeSumm %= stepSizeSec;
                for (int step = 0; step < stepsCount; step++)
                {
                    deltaTime = stepSizeSec;
                    // Iterates a copy because an invoked action can change the list:
                    // FillAndPushWaves adds actions and OnFinish clears them.
                    var ats = ActionsForDispatch.ToArray();
                    foreach (var at in ats)
                    {
                        // An action that reaches zero is removed before it is invoked, so it fires
                        // only once.
                        at.TimeLeft -= deltaTime;
                        if (at.TimeLeft <= 0)
                        {
                            ActionsForDispatch.Remove(at);
                            DebugLog("BATTLE: Осталось actions:" + ActionsForDispatch.Count);
                            at.Action.Invoke();
                        }
                    }

                    if (isBattleStarted)
                    {
                        // Each module group picks its target by coefficient alone: the enemy ship
                        // whose best of three armour types gives the highest value against the
                        // module's armament. A later ship with an equal coefficient does not
                        // replace an earlier one.
                        foreach (var moduleGroup in createdModules)
                        {
                            ShipInWave shipToAttack = null;
                            double optimalWeaponK = 0;
                            var enemyShips = createdShips.Where(x => x.IsDefender != moduleGroup.IsDefender);
                            foreach (var ship in enemyShips)
                            {
                                float dist = Vector3d.Distance(GetPosInGrid(moduleGroup.PosY, moduleGroup.LineIndex), GetPosInGrid(ship.PosY, ship.LineIndex));
                                var shipComp = GetShipComponents(ship.Ship.Type);
                                var modulArmType = GetArmamentTypeByModuleType(moduleGroup.ModuleGroup.Key);

                                double dmgMax = 0;
                                // Armour modules have no armament type, so dmgMax stays 0 and they
                                // never pick a target.
                                if (modulArmType.HasValue)
                                {
                                    var dmg0 = GetDamageCoef(modulArmType, shipComp.PrimaryArmourType);
                                    var dmg1 = GetDamageCoef(modulArmType, shipComp.SecondaryArmourType);
                                    var dmg2 = GetDamageCoef(modulArmType, shipComp.ExtraArmourType);
                                    dmgMax = Math.Max(Math.Max(dmg0, dmg1), dmg2);
                                }
                                if (dmgMax > optimalWeaponK)
                                {
                                    optimalWeaponK = dmgMax;
                                    shipToAttack = ship;
                                }
                            }
                            // A coefficient of zero means no ship was picked, which includes the
                            // case where no enemy ship is on the field.
                            if (optimalWeaponK > 0)
                            {
                                var atackedShip = shipToAttack;
                                var atackedShipComp = GetShipComponents(atackedShip.Ship.Type);
                                var atackedModuleComp = GetModuleComponents(moduleGroup.ModuleGroup.Key);
                                // The result is in ship units: the group's armament power times
                                // its unit count, set against the target's hit points times its
                                // quantity, as computed by CalcDamage.
                                double smgSum = CalcDamage(GetModuleArmamentPower(atackedModuleComp), moduleGroup.Quantity, atackedShip.Quantity, Calculator.CalcShipHitPoints(atackedShip.Ship, atackedShipComp, null, null), optimalWeaponK, deltaTime);
                                // Damage is capped at the remaining quantity so losses never
                                // exceed what was fielded. The excess is not passed on to another
                                // ship.
                                if (smgSum > atackedShip.Quantity)
                                    smgSum = atackedShip.Quantity;
                                currentRoundDamage += smgSum;
                                atackedShip.Quantity -= smgSum;
                                OnShoot(moduleGroup, atackedShip);
                                // The loss is booked to the side of the ship that was hit,
                                // fractional amounts included.
                                if (atackedShip.IsDefender)
                                    CreateOrAdd(DefenderLoss, atackedShipComp.Type, smgSum);
                                else
                                    CreateOrAdd(AttackerLoss, atackedShipComp.Type, smgSum);

                                // The label shows the count rounded up, so 0.3 remaining ships
                                // still shows as 1.
                                ChangeLabel(atackedShip, Math.Ceiling(atackedShip.Quantity).ToString());
                                if (atackedShip.Quantity <= 0)
                                {
                                    DestroyFlyingShip(atackedShip, true);
                                }

                            }
                        }

                        // Iterates a copy because ships are removed while others shoot. The
                        // Contains check skips ships already destroyed earlier in this step.
                        var shipsList = createdShips.ToArray();
                        foreach (var ship in shipsList)
                        {
                            if (!createdShips.Contains(ship))
                                continue;
                            var currentShipComp = GetShipComponents(ship.Ship.Type);
                            var enemies = createdShips.Where(x => x.IsDefender != ship.IsDefender);
                            // Only enemies ahead in the direction of travel count: those with
                            // greater PosY for a ship moving +1 and smaller PosY for one moving
                            // -1. Any enemy ahead, even one out of range, stops the ship from
                            // attacking modules in this step.
                            var nearEnemies = enemies.Where(x => x.PosY > ship.PosY);
                            if (ship.Direction < 0)
                            {
                                nearEnemies = enemies.Where(x => x.PosY < ship.PosY);
                            }


                            if (nearEnemies.Count() > 0)
                            {
                                #region ship attack

                                // There are three slots, for the primary, secondary and extra
                                // weapons. Each slot keeps, on its own, the in-range enemy with
                                // the best coefficient across that enemy's three armour types.
                                ShipInWave[] shipsToAttack = new ShipInWave[3];
                                double[] optimalWeaponsK = new double[3];
                                foreach (var enemy in nearEnemies)
                                {
                                    float dist = Vector3d.Distance(GetPosInGrid(ship.PosY, ship.LineIndex), GetPosInGrid(enemy.PosY, enemy.LineIndex));
                                    // Range uses the primary armament's radius times ten for all
                                    // three weapons.
                                    double radius = 10 * Calculator.GetArmamentRadius(currentShipComp.PrimaryArmamentType);
                                    if (dist <= radius)
                                    {
                                        var enemyShipComp = GetShipComponents(enemy.Ship.Type);
                                        var dmg0 = GetDamageCoef(currentShipComp.PrimaryArmamentType, enemyShipComp.PrimaryArmourType);
                                        var dmg1 = GetDamageCoef(currentShipComp.PrimaryArmamentType, enemyShipComp.SecondaryArmourType);
                                        var dmg2 = GetDamageCoef(currentShipComp.PrimaryArmamentType, enemyShipComp.ExtraArmourType);
                                        var dmg3 = GetDamageCoef(currentShipComp.SecondaryArmamentType, enemyShipComp.PrimaryArmourType);
                                        var dmg4 = GetDamageCoef(currentShipComp.SecondaryArmamentType, enemyShipComp.SecondaryArmourType);
                                        var dmg5 = GetDamageCoef(currentShipComp.SecondaryArmamentType, enemyShipComp.ExtraArmourType);
                                        var dmg6 = GetDamageCoef(currentShipComp.ExtraArmamentType, enemyShipComp.PrimaryArmourType);
                                        var dmg7 = GetDamageCoef(currentShipComp.ExtraArmamentType, enemyShipComp.SecondaryArmourType);
                                        var dmg8 = GetDamageCoef(currentShipComp.ExtraArmamentType, enemyShipComp.ExtraArmourType);
                                        var dmgMax1 = Math.Max(Math.Max(dmg0, dmg1), dmg2);
                                        var dmgMax2 = Math.Max(Math.Max(dmg3, dmg4), dmg5);
                                        var dmgMax3 = Math.Max(Math.Max(dmg6, dmg7), dmg8);
                                        if (dmgMax1 > optimalWeaponsK[0])
                                        {
                                            optimalWeaponsK[0] = dmgMax1;
                                            shipsToAttack[0] = enemy;
                                        }
                                        if (dmgMax2 > optimalWeaponsK[1])
                                        {
                                            optimalWeaponsK[1] = dmgMax2;
                                            shipsToAttack[1] = enemy;
                                        }
                                        if (dmgMax3 > optimalWeaponsK[2])
                                        {
                                            optimalWeaponsK[2] = dmgMax3;
                                            shipsToAttack[2] = enemy;
                                        }
                                    }
                                }

                                // A slot with coefficient 0 has no weapon or no target and is
                                // skipped.
                                for (int i = 0; i < optimalWeaponsK.Count(); i++)
                                {
                                    double optimalWeaponK = optimalWeaponsK[i];
                                    if (optimalWeaponK > 0)
                                    {
                                        var atackedShip = shipsToAttack[i];
                                        var atackedShipComp = GetShipComponents(atackedShip.Ship.Type);
                                        // The inline array picks the base damage stat that matches
                                        // slot i before passing it, with the ship, to
                                        // Calculator.CalcShipWeaponPower.
                                        var weaponPower = Calculator.CalcShipWeaponPower(ship.Ship, new long[] { currentShipComp.PrimaryDmg, currentShipComp.SecondaryDmg, currentShipComp.ExtraDmg }[i], null, null);

                                        double smgSum = CalcDamage(weaponPower, ship.Quantity, atackedShip.Quantity, Calculator.CalcShipHitPoints(atackedShip.Ship, atackedShipComp, null, null), optimalWeaponK, deltaTime);
                                        if (smgSum > atackedShip.Quantity)
                                            smgSum = atackedShip.Quantity;
                                        currentRoundDamage += smgSum;
                                        atackedShip.Quantity -= smgSum;
                                        OnShoot(ship, atackedShip, i);
                                        if (atackedShip.IsDefender)
                                            CreateOrAdd(DefenderLoss, atackedShipComp.Type, smgSum);
                                        else
                                            CreateOrAdd(AttackerLoss, atackedShipComp.Type, smgSum);

                                        ChangeLabel(atackedShip, Math.Ceiling(atackedShip.Quantity).ToString());
                                        if (atackedShip.Quantity <= 0)
                                        {
                                            DestroyFlyingShip(atackedShip, true);
                                        }
                                    }
                                }

                                #endregion
                            }
                            else
                            {
                                #region module attack

                                // With no enemy ship ahead, the ship attacks modules. Every
                                // in-range enemy module overwrites all three slots, so the last
                                // in-range module in createdModules becomes the target of every
                                // weapon, each using its own coefficient against that module's
                                // armour type.
                                ModuleInBattle[] modulsToAttack = new ModuleInBattle[3];
                                var optimalWeaponsK = new double[3];
                                var enemyModules = createdModules.Where(x => x.IsDefender != ship.IsDefender);
                                foreach (var enemy in enemyModules)
                                {
                                    float dist = Vector3d.Distance(GetPosInGrid(ship.PosY, ship.LineIndex), GetPosInGrid(enemy.PosY, enemy.LineIndex));
                                    double radius = 10 * Calculator.GetArmamentRadius(currentShipComp.PrimaryArmamentType);
                                    if (dist <= radius)
                                    {
                                        var enemyModuleComp = GetModuleComponents(enemy.ModuleGroup.Key);
                                        // Armament modules have no armour type, so GetDamageCoef
                                        // returns 1 against them.
                                        var enemyModuleArmType = GetArmourTypeByModuleType(enemyModuleComp.Type);
                                        var dmg0 = GetDamageCoef(currentShipComp.PrimaryArmamentType, enemyModuleArmType);
                                        var dmg1 = GetDamageCoef(currentShipComp.SecondaryArmamentType, enemyModuleArmType);
                                        var dmg2 = GetDamageCoef(currentShipComp.ExtraArmamentType, enemyModuleArmType);
                                        optimalWeaponsK[0] = dmg0;
                                        optimalWeaponsK[1] = dmg1;
                                        optimalWeaponsK[2] = dmg2;
                                        modulsToAttack[0] = enemy;
                                        modulsToAttack[1] = enemy;
                                        modulsToAttack[2] = enemy;
                                    }
                                }

                                for (int i = 0; i < optimalWeaponsK.Count(); i++)
                                {
                                    var optimalWeaponK = optimalWeaponsK[i];
                                    if (optimalWeaponK > 0)
                                    {
                                        var attackedModule = modulsToAttack[i];
                                        var atackedModuleComp = GetModuleComponents(attackedModule.ModuleGroup.Key);
                                        // Only armour modules have armour power. An armament
                                        // module yields 0 here, and CalcDamage then divides by 1
                                        // instead.
                                        var atackedModuleArmPower = GetModuleArmourPower(atackedModuleComp);
                                        var weaponPower = Calculator.CalcShipWeaponPower(ship.Ship, new long[] { currentShipComp.PrimaryDmg, currentShipComp.SecondaryDmg, currentShipComp.ExtraDmg }[i], null, null);
                                        // Here the result counts as hit points taken from the
                                        // group's shared pool, not as units.
                                        double smgSum = CalcDamage(weaponPower, ship.Quantity, attackedModule.Quantity, atackedModuleArmPower, optimalWeaponK, deltaTime);
                                        // The cap keeps the pool from going below zero.
                                        if (smgSum > attackedModule.HitPoints)
                                            smgSum = attackedModule.HitPoints;
                                        currentRoundDamage += smgSum;
                                        attackedModule.HitPoints -= smgSum;
                                        OnShoot(ship, attackedModule, i);
                                        // An exhausted pool costs at least one unit, never more
                                        // than the group still has. The pool is then refilled to
                                        // one unit's full hit points for the next unit.
                                        if (attackedModule.HitPoints <= 0)
                                        {
                                            long deathCount = 1;
                                            if (attackedModule.HitPoints < 0)
                                            {
                                                deathCount = (long)(((attackedModule.HitPoints / atackedModuleComp.HitPoints) * -1) + 1);
                                            }
                                            if (deathCount > attackedModule.Quantity)
                                                deathCount = attackedModule.Quantity;

                                            if (attackedModule.IsDefender)
                                                CreateOrAdd(DefenderModulesLoss, atackedModuleComp.Type, deathCount);
                                            else
                                                CreateOrAdd(AttackerModulesLoss, atackedModuleComp.Type, deathCount);
                                            attackedModule.Quantity -= deathCount;
                                            attackedModule.HitPoints = atackedModuleComp.HitPoints;
                                        }
                                        // The label shows the current unit's whole hit points and
                                        // the unit count in brackets.
                                        ChangeLabel(attackedModule, (long)attackedModule.HitPoints + " " + "[" + attackedModule.Quantity + "]");
                                        if (attackedModule.Quantity <= 0)
                                        {
                                            DestroyCreatedModule(attackedModule, true);
                                        }
                                    }
                                }

                                #endregion
                            }

                            // Once one side has nothing left, surviving ships gain 1000 speed per
                            // emulated second. They leave the field quickly and the round can end.
                            if (IsShipsAndModulesOfOneTeamIsDead())
                            {
                                ship.Speed += deltaTime * 1000;
                            }

                            // Position advances by speed times BattleShipSpeedCoeff per step in
                            // the ship's direction. A ship that passes either edge leaves the
                            // field without counting as a death.
                            ship.PosY += (float)(deltaTime * ship.Speed * SharedConstants.BattleShipSpeedCoeff) * ship.Direction;
                            if (ship.PosY > SharedConstants.BattleFieldSize || ship.PosY < 0)
                            {
                                DestroyFlyingShip(ship, false);
                            }
                            else
                            {
                                ShipObjPositionChanged(ship);
                            }
                        }
                        // A round ends only when every wave has been pushed and no ship remains on
                        // the field. The server calls SetUserReadyState first and ends the round
                        // only when both flags are set, retrying each step until then. A client
                        // ends the round at once.
                        if (createdShips.Count == 0 && currentWave >= SharedConstants.WavesTotal)
                        {
                            if (IsServer)
                            {
                                SetUserReadyState();
                                if (IsAttackerReadyToNextRound && IsDefenderReadyToNextRound)
                                {
                                    OnRoundEnd();
                                }
                            }
                            else
                            {
                                OnRoundEnd();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a round. It resets the ready flags, clears leftover ships, and reloads both
        /// fleets so that losses saved by OnRoundEnd take effect. It then gives tactics positions
        /// to ships that lack them, builds the grids, pushes wave 1 immediately and queues the
        /// remaining waves.
        /// </summary>
        public void FillAndPushWaves(bool isFirstRound)
        {
            IsAttackerReadyToNextRound = false;
            IsDefenderReadyToNextRound = false;
            if (!isFirstRound)
            {
                OnNextRoundStart();
            }

            DebugLog("BATTLE: Push waves");
            // Drops partial-step time so the new round begins on a fresh step.
            deltaTimeSumm = 0;
            DestroyAllFlyingShips();
            currentWave = 0;
            // Set before the first wave appears, so the next Update step already fights.
            isBattleStarted = true;
            DBWorker.DispatchReadonly((repo) =>
            {
                shipsInDefenderFleet = repo.ShipRepo.GetUserShipsInFleet(DefenderUserId, DefenderFleetId).ToList();
                shipsInAttackerFleet = repo.ShipRepo.GetUserShipsInFleet(AttackUserId, AttackFleetId).ToList();
                return true;
            });

            SetShipsAutoTacticsPositions(shipsInDefenderFleet);
            SetShipsAutoTacticsPositions(shipsInAttackerFleet);
            FillWaves();
            PushNextWave();

            // Wave 1 is already on the field. Waves 2 to WavesTotal are queued one, two and more
            // pauses from now, and each call to PushNextWave takes the next grid row.
            for (int i = 1; i < SharedConstants.WavesTotal; i++)
            {
                DebugLog("BATTLE: Add action: after sec " + i * PauseBetweenWavesSec);
                ActionsForDispatch.Add(new ActionByTime(() => { PushNextWave(); }, i * PauseBetweenWavesSec));
            }
        }

        /// <summary>
        /// Builds both [wave][line] grids from the stored tactics positions, one cell per wave row
        /// and attack line. Every cell gets a ShipInWave, so later code can index any cell safely.
        /// Speed comes from Calculator.CalcShipSpeed with the owner's technology for that ship type
        /// and the owner's speed bonuses.
        /// </summary>
        private void FillWaves()
        {
            DBWorker.DispatchWrite((repo) =>
            {
                #region Defenders Shipis

                shipsInDefenderWaves = new ShipInWave[SharedConstants.WavesTotal][];
                for (int rowInd = 0; rowInd < SharedConstants.WavesTotal; rowInd++)
                {
                    shipsInDefenderWaves[rowInd] = new ShipInWave[SharedConstants.AttackLinesTotal];
                    for (int cellInd = 0; cellInd < SharedConstants.AttackLinesTotal; cellInd++)
                    {
                        var tacticsPosition = repo.ShipTacticsPositionRepo.GetShipTacticsInCell(DefenderUserId, DefenderFleetId, rowInd, cellInd);

                        double speed = 0;
                        var ship = tacticsPosition == null ? null : shipsInDefenderFleet.FirstOrDefault(x => x.Id == tacticsPosition.ShipId);
                        if (ship != null)
                        {
                            var shipComp = repo.ShipComponentsRepo.GetByType(ship.Type);
                            var tech = repo.UserResearchedTechnologyRepo.GetByUserAndTechId(ship.UserId, shipComp.ReqTechnologyId);
                            var bonusesOnSpeed = repo.UserBonusRepo.GetUserUserBonusesByType(ship.UserId, BonusType.IncreaseShipsSpeed).ToList();
                            speed = Calculator.CalcShipSpeed(ship, shipComp, tech, bonusesOnSpeed);
                        }

                        // Quantity comes from the tactics position rather than the ship record, so
                        // a ship spread over several cells fights as several groups.
                        double quantity = tacticsPosition == null ? 0 : tacticsPosition.Quantity;
                        // Direction decides the starting edge in CreateShip: when
                        // isDefenderOnBottomOfTheScreen is true, defenders move +1 from the bottom
                        // and attackers the opposite way.
                        if (isDefenderOnBottomOfTheScreen)
                            shipsInDefenderWaves[rowInd][cellInd] = new ShipInWave(1) { Speed = speed, IsDefender = true, Ship = ship, Quantity = quantity };
                        else
                            shipsInDefenderWaves[rowInd][cellInd] = new ShipInWave(-1) { Speed = speed, IsDefender = true, Ship = ship, Quantity = quantity };
                    }
                }

                #endregion

                #region Attacker shipq

                shipsInAttackerWaves = new ShipInWave[SharedConstants.WavesTotal][];
                for (int rowInd = 0; rowInd < SharedConstants.WavesTotal; rowInd++)
                {
                    shipsInAttackerWaves[rowInd] = new ShipInWave[SharedConstants.AttackLinesTotal];
                    for (int cellInd = 0; cellInd < SharedConstants.AttackLinesTotal; cellInd++)
                    {
                        var tacticsPosition = repo.ShipTacticsPositionRepo.GetShipTacticsInCell(AttackUserId, AttackFleetId, rowInd, cellInd);

                        double speed = 0;
                        var ship = tacticsPosition == null ? null : shipsInAttackerFleet.FirstOrDefault(x => x.Id == tacticsPosition.ShipId);
                        if (ship != null)
                        {
                            var shipComp = repo.ShipComponentsRepo.GetByType(ship.Type);
                            var tech = repo.UserResearchedTechnologyRepo.GetByUserAndTechId(ship.UserId, shipComp.ReqTechnologyId);
                            var bonusesOnSpeed = repo.UserBonusRepo.GetUserUserBonusesByType(ship.UserId, BonusType.IncreaseShipsSpeed).ToList();
                            speed = Calculator.CalcShipSpeed(ship, shipComp, tech, bonusesOnSpeed);
                        }

                        double quantity = tacticsPosition == null ? 0 : tacticsPosition.Quantity;
                        if (isDefenderOnBottomOfTheScreen)
                            shipsInAttackerWaves[rowInd][cellInd] = new ShipInWave(-1) { Speed = speed, IsDefender = false, Ship = ship, Quantity = quantity };
                        else
                            shipsInAttackerWaves[rowInd][cellInd] = new ShipInWave(1) { Speed = speed, IsDefender = false, Ship = ship, Quantity = quantity };
                    }
                }

                #endregion
            });
        }

        /// <summary>
        /// Reads row currentWave-1 after the increment, so the first call uses row 0. It must run
        /// at most WavesTotal times per round, and FillAndPushWaves queues exactly WavesTotal-1
        /// calls after the first one.
        /// </summary>
        private void PushNextWave()
        {
            currentWave++;
            DebugLog("BATTLE: CreateWave: " + currentWave);
            var defShips = shipsInDefenderWaves[currentWave - 1];
            var atacShips = shipsInAttackerWaves[currentWave - 1];
            for (int lineInd = 0; lineInd < SharedConstants.AttackLinesTotal; lineInd++)
            {
                // Defender and attacker cells of the same line enter together, and CreateShip
                // skips empty cells.
                CreateShip(defShips[lineInd], lineInd);
                CreateShip(atacShips[lineInd], lineInd);

            }
        }

        /// <summary>
        /// Stops combat, saves what the round cost both sides, then decides whether the battle ends
        /// or another round follows.
        /// </summary>
        private void OnRoundEnd()
        {
            isBattleStarted = false;
            DBWorker.DispatchWrite((repo) =>
            {
                #region Damage to ship tactic positions
                {
                    var shipTacticPositions = repo.ShipTacticsPositionRepo.GetShipsTacticsByFleet(AttackUserId, AttackFleetId);
                    foreach (var spObj in shipTacticPositions)
                    {

                        // Loss is the stored quantity minus what remains in the matching grid
                        // cell. Example: a position of 10 with 6.4 left gives a loss of 3.6, so
                        // the position becomes 6.4 and the ship record drops by 3.6. A position or
                        // ship at zero or below is deleted.
                        double loss = spObj.Quantity - shipsInAttackerWaves[spObj.WaveRowIndex][spObj.WaveColumnIndex].Quantity;
                        spObj.Quantity -= loss;
                        if (spObj.Quantity <= 0)
                        {
                            repo.ShipTacticsPositionRepo.Delete(spObj);
                        }
                        else
                        {
                            repo.ShipTacticsPositionRepo.AddOrUpdate(spObj);
                        }

                        var ship = repo.ShipRepo.GetById(spObj.ShipId);
                        if (ship != null)
                        {
                            ship.Quantity -= loss;
                            if (ship.Quantity <= 0)
                            {
                                repo.ShipRepo.Delete(ship);
                            }
                            else
                            {
                                repo.ShipRepo.AddOrUpdate(ship);
                            }
                        }
                    }
                }

                {
                    var shipTacticPositions = repo.ShipTacticsPositionRepo.GetShipsTacticsByFleet(DefenderUserId, DefenderFleetId);
                    foreach (var spObj in shipTacticPositions)
                    {
                        double loss = spObj.Quantity - shipsInDefenderWaves[spObj.WaveRowIndex][spObj.WaveColumnIndex].Quantity;
                        spObj.Quantity -= loss;
                        if (spObj.Quantity <= 0)
                        {
                            repo.ShipTacticsPositionRepo.Delete(spObj);
                        }
                        else
                        {
                            repo.ShipTacticsPositionRepo.AddOrUpdate(spObj);
                        }

                        var ship = repo.ShipRepo.GetById(spObj.ShipId);
                        if (ship != null)
                        {
                            ship.Quantity -= loss;
                            if (ship.Quantity <= 0)
                            {
                                repo.ShipRepo.Delete(ship);
                            }
                            else
                            {
                                repo.ShipRepo.AddOrUpdate(ship);
                            }
                        }
                    }
                }

                #endregion Damage to ship tactic positions

                // Destroyed groups are included so their lost units are deleted too. The side
                // comes from the owner of the group's first module. The number deleted is the
                // stored count minus the remaining quantity, so 5 stored and 3 remaining removes
                // the first 2 in the list.
                foreach (var moduleGroup in createdModules.Concat(destroyedModules))
                {
                    long deathCount = 0;
                    var allModules = new List<Module>();
                    if (moduleGroup.ModuleGroup.First().UserId == DefenderUserId)
                    {
                        allModules = repo.ModuleRepo.GetUserModulesOfType(DefenderUserId, moduleGroup.ModuleGroup.Key).ToList();
                        deathCount = allModules.Count - moduleGroup.Quantity;
                    }
                    else
                    {
                        allModules = repo.ModuleRepo.GetUserModulesOfType(AttackUserId, moduleGroup.ModuleGroup.Key).ToList();
                        deathCount = allModules.Count - moduleGroup.Quantity;
                    }

                    DebugLog("modules deathCount: " + deathCount);
                    DebugLog("moduleGroup.Quantity: " + moduleGroup.Quantity);
                    DebugLog("moduleGroupType: " + moduleGroup.ModuleGroup.Key.ToString());
                    for (int i = 0; i < deathCount; i++)
                    {
                        var module = allModules.First();
                        repo.ModuleRepo.Delete(module);
                        allModules.Remove(module);

                    }
                }
            });

            // The battle ends when one side is wiped out, when no damage was dealt this round, or
            // after MaxRounds. The order of these checks only decides which log line appears.
            if (IsShipsAndModulesOfOneTeamIsDead())
            {
                DebugLog("BATTLE: finish: no ships");
                OnFinish();
            }
            else if (currentRoundDamage == 0)
            {
                DebugLog("BATTLE: finish: no dmg");
                OnFinish();
            }
            else if (currentRound == SharedConstants.MaxRounds)
            {
                DebugLog("BATTLE: finish: max round");
                OnFinish();
            }
            else
            {
                // Otherwise the next round follows. Damage is reset here so the zero-damage check
                // applies to the new round alone.
                currentRound++;
                DebugLog("BATTLE: currentRound: " + currentRound);
                currentRoundDamage = 0;
                if (IsServer)
                {
                    // Only the server queues the next round, PauseBetweeenRounds of step time
                    // later. A client only gets its hook.
                    ActionsForDispatch.Add(new ActionByTime(() => FillAndPushWaves(false), SharedConstants.PauseBetweeenRounds));
                    OnRoundEndOnServer();
                }
                else
                {
                    OnRoundEndOnClient();
                }
            }
        }

        /// <summary>
        /// Settles the battle in one write dispatch. It picks the winner from the remaining ships,
        /// deletes, pushes back or relocates the loser, clears battle flags, applies rating
        /// changes, moves loot and fills BattleResult. It then calls Finish and raises
        /// OnFinishEvent.
        /// </summary>
        private void OnFinish()
        {
            // Clears any pending wave or round actions so they cannot fire after the battle is
            // settled.
            ActionsForDispatch.Clear();
            DBWorker.DispatchWrite((repo) =>
            {
                this.BattleResult = new RequestResults.BattleOutputParams();

                var attackerUser = repo.UserRepo.GetById(AttackUserId);
                var defenderUser = repo.UserRepo.GetById(DefenderUserId);
                User winnerUser = null;

                var attackerFleet = repo.FleetRepo.GetById(AttackFleetId ?? 0);
                var defendersFleet = repo.FleetRepo.GetById(DefenderFleetId ?? 0);
                BattleResult.AttackerUser = attackerUser;
                BattleResult.DefenderUser = defenderUser;

                // The defender wins if any ship quantity remains anywhere in its grid, and base
                // modules alone do not count. Otherwise the attacker is the winner.
                var isDefenderWin = shipsInDefenderWaves.Sum(x => x.Sum(y => y.Quantity)) > 0;
                var isAttackerWithoutShips = shipsInAttackerWaves.Sum(x => x.Sum(y => y.Quantity)) <= 0;

                bool isAttackerDestroyed = false;
                bool isDefendersFleetDestroyed = false;

                // Winner and loser are decided only when the attacker came with a fleet. Otherwise
                // BattleResult.AttackerFleet is null and winnerUser stays null.
                if (AttackFleetId.HasValue)
                {
                    BattleResult.AttackerFleet = attackerFleet;
                    if (isDefenderWin)
                    {
                        #region Defender Win
                        DebugLog("BATTLE: #defender win");
                        winnerUser = defenderUser;
                        if (isAttackerWithoutShips)
                        {
                            DebugLog("BATTLE: #attacker destroyed");
                            isAttackerDestroyed = true;
                            // Fleets following the deleted fleet are detached first, so none keeps
                            // pointing at it.
                            var followeFleets = repo.FleetRepo.GetFollowerFleets(attackerFleet.Id).ToList();
                            foreach (var ff in followeFleets)
                            {
                                ff.FollowFleetId = null;
                                repo.FleetRepo.AddOrUpdate(ff);
                            }
                            repo.FleetRepo.Delete(attackerFleet);
                        }
                        else
                        {
                            DebugLog("BATTLE: #attacker not destroyed");
                            // A beaten attacker that still has ships is moved 2 units on each axis
                            // and loses its destination, origin and follow target.
                            attackerFleet.CoordX += 2f;
                            attackerFleet.CoordY += 2f;
                            attackerFleet.DestCoordX = null;
                            attackerFleet.DestCoordY = null;
                            attackerFleet.InitCoordX = null;
                            attackerFleet.InitCoordY = null;
                            attackerFleet.FollowFleetId = null;
                            repo.FleetRepo.AddOrUpdate(attackerFleet);
                        }
                        #endregion Defender Win
                    }
                    else
                    {
                        #region Attacker Win
                        DebugLog("BATTLE: #attacker win");
                        winnerUser = attackerUser;
                        // The defender fought from its base, so the base is relocated instead of
                        // deleted.
                        if (!DefenderFleetId.HasValue)
                        {
                            DebugLog("BATTLE: #defender base destroyed");
                            // A random free yellow giant in the defender's galaxy is preferred,
                            // with 24 hours of protection. If none is free, the user gets random
                            // coordinates in [0, GalaxyMapSize) with no star, from a Random seeded
                            // by BattleId, so the same battle gives the same spot.
                            var freeStars = repo.StarRepo.GetNotOccupiedYellowGiantsInGalaxy(defenderUser.GalaxyId).ToList();
                            if (freeStars.Count > 0)
                            {
                                var randStar = Utils.SelectRandomItem(freeStars);
                                defenderUser.StarId = randStar.Id;
                                defenderUser.CoordX = (float)randStar.CoordX;
                                defenderUser.CoordY = (float)randStar.CoordY;
                                defenderUser.ProtectionEndDate = DateTime.Now.AddHours(24);
                            }
                            else
                            {
                                Random r = new Random(this.BattleId);
                                defenderUser.StarId = null;
                                defenderUser.CoordX = (float)(r.Next(0, SharedConstants.GalaxyMapSize) + r.NextDouble());
                                defenderUser.CoordY = (float)(r.Next(0, SharedConstants.GalaxyMapSize) + r.NextDouble());
                            }
                            defenderUser.DestCoordX = null;
                            defenderUser.DestCoordY = null;
                            defenderUser.InitCoordX = null;
                            defenderUser.InitCoordY = null;
                            repo.UserRepo.AddOrUpdate(defenderUser);
                        }
                        else
                        {
                            DebugLog("BATTLE: #defender fleet destroyed");
                            isDefendersFleetDestroyed = true;
                            var followeFleets = repo.FleetRepo.GetFollowerFleets(defendersFleet.Id).ToList();
                            foreach (var ff in followeFleets)
                            {
                                ff.FollowFleetId = null;
                                repo.FleetRepo.AddOrUpdate(ff);
                            }
                            repo.FleetRepo.Delete(defendersFleet);
                        }
                        #endregion
                    }
                }
                else
                {
                    BattleResult.AttackerFleet = null;
                }

                if (DefenderFleetId.HasValue)
                {
                    BattleResult.DefenderFleet = defendersFleet;
                }
                else
                {
                    BattleResult.DefenderFleet = null;
                }

                // A surviving fleet clears its own battle flag. For a base or a destroyed fleet,
                // the user record carries the flag and is cleared instead.
                if (DefenderFleetId.HasValue && !isDefendersFleetDestroyed)
                {
                    defendersFleet.IsInBattle = false;
                    defendersFleet.FollowFleetId = null;
                    repo.FleetRepo.AddOrUpdate(defendersFleet);
                }
                else
                {
                    defenderUser.IsInBattle = false;
                    repo.UserRepo.AddOrUpdate(defenderUser);
                }

                if (AttackFleetId.HasValue && !isAttackerDestroyed)
                {
                    attackerFleet.IsInBattle = false;
                    attackerFleet.FollowFleetId = null;
                    repo.FleetRepo.AddOrUpdate(attackerFleet);
                }
                else
                {
                    attackerUser.IsInBattle = false;
                    repo.UserRepo.AddOrUpdate(attackerUser);
                }

                // Each lost attacker ship costs its rating value, each lost defender ship a fifth
                // of it, and each lost defender module its full module value. The winner then
                // gains what the loser lost. Example: the attacker loses 3 ships worth 10 each
                // (-30) and the defender 5 worth 10 each (-10); if the defender wins, its change
                // becomes -10 + 30 = +20.
                long attRatingChange = 0;
                long defRatingChange = 0;
                foreach (var item in AttackerLoss)
                {
                    // Survivor counts are read after OnRoundEnd has saved its losses, so they are
                    // post-battle numbers.
                    var survived = repo.ShipRepo.GetUserShipsInFleetByType(AttackUserId, AttackFleetId, item.Key);
                    var attackeSurvived = survived.Sum(x => x.Quantity);
                    BattleResult.AttackerLostShips.Add(item.Key, new RequestResults.BattleOutputParams.LostAndSurivied(item.Value, attackeSurvived));
                    var shipComponent = repo.ShipComponentsRepo.GetByType(item.Key);
                    var tech = repo.UserResearchedTechnologyRepo.GetByUserAndTechId(AttackUserId, shipComponent.ReqTechnologyId);
                    var bonusesOnRating = repo.UserBonusRepo.GetUserUserBonusesByType(AttackUserId, BonusType.IncreaseAddedRatingPts).ToList();
                    attRatingChange -= (long)(item.Value * Calculator.CalcShipAddedRatingPts(null, 1, shipComponent, tech, bonusesOnRating));
                }
                foreach (var item in DefenderLoss)
                {
                    var survivedShips = repo.ShipRepo.GetUserShipsInFleetByType(DefenderUserId, DefenderFleetId, item.Key);
                    var defenderSurvived = survivedShips.Sum(x => x.Quantity);
                    BattleResult.DefenderLostShips.Add(item.Key, new RequestResults.BattleOutputParams.LostAndSurivied(item.Value, defenderSurvived));
                    var shipComponent = repo.ShipComponentsRepo.GetByType(item.Key);
                    var tech = repo.UserResearchedTechnologyRepo.GetByUserAndTechId(DefenderUserId, shipComponent.ReqTechnologyId);
                    var bonusesOnRating = repo.UserBonusRepo.GetUserUserBonusesByType(DefenderUserId, BonusType.IncreaseAddedRatingPts).ToList();
                    defRatingChange -= (long)(0.2 * (item.Value * Calculator.CalcShipAddedRatingPts(null, 1, shipComponent, tech, bonusesOnRating)));
                }
                foreach (var item in DefenderModulesLoss)
                {
                    var survived = repo.ModuleRepo.GetUserModulesOfType(DefenderUserId, item.Key);
                    var defenderSurvived = survived.Count();
                    BattleResult.DefenderLostModules.Add(item.Key, new RequestResults.BattleOutputParams.LostAndSurivied(item.Value, defenderSurvived));
                    var moduleComponent = repo.ModuleComponentsRepo.GetByType(item.Key);
                    var bonusesOnRating = repo.UserBonusRepo.GetUserUserBonusesByType(DefenderUserId, BonusType.IncreaseAddedRatingPts).ToList();
                    defRatingChange -= item.Value * Calculator.CalcModuleAddedRatingPts(null, moduleComponent, bonusesOnRating);
                }

                // The loser is the defender unless the defender is the winner.
                var loserUser = defenderUser;
                if (winnerUser == defenderUser)
                {
                    loserUser = attackerUser;
                }
                if (winnerUser == defenderUser)
                {
                    defRatingChange -= attRatingChange;
                }
                else
                {
                    attRatingChange -= defRatingChange;
                }
                attackerUser.RatingOverall += attRatingChange;
                repo.UserRepo.AddOrUpdate(attackerUser);
                defenderUser.RatingOverall += defRatingChange;
                repo.UserRepo.AddOrUpdate(defenderUser);

                BattleResult.AttackerRatingPts = attRatingChange;
                BattleResult.DefenderRatingPts = defRatingChange;
                BattleResult.WinnerUser = winnerUser;
                BattleResult.LoserUser = loserUser;

                long lootAlloys = 0;
                long lootDarkMatter = 0;
                long lootElectronics = 0;
                long lootHelium = 0;
                long lootSilver = 0;
                long impLootedWithCardLoot = 0;
                // Gives the share of the loser's ships lost over all recorded types: 30 lost and
                // 70 surviving gives 0.3, and that share of the loser's cargo becomes loot. With
                // no recorded losses the sum is zero and the share stays 1.
                var deflostPoints = BattleResult.DefenderLostShips.Sum(x => x.Value.Lost);
                var defsurvivedPoints = BattleResult.DefenderLostShips.Sum(x => x.Value.Survived);
                var defSumPoints = deflostPoints + defsurvivedPoints;
                double defAlreadyLostShipsSped = 1;
                if (defSumPoints != 0)
                {
                    defAlreadyLostShipsSped = deflostPoints / defSumPoints;
                }

                var attLostPoints = BattleResult.AttackerLostShips.Sum(x => x.Value.Lost);
                var attSurvivedPts = BattleResult.AttackerLostShips.Sum(x => x.Value.Survived);
                var attSumPoints = attLostPoints + attSurvivedPts;
                double attAlreadyLostShipsSped = 1;
                if (attSumPoints != 0)
                {
                    attAlreadyLostShipsSped = attLostPoints / attSumPoints;
                }

                // Against a fleet, the loot is that share of each warehouse resource. A surviving
                // fleet is debited here; a destroyed fleet instead triggers the card or imperial
                // reward.
                if (winnerUser == defenderUser)
                {
                    lootAlloys = (long)(attackerFleet.AlloysInWarehouse * attAlreadyLostShipsSped);
                    lootDarkMatter = (long)(attackerFleet.DarkMatterInWarehouse * attAlreadyLostShipsSped);
                    lootElectronics = (long)(attackerFleet.ElectronicsInWarehouse * attAlreadyLostShipsSped);
                    lootHelium = (long)(attackerFleet.HeliumInWarehouse * attAlreadyLostShipsSped);
                    lootSilver = (long)(attackerFleet.SilverInWarehouse * attAlreadyLostShipsSped);
                    if (!isAttackerDestroyed)
                    {
                        attackerFleet.AlloysInWarehouse -= lootAlloys;
                        attackerFleet.DarkMatterInWarehouse -= lootDarkMatter;
                        attackerFleet.ElectronicsInWarehouse -= lootElectronics;
                        attackerFleet.HeliumInWarehouse -= lootHelium;
                        attackerFleet.SilverInWarehouse -= lootSilver;
                        repo.FleetRepo.AddOrUpdate(attackerFleet);
                    }
                    else
                    {
                        impLootedWithCardLoot = GiveCardOrImpToWinnerUser(repo, defenderUser, attackerUser, BattleResult.AttackerLostShips);
                    }
                }
                else if (defendersFleet != null)
                {
                    lootAlloys = (long)(defendersFleet.AlloysInWarehouse * defAlreadyLostShipsSped);
                    lootDarkMatter = (long)(defendersFleet.DarkMatterInWarehouse * defAlreadyLostShipsSped);
                    lootElectronics = (long)(defendersFleet.ElectronicsInWarehouse * defAlreadyLostShipsSped);
                    lootHelium = (long)(defendersFleet.HeliumInWarehouse * defAlreadyLostShipsSped);
                    lootSilver = (long)(defendersFleet.SilverInWarehouse * defAlreadyLostShipsSped);
                    if (!isDefendersFleetDestroyed)
                    {
                        defendersFleet.AlloysInWarehouse -= lootAlloys;
                        defendersFleet.DarkMatterInWarehouse -= lootDarkMatter;
                        defendersFleet.ElectronicsInWarehouse -= lootElectronics;
                        defendersFleet.HeliumInWarehouse -= lootHelium;
                        defendersFleet.SilverInWarehouse -= lootSilver;
                        repo.FleetRepo.AddOrUpdate(defendersFleet);
                    }
                    else
                    {
                        impLootedWithCardLoot = GiveCardOrImpToWinnerUser(repo, attackerUser, defenderUser, BattleResult.DefenderLostShips);
                    }
                }
                else if (defendersFleet == null)//защитник - это база и он не обороняется
                {
                    // A base loses only what lies above its protected warehouse capacity, summed
                    // over every resource type. Example: a total of 1000 with 400 protected gives
                    // a multiplier of 0.6, so 500 alloys with a loss share of 0.5 yields 150 loot.
                    // At or below the protected amount nothing is taken.
                    var protectedWarehouse = ((ResourceType[])Enum.GetValues(typeof(ResourceType))).Sum(resourceType => Calculator.CalcProtectedUserWarehouse(
                        repo.ModuleRepo.GetUserModules(defenderUser.Id).ToList(),
                        repo.ModuleComponentsRepo.GetAll().ToList(), resourceType,
                        repo.UserBonusRepo.GetUserUserBonusesByType(defenderUser.Id,
                        BonusType.IncreaseModulesWarehouses).ToList()));

                    double allResoursesUser = defenderUser.Alloys + defenderUser.DarkMatter + defenderUser.Electronics + defenderUser.Helium + defenderUser.Silver;
                    double allResoursesUserMultiplier = 0;
                    if (allResoursesUser > protectedWarehouse)
                    {
                        allResoursesUserMultiplier = 1 / allResoursesUser * (allResoursesUser - protectedWarehouse);
                    }

                    lootAlloys = (long)(defenderUser.Alloys * allResoursesUserMultiplier * defAlreadyLostShipsSped);
                    lootDarkMatter = (long)(defenderUser.DarkMatter * allResoursesUserMultiplier * defAlreadyLostShipsSped);
                    lootElectronics = (long)(defenderUser.Electronics * allResoursesUserMultiplier * defAlreadyLostShipsSped);
                    lootHelium = (long)(defenderUser.Helium * allResoursesUserMultiplier * defAlreadyLostShipsSped);
                    lootSilver = (long)(defenderUser.Silver * allResoursesUserMultiplier * defAlreadyLostShipsSped);
                }

                // Loot goes to the winner's fleet when there is one, otherwise to the winning user
                // record.
                Fleet winnerFleet = null;
                if (winnerUser == attackerUser && attackerFleet != null)
                {
                    winnerFleet = attackerFleet;
                }
                else if (winnerUser == defenderUser && defendersFleet != null)
                {
                    winnerFleet = defendersFleet;
                }

                if (winnerFleet != null)
                {
                    var winnerShips = repo.ShipRepo.GetUserShipsInFleet(winnerUser.Id, winnerFleet.Id).ToList();
                    var allShipComponents = repo.ShipComponentsRepo.GetAll().ToList();
                    var usersResearchedTechnologies = repo.UserResearchedTechnologyRepo.GetUserResearchedTechnologies(winnerUser.Id).ToList();
                    long lootedWarehouse = lootAlloys + lootDarkMatter + lootElectronics + lootHelium + lootSilver;
                    // The fleet takes only what its free capacity allows. For example, 1000 looted
                    // against room for 600 scales every resource by 0.6, and each amount is
                    // rounded down.
                    long winnerFleetPosWarehouse = (long)Calculator.CalcShipPossibleResourceСapacity(winnerFleet, lootedWarehouse,
                                                                                winnerShips, allShipComponents,
                                                                                usersResearchedTechnologies);
                    double multiplier = 1;
                    if (lootedWarehouse > winnerFleetPosWarehouse)
                    {
                        multiplier = 1 / (double)lootedWarehouse * (double)winnerFleetPosWarehouse;
                    }

                    lootAlloys = (long)(lootAlloys * multiplier);
                    lootDarkMatter = (long)(lootDarkMatter * multiplier);
                    lootElectronics = (long)(lootElectronics * multiplier);
                    lootHelium = (long)(lootHelium * multiplier);
                    lootSilver = (long)(lootSilver * multiplier);

                    winnerFleet.AlloysInWarehouse += lootAlloys;
                    winnerFleet.DarkMatterInWarehouse += lootDarkMatter;
                    winnerFleet.ElectronicsInWarehouse += lootElectronics;
                    winnerFleet.HeliumInWarehouse += lootHelium;
                    winnerFleet.SilverInWarehouse += lootSilver;
                    repo.FleetRepo.AddOrUpdate(winnerFleet);

                    Fleet loserFleet = defendersFleet;
                    if (winnerUser == defenderUser)
                    {
                        loserFleet = attackerFleet;
                    }

                    // When the loser has no fleet, the capped loot is taken from the user here and
                    // a BattleLost entry records the negative amounts. A losing fleet's warehouse
                    // was already debited above.
                    if (loserFleet == null)
                    {
                        loserUser.Alloys -= lootAlloys;
                        loserUser.DarkMatter -= lootDarkMatter;
                        loserUser.Electronics -= lootElectronics;
                        loserUser.Helium -= lootHelium;
                        loserUser.Silver -= lootSilver;
                        repo.UserRepo.AddOrUpdate(loserUser);
                        repo.LogEntryRepo.AddOrUpdate(new LogEntry(loserUser.Id, LogActionType.BattleLost, 0, typeof(object), 0) { ValueAlloys = -lootAlloys, ValueDarkMatter = -lootDarkMatter, ValueElectronics = -lootElectronics, ValueHelium = -lootHelium, ValueSilver = -lootSilver, RemainingAlloys = loserUser.Alloys, RemainingDarkMatter = loserUser.DarkMatter, RemainingElectronics = loserUser.Electronics, RemainingHelium = loserUser.Helium, RemainingSilver = loserUser.Silver, ContragentId = winnerUser.Id });
                    }

                    // The winner's entry here records only imperials, because the resources went
                    // into the fleet.
                    repo.LogEntryRepo.AddOrUpdate(new LogEntry(winnerUser.Id, LogActionType.BattleWinLoot, 0, typeof(object), 0) { ValueIMP = impLootedWithCardLoot, RemainingIMP = winnerUser.Imperials, ContragentId = loserUser.Id });
                }
                else
                {
                    // With no winner fleet, resources go straight to the winning user and the log
                    // entry records all of them.
                    winnerUser.Alloys += lootAlloys;
                    winnerUser.DarkMatter += lootDarkMatter;
                    winnerUser.Electronics += lootElectronics;
                    winnerUser.Helium += lootHelium;
                    winnerUser.Silver += lootSilver;
                    repo.UserRepo.AddOrUpdate(defenderUser);
                    repo.LogEntryRepo.AddOrUpdate(new LogEntry(winnerUser.Id, LogActionType.BattleWinLoot, 0, typeof(object), 0) { ValueAlloys = lootAlloys, ValueDarkMatter = lootDarkMatter, ValueElectronics = lootElectronics, ValueHelium = lootHelium, ValueIMP = impLootedWithCardLoot, ValueSilver = lootSilver, RemainingAlloys = winnerUser.Alloys, RemainingDarkMatter = winnerUser.DarkMatter, RemainingElectronics = winnerUser.Electronics, RemainingHelium = winnerUser.Helium, RemainingSilver = winnerUser.Silver, RemainingIMP = winnerUser.Imperials, ContragentId = loserUser.Id });
                }
                // BattleResult reports the loot after any capacity scaling.
                BattleResult.AlloysLoot = lootAlloys;
                BattleResult.DarkMatterLoot = lootDarkMatter;
                BattleResult.ElectronicsLoot = lootElectronics;
                BattleResult.HeliumLoot = lootHelium;
                BattleResult.SilverLoot = lootSilver;
            });

            // Finish gets the completed result before OnFinishEvent subscribers are notified.
            Finish(BattleResult);
            if (OnFinishEvent != null)
                OnFinishEvent.Invoke(this);
        }

        /// <summary>
        /// Counts grid rows that still have any ship quantity, so ships in waves not yet pushed
        /// count as alive. The defender side is down only when its ships are gone and no module
        /// group with units is left in createdModules, whichever side owns it. The attacker is down
        /// as soon as its ships are gone.
        /// </summary>
        private bool IsShipsAndModulesOfOneTeamIsDead()
        {
            var defShipsCount = shipsInDefenderWaves.Where(x => x.Any(y => y.Quantity > 0)).Count();
            var defModulesCount = createdModules.Where(x => x.Quantity > 0).Count();
            var attShipsCount = shipsInAttackerWaves.Where(x => x.Any(y => y.Quantity > 0)).Count();
            return (defShipsCount == 0 && defModulesCount == 0) || attShipsCount == 0;
        }

        /// <summary>
        /// A reward is given only when the loser has the Pirate role and the winner does
        /// not. Cards are limited to 30% of the imperial cost of the lost ships. It returns the
        /// imperials won, or 0.
        /// </summary>
        private long GiveCardOrImpToWinnerUser(RepoContainer repo, User winnerUser, User lostUser, Dictionary<ShipType, RequestResults.BattleOutputParams.LostAndSurivied> lostUserlostShips)
        {
            // The budget is the imperial construction cost per lost ship type times the lost
            // quantity, summed, then scaled by GiveCardCostPerc01.
            long lostShipsCost = (long)lostUserlostShips.Sum(x => Calculator.CalcShipConstructionCostImperials(null, 1, GetShipComponents(x.Key), null) * x.Value.Lost);
            long lostShipsCostWithPerc = (long)(lostShipsCost * SharedConstants.GiveCardCostPerc01);
            // Cards are sorted by imperial cost. The draw is made among those within budget,
            // seeded with BattleId.
            var allCards = repo.CardRepo.GetAll().OrderBy(x => x.CostImp).ToList();
            if (winnerUser.Role != UserRole.Pirate && lostUser.Role == UserRole.Pirate)
            {
                var lostCard = Utils.GetRandomItemByProgressionFunction(allCards.Where(x => x.CostImp <= lostShipsCostWithPerc), BattleId);
                int lostQuantity = 1;
                // An imperials card is not stored as a user card. Its quantity is returned, and
                // OnFinish puts it into the winner's log entry.
                if (lostCard.Type == CardType.Imperials)
                {
                    BattleResult.CardLoot = lostCard;
                    BattleResult.CardLootQuantity = lostCard.Quantity;
                    return lostCard.Quantity;
                }
                else
                {
                    // Any other card adds one copy to the winner's stack, creating the row when
                    // the winner has none.
                    var defenderUserCard = repo.UserCardRepo.GetUserUserCard(winnerUser.Id, lostCard.Id);
                    if (defenderUserCard == null)
                    {
                        repo.UserCardRepo.AddOrUpdate(new UserCard
                        {
                            UserId = winnerUser.Id,
                            CardId = lostCard.Id,
                            Quantity = lostQuantity
                        });
                    }
                    else
                    {
                        defenderUserCard.Quantity += lostQuantity;
                        repo.UserCardRepo.AddOrUpdate(defenderUserCard);
                    }
                    BattleResult.CardLoot = lostCard;
                    BattleResult.CardLootQuantity = lostQuantity;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads the stored positions for the user and fleet of the first ship, has
        /// AssignShipsAutoTacticsPositions top them up, and writes every position back. An empty
        /// fleet touches nothing and returns an empty list.
        /// </summary>
        private List<ShipTacticsPosition> SetShipsAutoTacticsPositions(List<Ship> shipsInFleet)
        {
            List<ShipTacticsPosition> shipsInFleetTacticsPositionsForSave = new List<ShipTacticsPosition>();
            if (shipsInFleet.Count > 0)
            {
                DBWorker.DispatchWrite((repo) =>
                {
                    var shipsInFleetTacticsPositions = repo.ShipTacticsPositionRepo.GetShipsTacticsByFleet(shipsInFleet[0].UserId, shipsInFleet[0].FleetId)
                        .OrderBy(x => x.WaveRowIndex).OrderBy(x => x.WaveColumnIndex).ToList();
                    shipsInFleetTacticsPositionsForSave = AssignShipsAutoTacticsPositions(shipsInFleetTacticsPositions, shipsInFleet);
                    foreach (var item in shipsInFleetTacticsPositionsForSave)
                    {
                        repo.ShipTacticsPositionRepo.AddOrUpdate(item);
                    }
                });
            }
            return shipsInFleetTacticsPositionsForSave;
        }

        /// <summary>
        /// Makes each ship's placed quantity cover its current quantity. With 12 ships and
        /// positions of 5 and 4, the first position grows to 8. A ship with no position gets a new
        /// cell from AssignCellToShip holding its whole quantity. When no cell is free, processing
        /// stops for this ship and all later ones. The list is changed in place and returned.
        /// </summary>
        public static List<ShipTacticsPosition> AssignShipsAutoTacticsPositions(List<ShipTacticsPosition> shipsInFleetTacticsPositions, List<Ship> shipsInFleet)
        {
            var allShipsIdInFleet = shipsInFleet.Select(x => x.Id).ToList();
            foreach (var ship in shipsInFleet)
            {
                var currentFleetStips = shipsInFleetTacticsPositions.FindAll(x => x.ShipId == ship.Id);
                double alreadyAddedQunatity = currentFleetStips.Sum(x => x.Quantity);
                double addQuantity = ship.Quantity - alreadyAddedQunatity;
                if (addQuantity > 0)
                {
                    if (currentFleetStips.Count > 0)
                    {
                        var tp = currentFleetStips[0];
                        tp.Quantity += addQuantity;
                    }
                    else
                    {
                        int waveRowIndex;
                        int waveColumnIndex;
                        var canCreate = AssignCellToShip(ship, shipsInFleetTacticsPositions, out waveRowIndex, out waveColumnIndex);
                        if (!canCreate)
                            break;
                        var newTacticPos = new ShipTacticsPosition
                        {
                            ShipId = ship.Id,
                            WaveRowIndex = waveRowIndex,
                            WaveColumnIndex = waveColumnIndex,
                            Quantity = ship.Quantity
                        };
                        shipsInFleetTacticsPositions.Add(newTacticPos);
                    }
                }
            }
            return shipsInFleetTacticsPositions;
        }

        private static bool AssignCellToShip(Ship ship, List<ShipTacticsPosition> shipsInFleetTacticsPositions, out int waveRowIndex, out int waveColumnIndex)
        {
            waveRowIndex = 0;
            waveColumnIndex = 0;

            // No cell is free once the positions fill every wave-by-line slot.
            if (shipsInFleetTacticsPositions.Count >= SharedConstants.WavesTotal * SharedConstants.AttackLinesTotal)
                return false;

            // Each class of ship has preferred rows: scouts and fighters try rows 0, 1, 2;
            // destroyers and most cruisers try 1, 2, 0; dreadnoughts, battleships and one cruiser
            // try 2, 1, 0. FindFreeWaveColumnIndexInRow chooses the column within a row.
            switch (ship.Type)
            {
                case ShipType.ScoutLS:
                case ShipType.ScoutBL:
                case ShipType.ScoutGN:
                case ShipType.ScoutMS:
                case ShipType.FighterLS_ES:
                case ShipType.FighterBL_TH:
                case ShipType.FighterGN_HA:
                    waveRowIndex = 0;
                    waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                    if(waveColumnIndex == -1)
                    {
                        waveRowIndex++;
                        waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                        if (waveColumnIndex == -1)
                        {
                            waveRowIndex++;
                            waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                            if (waveColumnIndex == -1)
                            {
                                return false;
                            }
                        }
                    }

                    break;
                case ShipType.DestroyerLSBL_ES:
                case ShipType.DestroyerBLGN_TH:
                case ShipType.DestroyerGNMS_HA:
                case ShipType.DestroyerMSLS_AMS:
                case ShipType.CruiserLSGN_ESTH:
                case ShipType.CruiserGNMS_HAAMS:
                case ShipType.CruiserBLGN_ESHA:
                    waveRowIndex = 1;
                    waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                    if (waveColumnIndex == -1)
                    {
                        waveRowIndex++;
                        waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                        if (waveColumnIndex == -1)
                        {
                            waveRowIndex -= 2;
                            waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                            if (waveColumnIndex == -1)
                            {
                                return false;
                            }
                        }
                    }

                    break;
                case ShipType.DreadnoughtLSGNMS_ESHAAMS:
                case ShipType.DreadnoughtBLGNMS_THHAAMS:
                case ShipType.CruiserBLMS_THAMS:
                case ShipType.BattleshipLSBLGN_ESTH:
                case ShipType.BattleshipLSBLMS_HAAMS:
                case ShipType.BattleshipLSBLGN_ESHA:
                    waveRowIndex = 2;
                    waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                    if (waveColumnIndex == -1)
                    {
                        waveRowIndex--;
                        waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                        if (waveColumnIndex == -1)
                        {
                            waveRowIndex--;
                            waveColumnIndex = FindFreeWaveColumnIndexInRow(waveRowIndex, shipsInFleetTacticsPositions);
                            if (waveColumnIndex == -1)
                            {
                                return false;
                            }
                        }
                    }

                    break;
            }
            return true;
        }

        /// <summary>
        /// Searches outward from the middle line, alternating left then right; with five lines the
        /// order is 2, 1, 3, 0, 4. Every column is tried once before the next step leaves the range
        /// and -1 is returned.
        /// </summary>
        private static int FindFreeWaveColumnIndexInRow(int waveRowIndex, List<ShipTacticsPosition> shipsInFleetTacticsPositions)
        {
            int waveColumnIndex = SharedConstants.AttackLinesTotal / 2;
            int dir = -1;

            while (true)
            {
                var fshtpos = shipsInFleetTacticsPositions.Find(x => x.WaveRowIndex == waveRowIndex && x.WaveColumnIndex == waveColumnIndex);
                if (fshtpos == null)
                {
                    return waveColumnIndex;
                }
                waveColumnIndex += dir;
                if (waveColumnIndex < 0 || waveColumnIndex >= SharedConstants.AttackLinesTotal)
                    return -1;
                dir = 0 - dir;
                if (dir > 0)
                    dir++;
                else
                    dir--;
            }
        }

        private void CreateShip(ShipInWave shipInWave, int lineIndex)
        {
            if (shipInWave.Ship != null && shipInWave.Quantity > 0)
            {
                if (shipInWave.Direction < 0)
                    shipInWave.PosY = SharedConstants.BattleFieldSize;
                else
                    shipInWave.PosY = 0;

                float xPos = 0;
                string name = shipInWave.Ship.Type.ToString();

                if (shipInWave.Direction == 1)
                {
                    shipInWave.LineIndex = lineIndex;
                }
                else
                {
                    shipInWave.LineIndex = SharedConstants.AttackLinesTotal - lineIndex - 1;
                    // xPos, 0 or 1000 depending on direction, is passed on to CreateShipObject.
                    xPos = 1000;
                }
                createdShips.Add(shipInWave);
                CreateShipObject(shipInWave, name, xPos);
                AddLabel(shipInWave, Math.Ceiling(shipInWave.Quantity).ToString());
            }
        }

        /// <summary>
        /// Removes the ships without counting them as deaths, so hooks see them as leaving rather
        /// than destroyed.
        /// </summary>
        private void DestroyAllFlyingShips()
        {
            var shipArray = createdShips.ToArray();
            foreach (var item in shipArray)
            {
                DestroyFlyingShip(item, false);
            }
        }

        /// <summary>
        /// Removes the label and the visual before dropping the ship from createdShips. The wave
        /// grid still holds it with its remaining quantity.
        /// </summary>
        private void DestroyFlyingShip(ShipInWave ship, bool isDeath)
        {
            DeleteLabel(ship);
            DestroyShipObject(ship, isDeath);
            createdShips.Remove(ship);
        }

        /// <summary>
        /// Defender modules go in with isAttacker false and attacker modules with true. A side that
        /// came with a fleet has an empty list.
        /// </summary>
        private void CreateModules()
        {
            CreateUserModules(modulesOfDefenderBase, false);
            CreateUserModules(modulesOfAttackerBase, true);
        }

        /// <summary>
        /// Creates one ModuleInBattle per module type on consecutive lines from 0, with the group's
        /// unit count as its quantity and one unit's hit points as its pool. The attacker's groups
        /// go to the top with mirrored lines when defenders are at the bottom, and the defender's
        /// go there otherwise.
        /// </summary>
        private void CreateUserModules(List<Module> userModules, bool isAttacker)
        {
            var moduleGroups = userModules.GroupBy(x => x.Type);
            int lineIndex = 0;
            foreach (var moduleGroup in moduleGroups)
            {
                int quantity = moduleGroup.Count();
                string name = moduleGroup.Key.ToString();
                var moduleComp = GetModuleComponents(moduleGroup.Key);
                int linedid = lineIndex;

                //переворачиваем линеи 
                float y = 0;
                int dir = 1;
                if (isAttacker == isDefenderOnBottomOfTheScreen)
                {
                    y = SharedConstants.BattleFieldSize;
                    linedid = SharedConstants.AttackLinesTotal - linedid - 1;
                    dir = -1;
                }

                ModuleInBattle mib = new ModuleInBattle(dir) { IsDefender = !isAttacker, PosY = y, HitPoints = moduleComp.HitPoints, LineIndex = linedid, Quantity = quantity, ModuleGroup = moduleGroup };
                createdModules.Add(mib);
                CreateModuleObject(mib, name);

                AddLabel(mib, (long)mib.HitPoints + " " + "[" + mib.Quantity + "]");
                lineIndex++;
            }
        }

        /// <summary>
        /// The group moves to destroyedModules so that OnRoundEnd still deletes its lost units.
        /// </summary>
        private void DestroyCreatedModule(ModuleInBattle module, bool isDestroyed)
        {
            DeleteLabel(module);
            DestroyModuleObject(module, isDestroyed);
            createdModules.Remove(module);
            destroyedModules.Add(module);
        }

        /// <summary>
        /// Adds to an existing total or starts a new one. The double overload sums fractional ship
        /// losses and the long overload sums module units.
        /// </summary>
        private void CreateOrAdd<TKey>(IDictionary<TKey, double> dictionary, TKey key, double value)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary[key] += value;
            }
            else
            {
                dictionary.Add(key, value);
            }
        }

        private void CreateOrAdd<TKey>(IDictionary<TKey, long> dictionary, TKey key, long value)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary[key] += value;
            }
            else
            {
                dictionary.Add(key, value);
            }
        }

        /// <summary>
        /// Damage grows with the attacker's power, count and coefficient, shrinks with the target's
        /// armour or hit points times its count, and is scaled by the step and 0.4. Example: power
        /// 10, 5 attackers and coefficient 0.95 against armour 20 and 4 defenders over 0.01 s gives
        /// 47.5 / 80 × 0.01 × 0.4 = 0.002375. With zero armour or no defenders the divisor is 1.
        /// </summary>
        private double CalcDamage(double attackPower, double attackQuantity, double defenceQuantity, double defenceArmour, double weaponK, float deltaTime)
        {
            double dmg = 0;
            if (defenceArmour > 0 && defenceQuantity > 0)
            {
                dmg = (attackPower * attackQuantity * weaponK) / (defenceArmour * defenceQuantity) * deltaTime;
            }
            else
            {
                dmg = (attackPower * attackQuantity * weaponK) / 1 * deltaTime;
            }
            return dmg * 0.4f;
        }

        /// <summary>
        /// First throws if the type has no component row.
        /// </summary>
        private ShipComponents GetShipComponents(ShipType shipType)
        {
            return shipComponentByType[shipType].First();
        }

        private ModuleComponents GetModuleComponents(ModuleType moduleType)
        {
            return moduleComponentByType[moduleType].First();
        }

        /// <summary>
        /// No armament, from an empty weapon slot or an armour module, deals nothing. A target with
        /// no armour of that kind takes the full factor of 1.
        /// </summary>
        private double GetDamageCoef(ArmamentType? armamentType, ArmourType? armourType)
        {
            if (!armamentType.HasValue)
                return 0;
            if (!armourType.HasValue)
                return 1;
            return damageCoeff[(int)armamentType.Value, (int)armourType.Value];
        }

        /// <summary>
        /// The four shield and armour modules map to their armour types, and all other modules have
        /// none.
        /// </summary>
        private ArmourType? GetArmourTypeByModuleType(ModuleType mType)
        {
            switch (mType)
            {
                case ModuleType.EnergyShield:
                    return ArmourType.EnergyShield;
                case ModuleType.ThermalShield:
                    return ArmourType.ThermalShield;
                case ModuleType.HeavyArmour:
                    return ArmourType.HeavyArmour;
                case ModuleType.AntiMissileSystem:
                    return ArmourType.AntiMissileSystem;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Armour modules use their ProductionPower as armour, and all other modules count as 0.
        /// </summary>
        private double GetModuleArmourPower(ModuleComponents moduleComp)
        {
            if (moduleComp.Type == ModuleType.EnergyShield ||
                moduleComp.Type == ModuleType.HeavyArmour ||
                moduleComp.Type == ModuleType.ThermalShield ||
                moduleComp.Type == ModuleType.AntiMissileSystem)
            {
                return moduleComp.ProductionPower;
            }
            return 0;
        }

        /// <summary>
        /// Weapon modules use their ProductionPower as firepower, and all other modules count as 0.
        /// </summary>
        private double GetModuleArmamentPower(ModuleComponents moduleComponents)
        {
            if (moduleComponents.Type == ModuleType.MissilesLauncher ||
                moduleComponents.Type == ModuleType.LaserArmament ||
                moduleComponents.Type == ModuleType.GunArmament ||
                moduleComponents.Type == ModuleType.BlasterArmament)
            {
                return moduleComponents.ProductionPower;
            }
            return 0;
        }

        /// <summary>
        /// The four weapon modules map to armament types. Everything else returns null, so it never
        /// fires and the constructor does not keep it unless it is armour.
        /// </summary>
        public static ArmamentType? GetArmamentTypeByModuleType(ModuleType moduleType)
        {
            switch (moduleType)
            {
                case ModuleType.MissilesLauncher:
                    return ArmamentType.Missile;
                case ModuleType.LaserArmament:
                    return ArmamentType.Laser;
                case ModuleType.GunArmament:
                    return ArmamentType.HeavyGun;
                case ModuleType.BlasterArmament:
                    return ArmamentType.Blaster;
                default:
                    return null;
            }
        }

        private Vector3d GetPosInGrid(float PosY, int lineIndex)
        {
            float stepXpos = 125f;
            float xPos = stepXpos * lineIndex + stepXpos / 2;
            return new Vector3d(xPos, 0, PosY);
        }

        /// <summary>
        /// These are empty hooks that a derived class overrides to draw and remove objects, shots
        /// and labels.
        /// </summary>
        protected virtual void DestroyShipObject(ShipInWave ship, bool isDeath)
        {
        }

        protected virtual void DestroyModuleObject(ModuleInBattle module, bool isDeath)
        {
        }

        /// <summary>
        /// Called with the settled result near the end of OnFinish.
        /// </summary>
        protected virtual void Finish(RequestResults.BattleOutputParams battleOutputParams)
        {
        }

        /// <summary>
        /// Only the server variant runs right after the next round has been queued.
        /// </summary>
        public virtual void OnRoundEndOnServer()
        {
        }

        public virtual void OnRoundEndOnClient()
        {
        }

        /// <summary>
        /// Called at the start of every round after the first, before the field is cleared.
        /// </summary>
        protected virtual void OnNextRoundStart()
        {
        }

        protected virtual void ShipObjPositionChanged(ShipInWave ship)
        {
        }

        /// <summary>
        /// weaponIndex is the slot number: 0 primary, 1 secondary, 2 extra.
        /// </summary>
        protected virtual void OnShoot(ShipInWave ship, ShipInWave enemy, int weaponIndex)
        {
        }

        protected virtual void OnShoot(ModuleInBattle module, ShipInWave enemy)
        {
        }

        protected virtual void OnShoot(ShipInWave ship, ModuleInBattle enemy, int weaponIndex)
        {
        }

        protected virtual void CreateShipObject(ShipInWave siw, string name, float y)
        {
        }

        protected virtual void CreateModuleObject(ModuleInBattle mib, string name)
        {
        }

        protected virtual void AddLabel(ModuleInBattle module, string text)
        {
        }

        protected virtual void AddLabel(ShipInWave ship, string text)
        {
        }

        protected virtual void DeleteLabel(ModuleInBattle module)
        {
        }

        protected virtual void DeleteLabel(ShipInWave ship)
        {
        }

        protected virtual void ChangeLabel(ModuleInBattle module, string text)
        {
        }

        protected virtual void ChangeLabel(ShipInWave ship, string text)
        {
        }

        /// <summary>
        /// Logging does nothing unless a derived class overrides it.
        /// </summary>
        protected virtual void DebugLog(string str)
        {
        }

        /// <summary>
        /// Called on the server every step while the field is empty and all waves are out. The
        /// round ends once both ready flags are true.
        /// </summary>
        protected virtual void SetUserReadyState()
        {
        }
    }
}
