/*
 * Battle state of one module entry: identity, type, per-unit and total damage, hit points, target,
 * position and rotation.
 */
using Entities;
using OpenTK;

namespace SharedLib
{
    public class RealtimeModule
    {
        public RealtimeModule()
        {

        }
        /// <summary>
        /// Quantity starts at 1 and TotalDamage stays 0; the parameterless constructor leaves every
        /// property at its default.
        /// </summary>
        public RealtimeModule(int _moduleId, double _hitPoints, ModuleType _moduleType, double moduleDamage)
        {
            ModuleId = _moduleId;
            HitPoints = _hitPoints;
            Quantity = 1;
            Damage = moduleDamage;
            ModuleType = _moduleType;
        }

        public int ModuleId { get; set; }
        public ModuleType ModuleType { get; set; }

        //Damage for one module unit
        public double Damage { get; set; }

        public double TotalDamage { get; set; }
        public double HitPoints { get; set; }
        [Entities.HasValueForSerialization]
        public Entities.ShipTacticsPosition ShootShip { get; set; }
        public double Quantity { get; set; }
        [Entities.HasValueForSerialization]
        public SVector3 Position { get; set; }
        /// <summary>
        /// Not marked with the attribute, so the serializer includes it only if ModuleRotation is a
        /// value type or enum.
        /// </summary>
        public ModuleRotation Rotation { get; set; }
    }
}
