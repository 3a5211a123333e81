using System;
using System.Collections.Generic;

namespace Duco
{
    /// <summary>Composers, each with a number of peals. The struct holds the handle of the list.</summary>
    public unsafe struct ComposerCountList
    {
        private IntPtr handle;

        public List<KeyValuePair<string, uint>> Data => NativeHandle.Get<List<KeyValuePair<string, uint>>>(handle);
    }
}
