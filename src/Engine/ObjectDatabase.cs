using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// One store of the database (its peals, its ringers, ...). The struct sits inside the
    /// RingingDatabase block and holds the handle of its body.
    /// </summary>
    public unsafe struct ObjectDatabase
    {
        private IntPtr handle;

        public ObjectDatabaseData Data => NativeHandle.Get<ObjectDatabaseData>(handle);

        public ulong NumberOfObjects() => Data.Count;

        internal void Construct(ObjectDatabaseData data) => handle = NativeHandle.New(data);

        internal void Destruct()
        {
            Data.Clear();
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The objects of one kind, in id order. Each stored object sits behind a native block laid
    /// out as the record structs are (the handle of its body), so Find hands out a Peal*,
    /// Ringer*, ... that points at the stored object.
    /// </summary>
    public sealed unsafe class ObjectDatabaseData
    {
        private readonly SortedList<uint, IntPtr> objects = new SortedList<uint, IntPtr>();
        private readonly Func<RingingObject> factory;

        public ObjectDatabaseData(TObjectType type, Func<RingingObject> factory)
        {
            ObjectType = type;
            this.factory = factory;
        }

        public TObjectType ObjectType { get; }

        public RingingDatabaseData Database { get; internal set; }

        public bool DataChanged { get; set; }

        public ulong Count => (ulong)objects.Count;

        /// <summary>The stored records in id order.</summary>
        public IEnumerable<IntPtr> Records => objects.Values;

        /// <summary>The ids of the stored records in order.</summary>
        public IEnumerable<uint> Ids => objects.Keys;

        /// <summary>Gives every stored record the new id the map holds for its old one.</summary>
        public void Renumber(Dictionary<uint, uint> newIds)
        {
            List<IntPtr> records = objects.Values.ToList();
            objects.Clear();
            foreach (IntPtr block in records)
            {
                RingingRecord* record = (RingingRecord*)block;
                DataChanged |= record->objectId.objectId != newIds[record->objectId.objectId];
                record->objectId.objectId = newIds[record->objectId.objectId];
                objects.Add(record->objectId.objectId, block);
            }
        }

        /// <summary>The bodies of the stored records in id order.</summary>
        public IEnumerable<T> Bodies<T>() where T : RingingObject => objects.Values.Select(record => (T)((RingingRecord*)record)->Body);

        /// <summary>The stored record with this id, or null.</summary>
        public RingingRecord* Find(uint id)
        {
            IntPtr block;
            return objects.TryGetValue(id, out block) ? (RingingRecord*)block : null;
        }

        public RingingRecord* Find(ObjectId* id) => id == null ? null : Find(id->objectId);

        public RingingObject FindObject(uint id)
        {
            RingingRecord* record = Find(id);
            return record == null ? null : record->Body;
        }

        public bool Exists(ObjectId* id) => Find(id) != null;

        public bool First(ObjectId* id)
        {
            return Select(id, objects.Count > 0 ? 0 : -1);
        }

        public bool Last(ObjectId* id)
        {
            return Select(id, objects.Count - 1);
        }

        /// <summary>Moves the id to the next (or previous) stored id; false where there is none.</summary>
        public bool Next(ObjectId* id, bool forwards)
        {
            return ForwardMultiple(id, forwards, 1);
        }

        /// <summary>Moves the id up to count places, stopping at the first or last object.</summary>
        public bool ForwardMultiple(ObjectId* id, bool forwards, ulong count)
        {
            int index = IndexAfter(id->objectId, forwards);
            if (index < 0 || index >= objects.Count)
            {
                return false;
            }
            long target = forwards ? index + (long)count - 1 : index - (long)count + 1;
            return Select(id, (int)Math.Max(0, Math.Min(objects.Count - 1, target)));
        }

        /// <summary>The index of the first stored id after (or before) the given one.</summary>
        private int IndexAfter(uint id, bool forwards)
        {
            IList<uint> keys = objects.Keys;
            int low = 0, high = keys.Count;
            while (low < high)
            {
                int middle = (low + high) / 2;
                if (keys[middle] <= id)
                    low = middle + 1;
                else
                    high = middle;
            }
            if (forwards)
                return low;
            return (low > 0 && keys[low - 1] == id) ? low - 2 : low - 1;
        }

        private bool Select(ObjectId* id, int index)
        {
            if (index < 0)
            {
                return false;
            }
            id->objectId = objects.Keys[index];
            return true;
        }

        /// <summary>
        /// Stores a copy of the record under a new id, which is also written into the record.
        /// </summary>
        public uint Add(RingingRecord* newRecord)
        {
            uint newId = Add(newRecord->Body.Clone());
            newRecord->objectId.objectId = newId;
            return newId;
        }

        /// <summary>Stores the body itself under a new id.</summary>
        public uint Add(RingingObject body)
        {
            uint newId = objects.Count == 0 ? 1 : objects.Keys[objects.Count - 1] + 1;
            Store(newId, body);
            return newId;
        }

        private RingingRecord* Store(uint id, RingingObject body)
        {
            RingingRecord* record = RingingRecord.New(body);
            record->objectId.objectId = id;
            objects.Add(id, (IntPtr)record);
            DataChanged = true;
            return record;
        }

        /// <summary>Replaces the stored record with the same id by a copy of this one.</summary>
        public bool Update(RingingRecord* changed)
        {
            RingingRecord* stored = Find(&changed->objectId);
            if (stored == null)
            {
                return false;
            }
            stored->Body.CopyFrom(changed->Body);
            DataChanged = true;
            return true;
        }

        public bool Delete(uint id)
        {
            RingingRecord* record = Find(id);
            if (record == null)
            {
                return false;
            }
            objects.Remove(id);
            RingingRecord.Destruct(record);
            Module1.delete(record, (ulong)sizeof(RingingRecord));
            DataChanged = true;
            return true;
        }

        public void Clear()
        {
            foreach (uint id in new List<uint>(objects.Keys))
            {
                Delete(id);
            }
            DataChanged = false;
        }

        /// <summary>Writes the count, then each object's id and fields in id order.</summary>
        public void Write(BinaryWriter writer, Action<IntPtr, ulong> recordDone)
        {
            writer.Write(objects.Count);
            ulong done = 0;
            foreach (IntPtr block in objects.Values)
            {
                RingingRecord* record = (RingingRecord*)block;
                writer.Write(record->objectId.objectId);
                record->Body.Write(writer);
                recordDone(block, ++done);
            }
        }

        public void Read(BinaryReader reader, Action<IntPtr, ulong> recordDone)
        {
            int count = reader.ReadInt32();
            for (ulong done = 1; done <= (ulong)count; ++done)
            {
                uint id = reader.ReadUInt32();
                RingingObject body = factory();
                body.Read(reader);
                recordDone((IntPtr)Store(id, body), done);
            }
        }
    }
}
