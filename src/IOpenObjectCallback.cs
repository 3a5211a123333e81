using Duco;

namespace DucoUI
{
    /// <summary>A window that opens a record another control has found, such as a performance that shows a picture.</summary>
    public unsafe interface IOpenObjectCallback
    {
        void OpenObject(TObjectType type, ObjectId* id);
    }
}
