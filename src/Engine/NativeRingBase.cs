using System;

namespace Duco
{
    /// <summary>What every ring list is laid out as: the handle of its list, so any can be freed as one.</summary>
    public unsafe struct NativeRingBase
    {
        private IntPtr handle;

        /// <summary>Frees the list; the block belongs to whoever allocated it.</summary>
        public void Destroy()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
