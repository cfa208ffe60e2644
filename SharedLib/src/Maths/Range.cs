/*
 * Integer range that draws random values from Min inclusive to Max exclusive, optionally negated
 * by a coin flip, using its own generator.
 */
using System;

namespace SharedLib.Maths
{
    public struct Range
    {
        public int Max { get; set; }
        public int Min { get; set; }

        Random rnd;

        public Range(int min, int max)
            : this()
        {
            Min = min;
            Max = max;
            // The seed is the current millisecond (0 to 999), so ranges built within the same
            // millisecond produce the same sequence.
            rnd = new Random(DateTime.Now.Millisecond);
        }

        public int GetRandom()
        {
            return rnd.Next(Min, Max);
        } 

        public int GetRandomWithSign()
        {
            var sign = rnd.Next() % 2 == 0 ? 1 : -1;
            return checked(rnd.Next(Min, Max) * sign);
        }

    }

}
