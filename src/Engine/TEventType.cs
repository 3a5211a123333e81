namespace Duco
{
    /// <summary>
    /// What happened to the objects an observer is told about; other spellings are aliases.
    /// </summary>
    public enum TEventType
    {
        EAdded,
        OBJECT_ADDED = EAdded,
        eAdd = EAdded,
        kAdd = EAdded,
        tMethodAdded = EAdded,

        EUpdated,
        OBJECT_CHANGED = EUpdated,
        eUpdate = EUpdated,
        kUpdate = EUpdated,
        tMethodUpdated = EUpdated,

        EDeleted,
        OBJECT_DELETED = EDeleted,
        eRemove = EDeleted,
        kRemove = EDeleted,
        tObjectDeleted = EDeleted,

        EComplete,
    }
}
