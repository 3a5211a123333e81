using Duco;

namespace DucoUI
{
    /// <summary>
    /// The engine's allocation and construction helpers that the upkeep screens call: blocks
    /// forward to Module1's pair, and each Construct or Create builds its object in the block given.
    /// </summary>
    public static unsafe class NativeModule
    {
        public static void* @new(ulong size) => Module1.@new(size);

        public static void delete(void* p, ulong size) => Module1.delete(p, size);

        public static AssociationIdList* ConstructIdList(AssociationIdList* list)
        {
            list->Construct();
            return list;
        }

        public static AssociationIdList* CreateAssociationIdList(AssociationIdList* list) => ConstructIdList(list);

        public static void ClearIdList(NativeIdList* list) => list->Clear();

        public static void DestroyIdList(NativeIdList* list) => list->Destroy();

        public static NativeRingHandle* ConstructRingList(NativeRingHandle* list)
        {
            list->Construct();
            return list;
        }

        public static void DestroyRingList(NativeRingBase* list) => list->Destroy();

        public static ProgressCallbackWrapper* CreateProgressCallbackWrapper(ProgressCallbackWrapper* wrapper, ProgressCallbackUI ui)
        {
            *wrapper = new ProgressCallbackWrapper(ui);
            return wrapper;
        }

        public static MergeDatabase* CreateMergeDatabase(MergeDatabase* merge, ProgressCallback* callback, RingingDatabase* database)
        {
            merge->Construct(callback, database);
            return merge;
        }
    }
}
