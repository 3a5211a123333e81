using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>A list of rings, each as its tower's id and its own id; the struct holds the handle of the list.</summary>
    public unsafe struct NativeRingHandle
    {
        private IntPtr handle;

        public List<KeyValuePair<uint, uint>> Data => NativeHandle.Get<List<KeyValuePair<uint, uint>>>(handle);

        public void Construct() => handle = NativeHandle.New(new List<KeyValuePair<uint, uint>>());
    }
}
