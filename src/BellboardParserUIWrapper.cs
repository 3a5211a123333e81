namespace DucoUI
{
    /// <summary>Told when a performance cannot be read from the performance site.</summary>
    public interface BellboardParserUIWrapper
    {
        void Cancelled(string bellboardId, string errorMessage);
    }
}
