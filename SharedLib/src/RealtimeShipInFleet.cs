/*
 * Battle state of one ship stack in a fleet: type, speed, hit points, quantities, current target
 * and per-weapon targets with their power, plus position, rotation, destination and path.
 * Reference-type properties carry HasValueForSerialization so ProtobufSerializer.AddTypeToModel
 * includes them; value-type, nullable and enum properties are included without it.
 */
using System.Collections.Generic;
using Entities;
using OpenTK;

namespace SharedLib
{
    /// <summary>
    /// Realtime object of ShipInFleet. (Pattern)
    /// </summary>
    public class RealtimeShipInFleet
    {
        /// <summary>
        /// DestinationPath is created empty in both constructors, so it is not null after
        /// construction unless reassigned.
        /// </summary>
        public RealtimeShipInFleet()
        {
            DestinationPath = new List<SVector3>();
        }

        public RealtimeShipInFleet(Entities.ShipTacticsPosition _shipInFleet, float _finalSpeed, double _startQuantity, ShipType _shipType, long _hitPoints)
        {
            ShipInFleet = _shipInFleet;
            FinalSpeed = _finalSpeed;
            StartQuantity = _startQuantity;
            // Quantity starts equal to StartQuantity, for example both 40; StartQuantity keeps
            // that first value unless set again.
            Quantity = _startQuantity;
            DestinationPath = new List<SVector3>();
            ShipType = _shipType;
            HitPoints = _hitPoints;
        }

        [Entities.HasValueForSerialization]
        public Entities.ShipTacticsPosition ShipInFleet { get; set; }
        public ShipType ShipType { get; set; }
        [Entities.HasValueForSerialization]
        public Entities.ShipTacticsPosition AimedShip { get; set; }
        /// <summary>
        /// A nullable value type, so the serializer includes it without the attribute; null until
        /// assigned.
        /// </summary>
        public int? AimedModule { get; set; }
        public long HitPoints { get; set; }
        public float FinalSpeed { get; set; }
        public double TotalDamage { get; set; }
        public double StartQuantity { get; set; }

        [Entities.HasValueForSerialization]
        public Entities.ShipTacticsPosition primaryShootShip { get; set; }
        [Entities.HasValueForSerialization]
        public Entities.ShipTacticsPosition secondaryShootShip { get; set; }
        [Entities.HasValueForSerialization]
        public Entities.ShipTacticsPosition extraShootShip { get; set; }

        public long PrimaryWeaponPower { get; set; }
        public long SecondaryWeaponPower { get; set; }
        public long ExtraWeaponPower { get; set; }
        /// <summary>
        /// Like AimedModule, these nullable ints are included by the serializer's value-type rule.
        /// </summary>
        public int? primaryShootModule { get; set; }
        public int? secondaryShootModule { get; set; }
        public int? extraShootModule { get; set; }
        public double Quantity { get; set; }
        /// <summary>
        /// The attribute keeps this in the model even if SVector3 is not a value type.
        /// </summary>
        [Entities.HasValueForSerialization]
        public SVector3 Position { get; set; }
        [Entities.HasValueForSerialization]
        public SQuaternion Rotation { get; set; }
        //Final destination point on mapscreen.
        [Entities.HasValueForSerialization]
        public SVector3? DestinationPoint { get; set; }
        //Gets when enemy assigned. Storaged to where ship is approaching.
        [Entities.HasValueForSerialization]
        public List<SVector3> DestinationPath { get; set; }
    }
}
