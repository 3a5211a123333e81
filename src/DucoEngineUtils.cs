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
    }
}
