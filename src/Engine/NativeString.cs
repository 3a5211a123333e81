using System;

namespace Duco
{
    /// <summary>A string handed to the engine by pointer; the struct holds the handle of the text.</summary>
    public unsafe struct NativeString
    {
        private IntPtr handle;

        public string Data => NativeHandle.Get<string>(handle);

        /// <summary>Makes the text this one; the text it held before is let go.</summary>
        public void Assign(string text)
        {
            Destruct();
            handle = NativeHandle.New(text);
        }

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
