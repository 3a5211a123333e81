using System;

namespace Duco
{
    /// <summary>
    /// An argument a screen builds and hands to a search (DatabaseSearchData.AddArgument): the
    /// handle of its body. Every argument struct starts with this handle.
    /// </summary>
    public unsafe struct TSearchArgument
    {
        internal IntPtr handle;

        public SearchArgument Data => NativeHandle.Get<SearchArgument>(handle);
    }

    /// <summary>The body of a search argument: the test each object of the search must pass.</summary>
    public abstract class SearchArgument
    {
        public abstract bool Matches(RingingObject found, RingingDatabaseData database);
    }
}
