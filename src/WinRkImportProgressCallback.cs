namespace DucoUI
{
    /// <summary>Told of the progress of an import of another program's data.</summary>
    public interface WinRkImportProgressCallback
    {
        /// <summary>The part of the import that is running.</summary>
        enum TImportStage
        {
            EImportingPeals,
        }

        void Initialised(TImportStage stage);
        void Step(int progressPercent);
        void Complete(bool cancelled);
    }
}
