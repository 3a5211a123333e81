using System;
using Duco;

namespace DucoUI
{
    /// <summary>Construction and comparison of the engine's performance dates.</summary>
    public static unsafe class DateUtils
    {
        /// <summary>Copies the date (none where null) into the block and returns it.</summary>
        public static PerformanceDate* PerformanceDate(PerformanceDate* memory, PerformanceDate* source)
        {
            *memory = source == null ? new PerformanceDate() : *source;
            return memory;
        }

        public static void delete_PerformanceDate(PerformanceDate* date)
        {
        }

        public static bool operator_less(PerformanceDate* first, PerformanceDate* second) => first->ToDateTime() < second->ToDateTime();

        public static uint DifferenceInDays(PerformanceDate* first, PerformanceDate* second) => (uint)Math.Abs((first->ToDateTime() - second->ToDateTime()).TotalDays);
    }
}
