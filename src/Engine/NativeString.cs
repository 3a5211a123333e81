using System;

namespace Duco
{
    /// <summary>A string handed to the engine by pointer; the struct holds the handle of the text.</summary>
    public unsafe struct NativeString
    {
        private IntPtr handle;

        public string Data => NativeHandle.Get<string>(handle);
    }
}
