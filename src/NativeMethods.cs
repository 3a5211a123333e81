using Duco;

namespace DucoUI
{
    /// <summary>
    /// Engine calls that the screens make through free functions rather than through an object.
    /// </summary>
    public static unsafe class NativeMethods
    {
        public static void* New(ulong size) => Module1.@new(size);

        public static void Delete(void* p, ulong size) => Module1.delete(p, size);

        public static StatisticFilters* ConstructStatisticFilters(StatisticFilters* memory, RingingDatabase* database) => memory->Construct(database);

        /// <summary>Sets the filters to their defaults; nothing for no filters.</summary>
        public static void InitialiseStatisticFilters(StatisticFilters* filters)
        {
            if (filters != null)
                DucoUtils.initDefaultFilters(filters);
        }

        public static void DestroyStatisticFilters(StatisticFilters* filters) => filters->Destruct();
    }
}
