namespace DucoUI
{
    /// <summary>
    /// Asked whether a ringer of a downloaded performance, whose name the database knows only
    /// as another name of a ringer (earlier, later or also known as), is that ringer.
    /// </summary>
    public interface BellboardPerformanceParserConfirmRingerCallbackUIWrapper
    {
        bool ConfirmRinger(string downloadedName, string databaseName);
    }
}
