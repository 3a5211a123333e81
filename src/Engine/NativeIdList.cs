using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>
    /// What every id list (AssociationIdList, ObjectIdVector, ...) is laid out as: the handle of
    /// its list, so any of them can be handed on as a NativeIdList*.
    /// </summary>
    public unsafe struct NativeIdList
    {
        private IntPtr handle;

        public List<uint> Data => NativeHandle.Get<List<uint>>(handle);

        public void Clear() => Data.Clear();

        /// <summary>Frees the list; the block belongs to whoever allocated it.</summary>
        public void Destroy()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }
}
