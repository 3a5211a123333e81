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

        /// <summary>The performance site's address for submitting a performance, from the database settings.</summary>
        public static string oss(Duco.DatabaseSettings* settings) => Duco.BellboardSearchData.SiteAddress(settings->Data) + "submit.php";

        /// <summary>Frees an id list's list; the block belongs to whoever allocated it.</summary>
        public static void bvo(Duco.NativeIdList* list) => list->Destroy();

        /// <summary>The heights of a performance's row in On this day, with its details hidden and shown.</summary>
        public const int collapsedHeight = 30;
        public const int expandedHeight = 250;
    }
}
