using Duco;

namespace DucoUI
{
    /// <summary>
    /// A window that DatabaseManager tells when objects are added, changed or deleted, and when
    /// a load or save completes.
    /// </summary>
    public unsafe interface RingingDatabaseObserver
    {
        void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2);
    }
}
