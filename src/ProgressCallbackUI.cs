namespace DucoUI
{
    /// <summary>
    /// Told of the progress of a long engine operation such as a search.
    /// </summary>
    public interface ProgressCallbackUI
    {
        void Initialised();
        void Step(int progressPercent);
        void Complete();
    }
}
