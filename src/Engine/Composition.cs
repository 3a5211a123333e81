/*
 * A composition record is a small sequential struct: a handle to a managed CompositionData body,
 * followed by its ObjectId. The body holds the composition's fields and reports which required
 * ones are missing. It also writes and reads its fields to a binary stream in one fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A composition: the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Composition
    {
        private IntPtr handle;
        public ObjectId objectId;

        public Composition()
        {
            // A new body has an empty name and a zero length, so ErrorString reports both as
            // missing until they are set.
            handle = NativeHandle.New(new CompositionData());
            objectId = new ObjectId();
        }

        public CompositionData Data => NativeHandle.Get<CompositionData>(handle);

        /// <summary>
        /// Passes the struct's address and size to RingingRecord.Allocate and returns the block it
        /// gives back as a Composition pointer.
        /// </summary>
        public static implicit operator Composition*(Composition value) => (Composition*)RingingRecord.Allocate(&value, (ulong)sizeof(Composition));

        public void Destruct()
        {
            fixed (Composition* self = &this)
                RingingRecord.Destruct(self);
        }
    }

    /// <summary>The body of a Composition.</summary>
    public sealed class CompositionData : RingingObject
    {
        public string name = "";
        public uint composerId = ObjectId.InvalidId;
        public uint methodId = ObjectId.InvalidId;
        public string notes = "";
        public bool snapStart;
        public bool snapFinish;
        /// <summary>The number of changes.</summary>
        public uint length;

        /// <summary>What is missing from the composition's record: its name, composer, method and length; "" for nothing.</summary>
        public string ErrorString(RingingDatabaseData database)
        {
            List<string> errors = new List<string>();
            // Trimming first makes a name of spaces only count as missing.
            if (name.Trim().Length == 0)
                errors.Add("No name");
            if (database.Ringers.FindObject(composerId) == null)
                errors.Add("No composer");
            if (database.Methods.FindObject(methodId) == null)
                errors.Add("No method");
            if (length == 0)
                errors.Add("No length");
            // Example: a record with a name and composer but no method and length 0 gives "No
            // method, No length"; with nothing missing, joining the empty list gives "".
            return string.Join(", ", errors);
        }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(name);
            writer.Write(composerId);
            writer.Write(methodId);
            writer.Write(notes);
            writer.Write(snapStart);
            writer.Write(snapFinish);
            writer.Write(length);
        }

        /// <summary>
        /// Read must take the fields in exactly the order Write puts them; a field added to one but
        /// not the other makes every later field read from the wrong bytes.
        /// </summary>
        public override void Read(BinaryReader reader)
        {
            name = reader.ReadString();
            composerId = reader.ReadUInt32();
            methodId = reader.ReadUInt32();
            notes = reader.ReadString();
            snapStart = reader.ReadBoolean();
            snapFinish = reader.ReadBoolean();
            length = reader.ReadUInt32();
        }
    }
}
