using System;
using System.Collections.Generic;
using DucoUI;

namespace Duco
{
    /// <summary>A list of object ids (of any kind, despite its name); the struct holds the handle of the list.</summary>
    public unsafe struct AssociationIdList
    {
        private IntPtr handle;

        public List<uint> Data => NativeHandle.Get<List<uint>>(handle);

        /// <summary>An empty list, for a screen that keeps one as a value.</summary>
        public AssociationIdList() => handle = NativeHandle.New(new List<uint>());

        /// <summary>A new, empty list in a block of its own.</summary>
        public static AssociationIdList* Create()
        {
            AssociationIdList* list = (AssociationIdList*)Module1.@new((ulong)sizeof(AssociationIdList));
            list->Construct();
            return list;
        }

        /// <summary>Makes an empty list in this block.</summary>
        public void Construct() => handle = NativeHandle.New(new List<uint>());

        public static void Delete(AssociationIdList* list)
        {
            if (list != null)
            {
                NativeHandle.Free(list->handle);
                Module1.delete(list, (ulong)sizeof(AssociationIdList));
            }
        }
    }
}
