/*
 * Allocates a StatisticFilters block through Module1, builds the filters in that block against a
 * database, takes the filters down with their own Destruct, and frees the block by size.
 */
using DucoUI;

namespace Duco
{
    /// <summary>The statistic filters' block and construction, as MonthsUI spells them.</summary>
    public static unsafe class MiscWrapper
    {
        public static StatisticFilters* @new(int size) => (StatisticFilters*)Module1.@new(size);

        public static void delete(StatisticFilters* filters, int size) => Module1.delete(filters, size);

        public static StatisticFilters* ConstructStatisticFilters(StatisticFilters* memory, RingingDatabase* database) => memory->Construct(database);

        public static void DestroyStatisticFilters(StatisticFilters* filters) => filters->Destruct();
    }
}
