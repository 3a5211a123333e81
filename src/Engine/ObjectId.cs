using System.Runtime.InteropServices;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// The id of an object in the database: 8 bytes whose first field is the id number;
    /// uint.MaxValue is no id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct ObjectId
    {
        public const uint InvalidId = uint.MaxValue;

        public uint objectId;
        private uint reserved;

        public ObjectId()
        {
            objectId = InvalidId;
            reserved = 0;
        }

        public ObjectId(uint id)
        {
            objectId = id;
            reserved = 0;
        }

        public void setId(uint id) => objectId = id;

        /// <summary>A new block holding no id.</summary>
        public static ObjectId* New()
        {
            ObjectId* id = (ObjectId*)Module1.@new((ulong)sizeof(ObjectId));
            id->objectId = InvalidId;
            return id;
        }

        public static void Delete(ObjectId* id) => Module1.delete(id, (ulong)sizeof(ObjectId));

        public bool isValid() => objectId != InvalidId;

        public bool IsNotBlank() => isValid();

        public bool is_valid() => isValid();

        public ObjectId get() => this;

        public uint get_value() => objectId;

        public static bool IsValid(ObjectId* id) => DucoNative.ValidId(id);

        public static bool Equal(ObjectId* first, ObjectId* second) => first->equals(second);

        public static bool NotEqual(ObjectId* first, ObjectId* second) => !Equal(first, second);

        public void Clear() => objectId = InvalidId;

        public bool equals(ObjectId* other) => other != null && objectId == other->objectId;

        /// <summary>Where a screen keeps an id as a value it disposes, the id is cleared.</summary>
        public void Dispose() => Clear();

        public bool IsValid() => isValid();

        public void setId(ObjectId id) => objectId = id.objectId;
    }
}
