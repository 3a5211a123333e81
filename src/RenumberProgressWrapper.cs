using System;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// Lets a window receive the progress of a rebuild: it holds the window as its first field, so
    /// it can be passed as a Duco.RenumberProgressCallback.
    /// </summary>
    public unsafe struct RenumberProgressWrapper
    {
        private IntPtr handle;

        /// <summary>Builds the wrapper in the block given, around the window.</summary>
        public static RenumberProgressWrapper* Construct(RenumberProgressWrapper* memory, RenumberProgressCallbackUI ui)
        {
            memory->handle = NativeHandle.New(ui);
            return memory;
        }

        /// <summary>Lets the window go; the block belongs to whoever allocated it.</summary>
        public void Dispose()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
