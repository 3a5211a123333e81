namespace Duco
{
    /// <summary>The kinds of file from other programs that an import can be asked to read.</summary>
    public enum TFileType
    {
        EUnknown,
        EPealbasePBR,
        EPealbaseTSV,
        ECSV,
        EWinRkSql,
        EWinRkAccess2007,
        EWinRkAccess2004,
        EWinRkAccess1998,
    }
}
