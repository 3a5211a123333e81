using System;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// Ties a native-style struct to its managed body: the struct keeps the handle as an IntPtr.
    /// </summary>
    internal static class NativeHandle
    {
        public static IntPtr New(object body) => GCHandle.ToIntPtr(GCHandle.Alloc(body));

        public static T Get<T>(IntPtr handle) where T : class => (T)GCHandle.FromIntPtr(handle).Target;

        public static void Free(IntPtr handle)
        {
            if (handle != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(handle).Free();
            }
        }
    }
}
