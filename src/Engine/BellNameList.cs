using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>
    /// The layout every list of bell names shares: the handle of a list holding, for each of a
    /// tower's bells from bell 1, what it is named as (TRenameBellType).
    /// </summary>
    public unsafe struct BellNameList
    {
        internal IntPtr handle;

        public List<uint> Data => NativeHandle.Get<List<uint>>(handle);

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
