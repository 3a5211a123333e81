using System;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// Lets a window receive the engine's load and save progress: it holds the window as its
    /// first field, so it can be passed as a Duco.ImportExportProgressCallback.
    /// </summary>
    public unsafe struct ImportExportProgressWrapper
    {
        private IntPtr handle;

        public static ImportExportProgressWrapper* Create(ImportExportProgressCallbackUI ui)
        {
            ImportExportProgressWrapper* wrapper = (ImportExportProgressWrapper*)Module1.@new((ulong)sizeof(ImportExportProgressWrapper));
            wrapper->handle = NativeHandle.New(ui);
            return wrapper;
        }

        public static void Delete(ImportExportProgressWrapper* wrapper)
        {
            if (wrapper != null)
            {
                NativeHandle.Free(wrapper->handle);
                Module1.delete(wrapper, (ulong)sizeof(ImportExportProgressWrapper));
            }
        }
    }
}
