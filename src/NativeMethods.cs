using Duco;

namespace DucoUI
{
    /// <summary>
    /// Engine calls that the screens make through free functions rather than through an object.
    /// </summary>
    public static unsafe class NativeMethods
    {
    }
}
