using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A series of methods rung spliced: the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct MethodSeries
    {
        private IntPtr handle;
        public ObjectId objectId;

        public MethodSeries()
        {
            handle = NativeHandle.New(new MethodSeriesData());
            objectId = new ObjectId();
        }

        public MethodSeriesData Data => NativeHandle.Get<MethodSeriesData>(handle);

        public static implicit operator MethodSeries*(MethodSeries value) => (MethodSeries*)RingingRecord.Allocate(&value, (ulong)sizeof(MethodSeries));

        public void Destruct()
        {
            fixed (MethodSeries* self = &this)
                RingingRecord.Destruct(self);
        }
    }

    /// <summary>The body of a MethodSeries.</summary>
    public sealed class MethodSeriesData : RingingObject
    {
        public string name = "";
        /// <summary>The number of methods the series is to hold.</summary>
        public uint noOfMethods;
        public bool singleOrder;
        public List<uint> methodIds = new List<uint>();

        public override void Write(BinaryWriter writer)
        {
            writer.Write(name);
            writer.Write(noOfMethods);
            writer.Write(singleOrder);
            WriteNumbers(writer, methodIds);
        }

        public override void Read(BinaryReader reader)
        {
            name = reader.ReadString();
            noOfMethods = reader.ReadUInt32();
            singleOrder = reader.ReadBoolean();
            methodIds = ReadNumbers(reader);
        }
    }
}
