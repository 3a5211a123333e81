using System;
using Duco;

namespace DucoUI
{
    /// <summary>Lets the performance parser ask a window about a ringer: it holds the window's handle.</summary>
    public struct BellboardRingerParserWrapper
    {
        private IntPtr handle;

        public BellboardRingerParserWrapper(BellboardPerformanceParserConfirmRingerCallbackUIWrapper ui)
        {
            handle = NativeHandle.New(ui);
        }

        /// <summary>With no window to ask, a ringer known by another name is not taken.</summary>
        public bool ConfirmRinger(string downloadedName, string databaseName) => handle != IntPtr.Zero && NativeHandle.Get<BellboardPerformanceParserConfirmRingerCallbackUIWrapper>(handle).ConfirmRinger(downloadedName, databaseName);

        public void Dispose()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
