/*
 * Shifts local time by OffsetSec seconds and undoes that shift for times read from the database;
 * OffsetSec is 0 until set.
 */
using System;
using Entities;

namespace SharedLib
{
    public static class SharedTime
    {
        public static double OffsetSec;

        public static DateTime Now
        {
            get
            {
                return DateTime.Now.AddSeconds(OffsetSec);
            }
        }

        /// <summary>
        /// With OffsetSec at 3600, a value of 12:00 becomes 11:00, reversing the shift that Now
        /// adds.
        /// </summary>
        public static DateTime FromDbTime(this DateTime dbTime)
        {
            return dbTime.AddSeconds(-OffsetSec);
        }
    }
}
