using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>The bell names being edited for a tower, laid out as a BellNameList.</summary>
    public unsafe struct BellNameBuffer
    {
        private BellNameList list;

        public List<uint> Data => list.Data;

        public void Construct() => list.handle = NativeHandle.New(new List<uint>());
    }
}
