/*
 * Keeps an association as a fixed-layout struct: a handle to its managed body, then its id. The
 * name, notes and site id accessors all read through that handle. Association records are made and
 * released through RingingRecord. The body writes and reads its fields in one fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A ringing society or association: the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Association
    {
        private IntPtr handle;
        public ObjectId objectId;

        public Association()
        {
            handle = NativeHandle.New(new AssociationData());
            objectId = new ObjectId();
        }

        public AssociationData Data => NativeHandle.Get<AssociationData>(handle);

        /// <summary>
        /// Passes the address and size of this copy to RingingRecord.Allocate and returns the block
        /// it gives, which is then released through Destruct and the block's delete.
        /// </summary>
        public static implicit operator Association*(Association value) => (Association*)RingingRecord.Allocate(&value, (ulong)sizeof(Association));

        public void Destruct()
        {
            fixed (Association* self = &this)
                RingingRecord.Destruct(self);
        }

        /// <summary>
        /// The pointer addresses the id field inside this struct, so it holds only while the struct
        /// stays where it is, as inside an allocated block.
        /// </summary>
        public ObjectId* id()
        {
            fixed (ObjectId* id = &objectId)
                return id;
        }

        public string name() => Data.name;

        public string notes() => Data.notes;

        public string pealbaseID() => Data.pealbaseId;
    }

    /// <summary>The body of a Association.</summary>
    public sealed class AssociationData : RingingObject
    {
        public string name = "";
        public string notes = "";
        public string pealbaseId = "";
        /// <summary>Associations whose performances count as this one's.</summary>
        public List<uint> linkedAssociationIds = new List<uint>();

        public override void Write(BinaryWriter writer)
        {
            writer.Write(name);
            writer.Write(notes);
            writer.Write(pealbaseId);
            WriteNumbers(writer, linkedAssociationIds);
        }

        /// <summary>
        /// Fields are read in exactly the order Write writes them; changing one order without the
        /// other shifts every later field.
        /// </summary>
        public override void Read(BinaryReader reader)
        {
            name = reader.ReadString();
            notes = reader.ReadString();
            pealbaseId = reader.ReadString();
            linkedAssociationIds = ReadNumbers(reader);
        }
    }
}
