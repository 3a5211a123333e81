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
        public static string SubmitAddress(Duco.DatabaseSettings* settings) => Duco.BellboardSearchData.SiteAddress(settings->Data) + "submit.php";

        /// <summary>Frees an id list's list; the block belongs to whoever allocated it.</summary>
        public static void DestroyIdList(Duco.NativeIdList* list) => list->Destroy();

        /// <summary>The heights of a performance's row in On this day, with its details hidden and shown.</summary>
        public const int collapsedHeight = 30;
        public const int expandedHeight = 250;

        public static void* @new(int size) => @new((ulong)size);

        public static void delete(void* p, int size) => delete(p, (ulong)size);

        /// <summary>Constructs default statistic filters for the database in the block.</summary>
        public static Duco.StatisticFilters* ConstructStatisticFilters(Duco.StatisticFilters* memory, Duco.RingingDatabase* database) => memory->Construct(database);

        /// <summary>Destroys the statistic filters; the block stays.</summary>
        public static void DestructStatisticFilters(Duco.StatisticFilters* filters) => filters->Destruct();

        /// <summary>Whom the statistic filters pick, for a printout's title.</summary>
        public static string TheObjects(Duco.StatisticFilters* filters) => filters->TheObjects();

        /// <summary>Copies the install path into the block, as its copy constructor would.</summary>
        public static NativeInstallPath* CopyInstallPath(NativeInstallPath* memory, NativeInstallPath* source)
        {
            *memory = new NativeInstallPath(source->Path);
            return memory;
        }

        /// <summary>Builds in the block a progress wrapper that calls the window.</summary>
        public static ProgressCallbackWrapper* ConstructProgressCallbackWrapper(ProgressCallbackWrapper* memory, ProgressCallbackUI ui)
        {
            *memory = new ProgressCallbackWrapper(ui);
            return memory;
        }
    }
}
