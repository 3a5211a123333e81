using System;

namespace Duco
{
    /// <summary>
    /// The music (rows worth marking) of a method's lines, which an annotated drawing would show.
    /// The drawers here mark none, so nothing creates one; the struct would hold the handle of its body.
    /// </summary>
    public unsafe struct Music
    {
        private IntPtr handle;
    }
}
