using DucoUI;

namespace Duco
{
    /// <summary>
    /// The engine's free functions that build the native-style objects of a search in blocks the
    /// caller allocated (as C++ placement new does), run the search and take the objects down.
    /// </summary>
    public static unsafe class Methods
    {
        public static void* @new(ulong size) => Module1.@new(size);

        public static void delete(void* p, ulong size) => Module1.delete(p, size);

        public static AssociationIdList* ConstructAssociationIdList(AssociationIdList* memory)
        {
            AssociationIdList* list = AssociationIdList.Create();
            *memory = *list;
            Module1.delete(list, (ulong)sizeof(AssociationIdList));
            return memory;
        }

        public static ProgressCallbackWrapper* ConstructProgressCallbackWrapper(ProgressCallbackWrapper* memory, ProgressCallbackUI ui)
        {
            *memory = new ProgressCallbackWrapper(ui);
            return memory;
        }

        public static DatabaseSearch* ConstructDatabaseSearch(DatabaseSearch* memory, RingingDatabase* database)
        {
            *memory = new DatabaseSearch(database);
            return memory;
        }

        public static void DestroyDatabaseSearch(DatabaseSearch* search) => search->Dispose();

        public static void RunSearch(DatabaseSearch* search, ProgressCallback* callback, AssociationIdList* foundIds, TObjectType type) => search->Data.Search(callback, foundIds, type);

        public static void ClearIdList(NativeIdList* ids) => ids->Clear();
    }
}
