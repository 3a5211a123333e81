using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>The stages (numbers of bells) of the methods, lowest first. The struct holds the handle of the list.</summary>
    public unsafe struct MethodOrderList
    {
        private IntPtr handle;

        public List<uint> Data => NativeHandle.Get<List<uint>>(handle);
    }
}
