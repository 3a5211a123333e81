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

        /// <summary>A new wrapper for the window, in a block of its own.</summary>
        public static ProgressCallbackWrapper* Create(ProgressCallbackUI ui) => Methods.ConstructProgressCallbackWrapper((ProgressCallbackWrapper*)Module1.@new((ulong)sizeof(ProgressCallbackWrapper)), ui);

        /// <summary>Lets the window go; the block holding the wrapper belongs to whoever allocated it.</summary>
        public void Dispose()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }

        /// <summary>The raw block for a wrapper.</summary>
        public static IntPtr __New() => (IntPtr)Module1.@new((ulong)sizeof(ProgressCallbackWrapper));

        public static ProgressCallbackWrapper* __CreateInstance(IntPtr native) => (ProgressCallbackWrapper*)native;

        /// <summary>Makes the wrapper in this block call the window.</summary>
        public void __Construct(ProgressCallbackUI ui) => this = new ProgressCallbackWrapper(ui);

        /// <summary>A new block holding a wrapper that calls the window; __Delete frees it.</summary>
        public static ProgressCallbackWrapper* Alloc(ProgressCallbackUI ui)
        {
            ProgressCallbackWrapper* wrapper = __CreateInstance(__New());
            wrapper->__Construct(ui);
            return wrapper;
        }

        /// <summary>Lets the window go and frees the block; null is let be.</summary>
        public static void __Delete(ProgressCallbackWrapper* wrapper)
        {
            if (wrapper != null)
            {
                wrapper->Dispose();
                Module1.delete(wrapper, (ulong)sizeof(ProgressCallbackWrapper));
            }
        }
    }
}
