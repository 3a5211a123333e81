using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A method: the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Method
    {
        private IntPtr handle;
        public ObjectId objectId;

        public Method()
        {
            handle = NativeHandle.New(new MethodData());
            objectId = new ObjectId();
        }

        public MethodData Data => NativeHandle.Get<MethodData>(handle);

        public static implicit operator Method*(Method value) => (Method*)RingingRecord.Allocate(&value, (ulong)sizeof(Method));

        public void Destruct()
        {
            fixed (Method* self = &this)
                RingingRecord.Destruct(self);
        }

        public ObjectId* getId()
        {
            fixed (ObjectId* id = &objectId)
                return id;
        }
    }

    /// <summary>The body of a Method.</summary>
    public sealed class MethodData : RingingObject
    {
        public string name = "";
        public string type = "";
        /// <summary>The stage: the number of bells the method is rung on.</summary>
        public uint order;
        public bool dualOrder;
        public string placeNotation = "";
        public string bobPlaceNotation = "";
        public string singlePlaceNotation = "";
        public string altBobPlaceNotation = "";
        public string altSinglePlaceNotation = "";
        public uint numberOfLeads;

        /// <summary>The name, type and stage, as "Cambridge Surprise Major".</summary>
        public string FullName(DatabaseSettingsData settings) => string.Join(" ", new[] { name, type, settings.OrderName(order) }.Where(part => part.Length > 0));

        /// <summary>True for an entry that stands for several methods rung spliced.</summary>
        public bool Spliced() => name.IndexOf("Spliced", StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// Sets the name, type and stage from a full name such as "Cambridge Surprise Major": its
        /// last word names the stage, and a word such as Surprise before that its type.
        /// </summary>
        public void SetFullName(string fullName, DatabaseSettingsData settings)
        {
            List<string> words = new List<string>(fullName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            foreach (KeyValuePair<uint, string> stage in settings.orderNames)
            {
                if (words.Count > 1 && string.Equals(words[words.Count - 1], stage.Value, StringComparison.CurrentCultureIgnoreCase))
                {
                    order = stage.Key;
                    words.RemoveAt(words.Count - 1);
                    break;
                }
            }
            string[] types = { "Treble Bob", "Treble Place", "Surprise", "Delight", "Bob", "Place", "Alliance", "Hybrid", "Differential" };
            foreach (string candidate in types)
            {
                int length = candidate.Split(' ').Length;
                string last = string.Join(" ", words.Skip(words.Count - length));
                if (words.Count > length && string.Equals(last, candidate, StringComparison.CurrentCultureIgnoreCase))
                {
                    type = last;
                    words.RemoveRange(words.Count - length, length);
                    break;
                }
            }
            name = string.Join(" ", words);
        }

        public override void Write(BinaryWriter writer)
        {
            foreach (string text in new[] { name, type, placeNotation, bobPlaceNotation, singlePlaceNotation, altBobPlaceNotation, altSinglePlaceNotation })
            {
                writer.Write(text);
            }
            writer.Write(order);
            writer.Write(dualOrder);
            writer.Write(numberOfLeads);
        }

        public override void Read(BinaryReader reader)
        {
            name = reader.ReadString();
            type = reader.ReadString();
            placeNotation = reader.ReadString();
            bobPlaceNotation = reader.ReadString();
            singlePlaceNotation = reader.ReadString();
            altBobPlaceNotation = reader.ReadString();
            altSinglePlaceNotation = reader.ReadString();
            order = reader.ReadUInt32();
            dualOrder = reader.ReadBoolean();
            numberOfLeads = reader.ReadUInt32();
        }
    }
}
