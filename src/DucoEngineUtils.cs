namespace DucoUI
{
    /// <summary>What the screens share about the engine's results.</summary>
    public static class DucoEngineUtils
    {
        /// <summary>The columns of the performance search's results, by their index in its grid.</summary>
        public enum DisplayResultsOptions
        {
            ColRowNumber,
            ColId,
            ColDate,
            ColAssociation,
            ColChanges,
            ColMethod,
            ColTower,
            ColRing,
            ColDuration,
            ColConductor,
            ColComposer,
            ColRingingWorld,
            ColBellBoard,
            ColBellRung,
            ColError,
        }

        /// <summary>Frees the statistic filters and clears the pointer, so a second dispose frees nothing.</summary>
        public static unsafe void Dispose(ref Duco.StatisticFilters* filters)
        {
            Duco.StatisticFilters.Delete(filters);
            filters = null;
        }

        public static void Dispose(ref System.ComponentModel.Container components)
        {
            components?.Dispose();
            components = null;
        }

        public static unsafe void Dispose(ref Duco.PealLengthInfo* info)
        {
            Module1.delete(info, (ulong)sizeof(Duco.PealLengthInfo));
            info = null;
        }
    }
}
