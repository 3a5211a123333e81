using DucoUI;

namespace Duco
{
    /// <summary>The engine's helpers for the objects the screens hold.</summary>
    public static unsafe class ObjectUtils
    {
        public static void* operator_new(ulong size) => Module1.@new(size);

        public static void operator_delete(void* p) => Module1.delete(p, 0);

        public static void CopyObjectId(ObjectId* dest, ObjectId* src) => *dest = *src;
    }
}
