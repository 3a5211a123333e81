/*
 * Holds a performance date as three Int32 fields, where a year of 0 means no date. ToDateTime
 * turns no date into DateTime.MinValue, so undated performances sort first and compare equal.
 * Write and Read keep year, month, day order.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// The date of a performance, 12 bytes; a year of 0 is no date.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PerformanceDate
    {
        public int year;
        public int month;
        public int day;

        public PerformanceDate(DateTime date)
        {
            year = date.Year;
            month = date.Month;
            day = date.Day;
        }

        public bool Valid() => year != 0;

        /// <summary>
        /// new DateTime throws ArgumentOutOfRangeException for a nonzero year with an impossible
        /// month or day.
        /// </summary>
        public DateTime ToDateTime() => Valid() ? new DateTime(year, month, day) : DateTime.MinValue;

        public void Write(BinaryWriter writer)
        {
            writer.Write(year);
            writer.Write(month);
            writer.Write(day);
        }

        public static PerformanceDate Read(BinaryReader reader)
        {
            PerformanceDate date;
            date.year = reader.ReadInt32();
            date.month = reader.ReadInt32();
            date.day = reader.ReadInt32();
            return date;
        }
    }
}
