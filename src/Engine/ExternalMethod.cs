using System;

namespace Duco
{
    /// <summary>A method of a method collection file. The struct holds the handle of its body.</summary>
    public unsafe struct ExternalMethod
    {
        private IntPtr handle;

        public ExternalMethod(ExternalMethodData data)
        {
            handle = NativeHandle.New(data);
        }

        public ExternalMethodData Data => NativeHandle.Get<ExternalMethodData>(handle);

        public string MethodId => Data.id;

        public string Name => Data.title;

        public string PlaceNotation => Data.notation;

        public void Dispose()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>The body of ExternalMethod: the collection's id, full title, name, type (the words between the name and the stage), stage and notation.</summary>
    public sealed class ExternalMethodData
    {
        public string id = "";
        public string title = "";
        public string name = "";
        public string type = "";
        public uint stage;
        public string notation = "";

        /// <summary>Gives the database's method this method's name, type, stage and notation.</summary>
        public void CopyTo(MethodData method)
        {
            method.name = name;
            method.type = type;
            method.order = stage;
            method.placeNotation = notation;
        }
    }
}
