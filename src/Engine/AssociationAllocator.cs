using DucoUI;

namespace Duco
{
    /// <summary>Makes and frees the association a record window edits in place.</summary>
    public static unsafe class AssociationAllocator
    {
        /// <summary>A new association with no id, in a block of its own.</summary>
        public static Association* Create() => new Association();

        /// <summary>Frees the association and its block; null is let be.</summary>
        public static void Delete(Association* association)
        {
            if (association != null)
            {
                association->Destruct();
                Module1.delete(association, (ulong)sizeof(Association));
            }
        }
    }
}
