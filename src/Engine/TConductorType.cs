namespace Duco
{
    /// <summary>How a performance was conducted.</summary>
    public enum TConductorType
    {
        NORMAL,
        SILENT,
        JOINT,
    }
}
