using System;
using System.Runtime.InteropServices;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// The layout every record struct (Peal, Ringer, Tower, ...) starts with: the handle of its
    /// body, then its id, so that the screens can point at the id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct RingingRecord
    {
        public IntPtr handle;
        public ObjectId objectId;

        public RingingObject Body => NativeHandle.Get<RingingObject>(handle);

        /// <summary>A new record block holding the body, with no id yet.</summary>
        public static RingingRecord* New(RingingObject body)
        {
            RingingRecord* record = (RingingRecord*)Module1.@new((ulong)sizeof(RingingRecord));
            record->handle = NativeHandle.New(body);
            record->objectId = new ObjectId();
            return record;
        }

        /// <summary>Moves a record value into a new block, as C++ new would.</summary>
        public static void* Allocate(void* value, ulong size)
        {
            void* block = Module1.@new(size);
            Buffer.MemoryCopy(value, block, size, size);
            return block;
        }

        /// <summary>Makes dest a copy of src: the same id and a copy of its body.</summary>
        public static void Assign(void* dest, void* src)
        {
            RingingRecord* to = (RingingRecord*)dest;
            RingingRecord* from = (RingingRecord*)src;
            to->objectId = from->objectId;
            if (to->handle == IntPtr.Zero)
                to->handle = NativeHandle.New(from->Body.Clone());
            else
                to->Body.CopyFrom(from->Body);
        }

        /// <summary>Frees the body; the block itself belongs to whoever allocated it.</summary>
        public static void Destruct(void* record)
        {
            NativeHandle.Free(((RingingRecord*)record)->handle);
            ((RingingRecord*)record)->handle = IntPtr.Zero;
        }
    }
}
