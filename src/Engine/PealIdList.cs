using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>Ids of peals. The struct holds the handle of the list.</summary>
    public unsafe struct PealIdList
    {
        private IntPtr handle;

        public List<uint> Data => NativeHandle.Get<List<uint>>(handle);
    }
}
