using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>Stages (numbers of bells). The struct holds the handle of the list.</summary>
    public unsafe struct OrderList
    {
        private IntPtr handle;

        public List<uint> Data => NativeHandle.Get<List<uint>>(handle);
    }
}
