using System;
using System.Collections.Generic;
using System.IO;

namespace Duco
{
    /// <summary>
    /// The settings kept in the database file; the struct sits inside the RingingDatabase block.
    /// </summary>
    public unsafe struct DatabaseSettings
    {
        private IntPtr handle;

        public DatabaseSettingsData Data => NativeHandle.Get<DatabaseSettingsData>(handle);

        /// <summary>Whether towers linked to others are shown as such.</summary>
        public bool ShowLinked() => Data.Get("ShowLinked", "True") == "True";

        internal void Construct(DatabaseSettingsData data) => handle = NativeHandle.New(data);

        internal void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The body of DatabaseSettings: named values, and the name of each stage (order) by its
    /// number of bells. Both are written to the file as name and value pairs.
    /// </summary>
    public sealed class DatabaseSettingsData
    {
        private static readonly string[] StandardOrderNames = { "Singles", "Minimus", "Doubles", "Minor", "Triples", "Major", "Caters", "Royal", "Cinques", "Maximus", "Sextuples", "Fourteen", "Septuples", "Sixteen" };

        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public readonly SortedDictionary<uint, string> orderNames = new SortedDictionary<uint, string>();

        public DatabaseSettingsData()
        {
            Reset();
        }

        public bool DataChanged { get; set; }

        /// <summary>The settings of a new database.</summary>
        public void Reset()
        {
            values.Clear();
            orderNames.Clear();
            for (int i = 0; i < StandardOrderNames.Length; ++i)
            {
                orderNames[(uint)i + 3] = StandardOrderNames[i];
            }
            DataChanged = false;
        }

        /// <summary>The name of a stage, or its number of bells where it has none.</summary>
        public string OrderName(uint noOfBells)
        {
            string name;
            return orderNames.TryGetValue(noOfBells, out name) ? name : noOfBells == 0 ? "" : noOfBells.ToString();
        }

        public string Get(string name, string defaultValue)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : defaultValue;
        }

        public void Set(string name, string value)
        {
            values[name] = value;
            DataChanged = true;
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write(values.Count);
            foreach (KeyValuePair<string, string> pair in values)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value);
            }
            writer.Write(orderNames.Count);
            foreach (KeyValuePair<uint, string> pair in orderNames)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value);
            }
        }

        public void Read(BinaryReader reader)
        {
            values.Clear();
            for (int count = reader.ReadInt32(); count > 0; --count)
            {
                values[reader.ReadString()] = reader.ReadString();
            }
            orderNames.Clear();
            for (int count = reader.ReadInt32(); count > 0; --count)
            {
                orderNames[reader.ReadUInt32()] = reader.ReadString();
            }
        }
    }
}
