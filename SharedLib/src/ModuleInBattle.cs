/*
 * Battle placement of a group of modules: side, attack line, vertical position, count and current
 * hit points.
 */
using System.Linq;
using Entities;

namespace SharedLib
{
    public class ModuleInBattle
    {
        public int Direction { get; set; }

        public bool IsDefender { get; set; }
        public IGrouping<ModuleType, Module> ModuleGroup;
        public long Quantity { get; set; }
        public int LineIndex { get; set; }
        public float PosY { get; set; }

        /// <summary>
        /// This is the only constructor, so Direction must always be supplied; ModuleGroup is a
        /// public field rather than a property.
        /// </summary>
        public ModuleInBattle(int direction)
        {
            Direction = direction;
        }

        /// <summary>
        /// Current module HP.
        /// </summary>
        public double HitPoints { get; set; }
    }
}
