/*
 * Passes block allocation and statistic-filter construction and destruction straight through to
 * NativeMethods, unchanged.
 */
using Duco;

namespace DucoUI
{
    /// <summary>The engine's memory and statistic filters, as PealSpeedUI spells them: NativeMethods' members.</summary>
    public static unsafe class NativeFunctions
    {
        public static void* New(ulong size) => NativeMethods.New(size);

        public static void Delete(void* p, ulong size) => NativeMethods.Delete(p, size);

        public static StatisticFilters* ConstructStatisticFilters(StatisticFilters* memory, RingingDatabase* database) => NativeMethods.ConstructStatisticFilters(memory, database);

        /// <summary>
        /// Destroys the filters only; the block is freed separately with Delete.
        /// </summary>
        public static void DestroyStatisticFilters(StatisticFilters* filters) => NativeMethods.DestroyStatisticFilters(filters);
    }
}
