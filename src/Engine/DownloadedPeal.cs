using System;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A performance read from a download, laid out as a Peal so that the peal editor can show
    /// and save it as one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DownloadedPeal
    {
        private IntPtr handle;
        public ObjectId objectId;

        /// <summary>A copy of the downloaded performance.</summary>
        public DownloadedPeal(DownloadedPeal* source)
        {
            handle = NativeHandle.New(((RingingRecord*)source)->Body.Clone());
            objectId = source->objectId;
        }

        public static implicit operator Peal*(DownloadedPeal value) => (Peal*)RingingRecord.Allocate(&value, (ulong)sizeof(DownloadedPeal));
    }
}
