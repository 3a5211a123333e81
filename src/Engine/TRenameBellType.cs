namespace Duco
{
    /// <summary>What a tower's bell is named as: by its number, or as a flat, a sharp or an extra treble.</summary>
    public enum TRenameBellType : uint
    {
        ERenameNormal = 0,
        ERenameFlat,
        ERenameSharp,
        ERenameExtraTreble
    }
}
