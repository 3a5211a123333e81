using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>The rows of one lead of a method, each the bells in place order. The struct holds the handle of the list.</summary>
    public unsafe struct Lead
    {
        private IntPtr handle;

        public List<uint[]> Data => NativeHandle.Get<List<uint[]>>(handle);

        public static Lead* Create()
        {
            Lead* created = (Lead*)DucoUI.Module1.@new((ulong)sizeof(Lead));
            created->handle = NativeHandle.New(new List<uint[]>());
            return created;
        }

        public static void Delete(Lead* lead)
        {
            if (lead != null)
                NativeHandle.Free(lead->handle);
            DucoUI.Module1.delete(lead, (ulong)sizeof(Lead));
        }
    }
}
