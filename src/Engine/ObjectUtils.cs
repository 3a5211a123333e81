using System.Collections.Generic;
using DucoUI;

namespace Duco
{
    /// <summary>The engine's helpers for the objects the screens hold.</summary>
    public static unsafe class ObjectUtils
    {
        public static void* operator_new(ulong size) => Module1.@new(size);

        public static void operator_delete(void* memory) => Module1.delete(memory, 0);

        public static void CopyObjectId(ObjectId* to, ObjectId* from) => *to = *from;

        public static BellNameBuffer* ConstructBellNameBuffer(BellNameBuffer* memory)
        {
            memory->Construct();
            return memory;
        }

        public static void DestructBellNameList(BellNameList* list) => list->Destruct();

        /// <summary>Gives the tower the bell names of the buffer.</summary>
        public static void SetTowerBellNames(Tower* tower, BellNameBuffer* names) => tower->Data.bellNames = new List<uint>(names->Data);
    }
}
