namespace Duco
{
    /// <summary>Allocates and frees the id lists (vectors) that the screens own.</summary>
    public static unsafe class StlVector
    {
        public static AssociationIdList* AllocStlVectorPtr() => AssociationIdList.Create();

        public static void ReleaseAndDelete(AssociationIdList* list) => AssociationIdList.Delete(list);
    }
}
