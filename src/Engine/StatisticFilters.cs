using System;

namespace Duco
{
    /// <summary>Which performances a statistic counts; the struct holds the handle of its body.</summary>
    public unsafe struct StatisticFilters
    {
        private IntPtr handle;

        public StatisticFiltersData Data => NativeHandle.Get<StatisticFiltersData>(handle);
    }

    /// <summary>The body of StatisticFilters. A filter that sets no condition counts every performance.</summary>
    public sealed class StatisticFiltersData
    {
        public bool Includes(PealData peal) => true;
    }
}
