using System;
using System.Collections.Generic;
using System.IO;

namespace Duco
{
    /// <summary>
    /// The managed body of every record the database stores (peal, ringer, tower, ...). The id
    /// is not here but in the record struct beside the body's handle (RingingRecord).
    /// </summary>
    public abstract class RingingObject
    {
        /// <summary>Writes every field in the database file's format.</summary>
        public abstract void Write(BinaryWriter writer);

        public abstract void Read(BinaryReader reader);

        /// <summary>Makes this object a copy of another of the same kind.</summary>
        public void CopyFrom(RingingObject other)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                other.Write(new BinaryWriter(stream));
                stream.Position = 0;
                Read(new BinaryReader(stream));
            }
        }

        public RingingObject Clone()
        {
            RingingObject copy = (RingingObject)Activator.CreateInstance(GetType());
            copy.CopyFrom(this);
            return copy;
        }

        protected static void WriteNumbers(BinaryWriter writer, List<uint> ids)
        {
            writer.Write(ids.Count);
            foreach (uint id in ids)
            {
                writer.Write(id);
            }
        }

        protected static List<uint> ReadNumbers(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            List<uint> ids = new List<uint>(count);
            for (int i = 0; i < count; ++i)
            {
                ids.Add(reader.ReadUInt32());
            }
            return ids;
        }
    }
}
