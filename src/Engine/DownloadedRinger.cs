namespace Duco
{
    /// <summary>A ringer of a downloaded performance whom the database does not hold.</summary>
    public sealed class DownloadedRinger
    {
        public uint bell;
        public string name = "";
        public bool strapper;
        public bool conductor;
    }
}
