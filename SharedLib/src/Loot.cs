/*
 * Resource amounts and an optional card with its quantity taken from a battle; the parameterless
 * constructor leaves every amount zero and CardLoot null.
 */
using Entities;

namespace SharedLib
{
    public class Loot
    {
        public long DarkMatterLoot { get; set; }
        public long SilverLoot { get; set; }
        public long AlloysLoot { get; set; }
        public long ElectronicsLoot { get; set; }
        public long HeliumLoot { get; set; }

        [Entities.HasValueForSerialization]
        public Entities.Card CardLoot { get; set; }
        public long CardLootQuantity { get; set; }
        public Loot()
        {
            
        }
    }
}
