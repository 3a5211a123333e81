using System;
using Duco;

namespace DucoUI
{
    /// <summary>Lets the performance parser report to a window: it holds the window's handle.</summary>
    public struct BellboardParserWrapper
    {
        private IntPtr handle;

        public BellboardParserWrapper(BellboardParserUIWrapper ui)
        {
            handle = NativeHandle.New(ui);
        }

        public void Cancelled(string bellboardId, string errorMessage) => NativeHandle.Get<BellboardParserUIWrapper>(handle).Cancelled(bellboardId, errorMessage);

        public void Dispose()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
