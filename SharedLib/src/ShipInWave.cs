/*
 * Battle placement of a ship group within a wave: side, ship, speed, count, line and vertical
 * position; Direction must be given to the only constructor.
 */
using Entities;

namespace SharedLib
{
    public class ShipInWave
    {
        public bool IsDefender { get; set; }
        public Ship Ship { get; set; }
        public double Speed { get; set; }
        public double Quantity { get; set; }
        public float PosY { get; set; }
        public int LineIndex { get; set; }
        public int Direction { get; set; }

        public ShipInWave(int direction)
        {
            Direction = direction;
        }

    }
}
