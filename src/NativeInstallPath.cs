using System;
using Duco;

namespace DucoUI
{
    /// <summary>The folder the program is installed in, as the importers are handed it: the handle of the path.</summary>
    public unsafe struct NativeInstallPath
    {
        private IntPtr handle;

        public NativeInstallPath(string path)
        {
            handle = NativeHandle.New(path);
        }

        public string Path => NativeHandle.Get<string>(handle);

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
