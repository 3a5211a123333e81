using System;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// Lets a window receive the progress of a search: it holds the window as its first field, so
    /// it can be passed as a Duco.ProgressCallback.
    /// </summary>
    public unsafe struct ProgressCallbackWrapper
    {
        private IntPtr handle;

        public ProgressCallbackWrapper(ProgressCallbackUI ui)
        {
            handle = NativeHandle.New(ui);
        }

        /// <summary>Lets the window go; the block holding the wrapper belongs to whoever allocated it.</summary>
        public void Dispose()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
