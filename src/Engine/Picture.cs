using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A picture of a performance or a tower: the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Picture
    {
        private IntPtr handle;
        public ObjectId objectId;

        public Picture()
        {
            handle = NativeHandle.New(new PictureData());
            objectId = new ObjectId();
        }

        public PictureData Data => NativeHandle.Get<PictureData>(handle);

        public static implicit operator Picture*(Picture value) => (Picture*)RingingRecord.Allocate(&value, (ulong)sizeof(Picture));

        public void Destruct()
        {
            fixed (Picture* self = &this)
                RingingRecord.Destruct(self);
        }
    }

    /// <summary>The body of a Picture.</summary>
    public sealed class PictureData : RingingObject
    {
        /// <summary>The image file as it was read or pasted, in its own format.</summary>
        public byte[] imageData = new byte[0];

        public override void Write(BinaryWriter writer)
        {
            writer.Write(imageData.Length);
            writer.Write(imageData);
        }

        public override void Read(BinaryReader reader)
        {
            imageData = reader.ReadBytes(reader.ReadInt32());
        }
    }
}
