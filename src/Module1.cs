using System;
using System.Runtime.InteropServices;

namespace DucoUI
{
    /// <summary>
    /// The engine's memory: blocks for the native-style objects the screens point at. Every other
    /// spelling of new and delete forwards to this pair.
    /// </summary>
    public static unsafe class Module1
    {
        /// <summary>Returns a zeroed block of unmanaged memory.</summary>
        public static void* @new(ulong size)
        {
            IntPtr block = Marshal.AllocHGlobal((IntPtr)(long)Math.Max(size, 1UL));
            for (ulong i = 0; i < size; ++i)
            {
                ((byte*)block)[i] = 0;
            }
            return (void*)block;
        }

        public static void delete(void* p, ulong size)
        {
            if (p != null)
            {
                Marshal.FreeHGlobal((IntPtr)p);
            }
        }

        public static bool IsValidId(Duco.ObjectId* id) => DucoNative.ValidId(id);

        /// <summary>Copies the install path into the block, as its copy constructor would.</summary>
        public static NativeInstallPath* buo(NativeInstallPath* memory, NativeInstallPath* source)
        {
            *memory = new NativeInstallPath(source->Path);
            return memory;
        }

        /// <summary>Builds in the block a progress wrapper that calls the window.</summary>
        public static ProgressCallbackWrapper* cqq(ProgressCallbackWrapper* memory, ProgressCallbackUI ui)
        {
            *memory = new ProgressCallbackWrapper(ui);
            return memory;
        }
    }
}
