using System;
using System.Collections.Generic;
using DucoUI;

namespace Duco
{
    /// <summary>A list of object ids; the struct holds the handle of the list.</summary>
    public unsafe struct ObjectIdVector
    {
        private IntPtr handle;

        public List<uint> Data => NativeHandle.Get<List<uint>>(handle);

        /// <summary>A new, empty list in a block of its own.</summary>
        public static ObjectIdVector* Create()
        {
            ObjectIdVector* list = (ObjectIdVector*)Module1.@new((ulong)sizeof(ObjectIdVector));
            list->handle = NativeHandle.New(new List<uint>());
            return list;
        }

        public static void Delete(ObjectIdVector* list)
        {
            if (list != null)
            {
                NativeHandle.Free(list->handle);
                Module1.delete(list, (ulong)sizeof(ObjectIdVector));
            }
        }
    }
}
