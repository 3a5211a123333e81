namespace Duco
{
    /// <summary>Changes to engine objects that the screens ask for.</summary>
    public static unsafe class Utilities
    {
        /// <summary>Removes the ringer's later name with this index (0: the oldest).</summary>
        public static void DeleteRingerName(Ringer* ringer, ulong nameIndex) => ringer->Data.names.RemoveAt((int)nameIndex);
    }
}
