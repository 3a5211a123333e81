namespace Duco
{
    /// <summary>The engine's helpers for the objects the screens hold.</summary>
    public static class ObjectUtils
    {
    }
}
